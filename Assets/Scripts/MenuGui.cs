/*
 * Drives the main menu by reacting to named notifications. Navigation notifications open one panel
 * prefab at a time under the object tagged GUI_Anchor, and popup notifications open one confirm or
 * message prefab at a time on the same anchor. Only SetState assigns currentPanel and only
 * SetConfirm assigns currentConfirm, and each opener does nothing while its instance is tracked.
 * The menu buttons are hidden while a panel is open and shown again on return, and Escape either
 * opens the exit panel or goes back to the main menu.
 */
using System;
using UnityEngine;

[AddComponentMenu("Scripts/GUI Scripts/Menu GUI")]
[Serializable]
public class MenuGui : MonoBehaviour
{
	public GameObject about;

	public GameObject option;

	public GameObject play;

	public GameObject exit;

	/// <summary>
	/// MAIN_MENU is never assigned, so it keeps the default 0, which is also the default of state;
	/// the menu therefore starts in main-menu mode.
	/// </summary>
	private int MAIN_MENU;

	private int ABOUT;

	private int OPTION;

	private int PLAY;

	private int EXIT;

	private GameObject anchor;

	private GameObject currentPanel;

	public int state;

	private int REMOVE_CONFIRM;

	private int RESET_UPGRADES;

	private int REDEEM_MESSAGE;

	private int SUCCESS_MESSAGE;

	private int ERROR01_MESSAGE;

	private int ERROR02_MESSAGE;

	private int ERROR03_MESSAGE;

	public GameObject resetUpgrades;

	public GameObject redeemMessage;

	public GameObject successMessage;

	public GameObject error01Message;

	public GameObject error02Message;

	public GameObject error03Message;

	private GameObject currentConfirm;

	public int confirmState;

	public GameObject[] MenuButtons;

	public GameObject fadeIn;

	public GameObject fadeOut;

	public MenuGui()
	{
		ABOUT = 1;
		OPTION = 2;
		PLAY = 3;
		EXIT = 4;
		// REMOVE_CONFIRM shares the value 4 with EXIT, but the two never collide because one is
		// compared against confirmState and the other against state.
		REMOVE_CONFIRM = 4;
		RESET_UPGRADES = 5;
		REDEEM_MESSAGE = 6;
		SUCCESS_MESSAGE = 7;
		ERROR01_MESSAGE = 8;
		ERROR02_MESSAGE = 9;
		ERROR03_MESSAGE = 10;
	}

	public virtual void Start()
	{
		// The anchor must be found before any panel or popup is created, since every AddChild call
		// parents the new instance under it.
		anchor = GameObject.FindGameObjectWithTag("GUI_Anchor");
		// Every registered name is also the name of a method in this class; note the spelling
		// ReedemMessage is the same in both places.
		NotificationCenter.DefaultCenter().AddObserver(this, "MainMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "Play");
		NotificationCenter.DefaultCenter().AddObserver(this, "Retry");
		NotificationCenter.DefaultCenter().AddObserver(this, "Option");
		NotificationCenter.DefaultCenter().AddObserver(this, "About");
		NotificationCenter.DefaultCenter().AddObserver(this, "Exit");
		NotificationCenter.DefaultCenter().AddObserver(this, "QuitGame");
		NotificationCenter.DefaultCenter().AddObserver(this, "FadeInStart");
		NotificationCenter.DefaultCenter().AddObserver(this, "RemoveConfirm");
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetUpgrades");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReedemMessage");
		NotificationCenter.DefaultCenter().AddObserver(this, "SuccessMessage");
		NotificationCenter.DefaultCenter().AddObserver(this, "Error01Message");
		NotificationCenter.DefaultCenter().AddObserver(this, "Error02Message");
		NotificationCenter.DefaultCenter().AddObserver(this, "Error03Message");
	}

	public virtual System.Collections.IEnumerator setActiveButtons(bool visible)
	{
		// Hiding waits one frame before deactivating the buttons, while showing runs at once
		// because the coroutine reaches the loop without yielding.
		if (!visible) {
			yield return null;
		}
        for (int i=0;i<MenuButtons.Length;i++) {
            MenuButtons[i].active = visible;
        }
	}

	/// <summary>
	/// Replaces the tracked popup: the old one is destroyed first, then the prefab matching
	/// newState is instantiated under the anchor; REMOVE_CONFIRM instantiates nothing and leaves
	/// currentConfirm null, which lets the message openers act again.
	/// </summary>
	public virtual System.Collections.IEnumerator SetConfirm(int newState)
	{
		confirmState = newState;
		if (currentConfirm) UnityEngine.Object.Destroy(currentConfirm);
		switch (newState) {
		default:
			
			if (newState == REMOVE_CONFIRM) {
				
				currentConfirm = null;
			} else if (newState == RESET_UPGRADES) {
				currentConfirm = NGUITools.AddChild(anchor, resetUpgrades);
			} else if (newState == REDEEM_MESSAGE) {
				currentConfirm = NGUITools.AddChild(anchor, redeemMessage);
			} else if (newState == SUCCESS_MESSAGE) {
				currentConfirm = NGUITools.AddChild(anchor, successMessage);
			} else if (newState == ERROR01_MESSAGE) {
				currentConfirm = NGUITools.AddChild(anchor, error01Message);
			} else if (newState == ERROR02_MESSAGE) {
				Debug.Log("error2 message popup");
				currentConfirm = NGUITools.AddChild(anchor,error02Message);
			} else if (newState == ERROR03_MESSAGE) 	{
				currentConfirm = NGUITools.AddChild(anchor, error03Message);
			}

			break;
		}
		if (currentConfirm) {
			// The new popup is switched off for one frame and back on, so its components go
			// through disable and enable again after their first frame; it is then moved to a
			// local z of -5.
			currentConfirm.active = false;
			yield return null;
			currentConfirm.active = true;
			Vector3 localPosition = currentConfirm.transform.localPosition;
			localPosition.z = -5;
			currentConfirm.transform.localPosition = localPosition;
			
		}
	}

