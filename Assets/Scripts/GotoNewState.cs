/*
 * Button component that posts the notification named by newState when clicked; Start throws if no
 * name was set.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI Scripts/Goto new GUI State")]
public class GotoNewState : MonoBehaviour {
  public string newState;

  public void Start () {
    if (string.IsNullOrEmpty(newState))
      throw new System.ArgumentException("newState effect was set incorrectly");
  }

  public void OnClick() {
    NotificationCenter.DefaultCenter().PostNotification (this, newState);
  }
}
