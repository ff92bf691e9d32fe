/*
 * Posts a notification named by functionName on each click, so a button's action is chosen in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Scripts/GUI Scripts/Goto new GUI State")]
public class SendMessageInClick : MonoBehaviour
{
	public string functionName;//name of the state

	public void OnClick() 
	{
		NotificationCenter.DefaultCenter().PostNotification(this, functionName);
	}
}
