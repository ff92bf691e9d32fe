/*
 * Switches between the play screen's sub-panels, which are existing scene objects toggled active
 * rather than instantiated. SetState is the only place currentPanel is assigned, and every call
 * also refreshes the pickup counts from GameState. The base and upgrade states show sharedMenu,
 * while the redeem and alert states hide it. The phone number flows from the alert panel's label
 * into GameState through GoToRedeemMenu or OnSubmit, and upgrade confirmation and return to the
 * main menu are posted as notifications.
 */
using System;
using UnityEngine;

[AddComponentMenu("Scripts/GUI Scripts/Info")]
[Serializable]
public class PlayMenu : MonoBehaviour
{
	public GameObject baseMenu;

	public GameObject upgradeMenu;

	public GameObject redeemMenu;

	public GameObject sharedMenu;

	public GameObject alertMenu;

	public UILabel currentPhoneNumber;

	public UILabel currentPhoneNumberLabel;

	private GameObject currentPanel;

	public UILocalize upgradeBtn;

	public UILocalize upgradeBtn2;

	/// <summary>
	/// These hold the two localization keys the upgrade buttons switch between; UpgradeMenu
	/// compares upgradeBtn.key with stateUpgrade to decide what a press means.
	/// </summary>
	private string stateUpgrade;

	private string stateConfirmUpgrade;

	public UILabel pickupWhite;

	public UILabel pickupBrown;

	/// <summary>
	/// BASE_MENU is never assigned and so is 0, matching the default of state.
	/// </summary>
	private int BASE_MENU;

	private int UPGRADE;

	private int REDEEM;

	private int ALERT;

	public Transform tutorialBtn;

	public int state;

	public PlayMenu()
	{
		stateUpgrade = "upgrade";
		stateConfirmUpgrade = "confirm";
		UPGRADE = 1;
		REDEEM = 2;
		ALERT = 3;
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "BaseMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "UpgradeMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "RedeemMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "GoToRedeemMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "AlertMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowAlert");
		NotificationCenter.DefaultCenter().AddObserver(this, "UpdateTutorialBtn");
		// Opening the base panel here also sets currentPanel, the pickup counts and the tutorial
		// toggle.
		SetState(BASE_MENU);
	}

	public virtual void UpdatePickUpData()
	{
		pickupWhite.text = GameState.GetInstance().BasePickUpWhite.ToString();
		pickupBrown.text = GameState.GetInstance().BasePickUpBrown.ToString();
	}

	public virtual void CheckElements()
	{
		if (!upgradeMenu) {
			throw new System.ArgumentException("upgrade menu effect was set incorrectly");
		}
	}

	public virtual void CheckTutorialBtn()
	{
		// The right child's active flag mirrors GameState.condTutorial; UpdateTutorialBtn flips
		// both together so they stay in step.
		tutorialBtn.FindChild("right").active = GameState.GetInstance().condTutorial;
		Debug.Log("tutorial Cond : " + tutorialBtn.FindChild("right").active);
	}

	public virtual void UpdateTutorialBtn()
	{
		if (tutorialBtn.FindChild("right").active) {
			tutorialBtn.FindChild("right").active = false;
			GameState.GetInstance().condTutorial = false;
		} else {
			tutorialBtn.FindChild("right").active = true;
			GameState.GetInstance().condTutorial = true;
		}
		Debug.Log("tutorial Cond : " + tutorialBtn.FindChild("right").active);
	}

	public virtual void SetState(int newState)
	{
		UpdatePickUpData();
		// Only the previous panel is deactivated here; sharedMenu is set separately in each
		// branch.
		if (currentPanel) {
			currentPanel.SetActiveRecursively(false);
		}
		if (newState == BASE_MENU) {
			// Entering base resets both upgrade buttons to the upgrade key, so the next
			// UpgradeMenu call enters the upgrade state instead of confirming.
			upgradeBtn.setKey("upgrade");
			upgradeBtn2.setKey("upgrade");
			currentPanel = baseMenu;
			sharedMenu.SetActiveRecursively(true);
			currentPanel.SetActiveRecursively(true);
			CheckTutorialBtn();
		} else if (newState == UPGRADE) {
			upgradeBtn.setKey("confirm");
			upgradeBtn2.setKey("confirm");
			currentPanel = upgradeMenu;
			sharedMenu.SetActiveRecursively(true);
			currentPanel.SetActiveRecursively(true);
		} else if (newState == REDEEM) {
			currentPanel = redeemMenu;
			sharedMenu.SetActiveRecursively(false);
			currentPanel.SetActiveRecursively(true);
		} else if (newState == ALERT) {
			currentPanel = alertMenu;
			sharedMenu.SetActiveRecursively(false);
			currentPanel.SetActiveRecursively(true);
			// Every entry into the alert state resets the number label to the ---- placeholder,
			// which GoToRedeemMenu rejects until it is replaced.
			currentPhoneNumber.text = "----";
			currentPhoneNumberLabel.text = "( 38063.., 38093.., 38073... )";
		}
		state = newState;
	}

	public virtual void OnDestroy()
	{
		if (currentPanel) {
			UnityEngine.Object.Destroy(currentPanel);
		}
	}

	public virtual void ShowAlert()
	{
		// Without a stored number the alert panel asks for one; otherwise the redeem panel opens
		// directly.
		if (!GameState.GetInstance().isNumber) {
			Debug.Log("phone number : " + GameState.GetInstance().phoneNumber + ".");
			SetState(ALERT);
		} else {
			Debug.Log("phone number : " + GameState.GetInstance().phoneNumber + ".");
			RedeemMenu();
		}
	}

	public virtual void InvisibleSharedData()
	{
		sharedMenu.SetActiveRecursively(false);
		baseMenu.SetActiveRecursively(false);
	}

	public virtual void VisibleSharedData()
	{
		SetState(BASE_MENU);
	}

	public virtual void RedeemMenu()
	{
		SetState(REDEEM);
	}

	public virtual void GoToRedeemMenu()
	{
		// A number is accepted only when it is longer than 3 characters and is not the "----"
		// placeholder.
		if (currentPhoneNumber.text != "----" && currentPhoneNumber.text.Length > 3) {
			GameState.GetInstance().phoneNumber = currentPhoneNumber.text;
			SetState(REDEEM);
		}
	}

	public virtual void AlertMenu()
	{
		SetState(ALERT);
	}

	public virtual System.Collections.IEnumerator BaseMenu()
	{
		yield return null;
		// After a one-frame wait, pressing back on the base panel posts MainMenu, which MenuGui
		// observes; from any other panel it returns to base.
		if (currentPanel == baseMenu) {
			NotificationCenter.DefaultCenter().PostNotification(this, "MainMenu");
		} else {
			SetState(BASE_MENU);
		}
	}

	public virtual void OnSubmit(string inputString)
	{
		// The label text is written and then overwritten by inputString, so the submitted string
		// is what GameState keeps.
		GameState.GetInstance().phoneNumber = currentPhoneNumber.text;
		Debug.Log("On Sumbit is called");
		GameState.GetInstance().phoneNumber = inputString;
	}

	public virtual void UpgradeMenu()
	{
		// Example: a first press with key upgrade enters UPGRADE and relabels both buttons to
		// confirm; a second press posts UpgradeData without changing state.
		if (upgradeBtn.key == stateUpgrade) {
			SetState(UPGRADE);
		} else {
			Debug.Log("confirm the upgrade and save data");
			NotificationCenter.DefaultCenter().PostNotification(this, "UpgradeData");
		}
	}

	public virtual void Main()
	{
	}
}
