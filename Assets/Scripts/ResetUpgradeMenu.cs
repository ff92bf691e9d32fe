/*
 * Answers a reset-upgrades confirmation: confirming resets upgrades in GameState, and either
 * answer then posts RemoveConfirm.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ResetUpgradeMenu : MonoBehaviour
{
	public ResetUpgradeMenu()
	{
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "confirmResetUpgrades");
		NotificationCenter.DefaultCenter().AddObserver(this, "noConfirmResetUpgrades");
	}

	public virtual void confirmResetUpgrades()
	{
		GameState.GetInstance().resetUpgrades();
		NotificationCenter.DefaultCenter().PostNotification(this, "RemoveConfirm");
	}

	public virtual void noConfirmResetUpgrades()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "RemoveConfirm");
	}

	public virtual void Main()
	{
	}
}