	public virtual System.Collections.IEnumerator RemoveConfirm()
	{
		Debug.Log("remove Confirm");
		// Clearing waits one frame, so the popup still exists for the rest of the frame in which
		// removal was requested.
		yield return null;
		StartCoroutine_Auto(SetConfirm(REMOVE_CONFIRM));
	}

	public virtual void ResetUpgrades()
	{
		// Each popup opener does nothing while another popup is tracked, so only one is shown at a
		// time.
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(RESET_UPGRADES));
		}
	}

	public virtual void ReedemMessage()
	{
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(REDEEM_MESSAGE));
		}
	}

	public virtual void SuccessMessage()
	{
		Debug.Log("success Message");
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(SUCCESS_MESSAGE));
		}
	}

	public virtual void Error01Message()
	{
		Debug.Log("error 1 Message");
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(ERROR01_MESSAGE));
		}
	}

	public virtual System.Collections.IEnumerator Error02Message()
	{
		Debug.Log("error 2 Message");
		// The half-second wait comes before the null check, so a popup opened during the wait
		// blocks this one.
		yield return new WaitForSeconds(0.5f);
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(ERROR02_MESSAGE));
		}
	}

	public virtual void Error03Message()
	{
		Debug.Log("error 3 Message");
		if (currentConfirm == null) {
			StartCoroutine_Auto(SetConfirm(ERROR03_MESSAGE));
		}
	}

	public virtual void FadeInStart()
	{
		// Activating fadeIn starts the fade; FadeInFinish and FadeOutFinish are not among the
		// names registered in Start.
		fadeIn.active = true;
	}

	public virtual void FadeInFinish()
	{
		Application.LoadLevel("Loading");
	}

	public virtual System.Collections.IEnumerator FadeOutFinish()
	{
		yield return null;
		UnityEngine.Object.Destroy(fadeOut);
	}

	public virtual System.Collections.IEnumerator SetState(int newState)
	{
		state = newState;
		// Returning to the main menu shows the buttons first and destroys the panel one frame
		// later; any other state destroys the old panel at once, instantiates the new prefab and
		// hides the buttons a frame later through setActiveButtons.
		if (newState == MAIN_MENU) {			
			StartCoroutine_Auto(setActiveButtons(true));
			yield return null;
			if (currentPanel) {
				UnityEngine.Object.Destroy(currentPanel);
			}
			currentPanel = null;
			
		} else {
			if (currentPanel) {
				UnityEngine.Object.Destroy(currentPanel);
			}
			if (newState == ABOUT) {
				currentPanel = NGUITools.AddChild(anchor, about);
				StartCoroutine_Auto(setActiveButtons(false));
			} else if (newState == PLAY) {
				currentPanel = NGUITools.AddChild(anchor, play);
				StartCoroutine_Auto(setActiveButtons(false));
			} else if (newState == OPTION) {
				currentPanel = NGUITools.AddChild(anchor, option);
				StartCoroutine_Auto(setActiveButtons(false));
			} else if (newState == EXIT) {
				currentPanel = NGUITools.AddChild(anchor, exit);
				StartCoroutine_Auto(setActiveButtons(false));
			}
		}
	}

	public virtual void MainMenu()
	{
		StartCoroutine_Auto(SetState(MAIN_MENU));
	}

	public virtual System.Collections.IEnumerator Exit()
	{
		// Exit, Option, Play and About check for an open panel before their wait, not after;
		// Option and About wait 0.4 seconds, Exit and Play one frame, and Retry opens the play
		// panel with no wait.
		if (currentPanel == null) {
			yield return null;
			StartCoroutine_Auto(SetState(EXIT));
		}
	}

	public virtual System.Collections.IEnumerator Option()
	{
		if (currentPanel == null) {
			yield return new WaitForSeconds(0.4f);
			StartCoroutine_Auto(SetState(OPTION));
		}
	}

	public virtual System.Collections.IEnumerator Play()
	{
		if (currentPanel == null) {
			yield return null;
			StartCoroutine_Auto(SetState(PLAY));
		}
	}

	public virtual void Retry()
	{
		if (currentPanel == null) {			StartCoroutine_Auto(SetState(PLAY));
		}
	}

	public virtual System.Collections.IEnumerator About()
	{
		if (currentPanel == null) {
			yield return new WaitForSeconds(0.4f);
			StartCoroutine_Auto(SetState(ABOUT));
		}
	}

	public virtual void QuitGame()
	{
		Application.Quit();
	}

	public virtual void Update()
	{
		// Escape in the main menu (state 0) opens the exit panel; in any other state it returns to
		// the main menu, which destroys the open panel.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Debug.Log("current state : " + state);
			if (state == MAIN_MENU) {
				StartCoroutine_Auto(Exit());
			} else {
				MainMenu();
			}
		}
	}

	public virtual void Main()
	{
	}
}
