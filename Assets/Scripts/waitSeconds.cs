/*
 * Waits 0.2 seconds, activates panel, then destroys its own GameObject one frame later.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class waitSeconds : MonoBehaviour
{
	public GameObject panel;
	public IEnumerator Start () {
		yield return new WaitForSeconds(0.2f);
		panel.active=true;
		yield return null;
		Destroy(this.gameObject);
	
	}
	
	public void Update () {
	
	}
}
