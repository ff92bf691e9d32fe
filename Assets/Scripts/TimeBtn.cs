/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class TimeBtn : MonoBehaviour
{
	public void Start () {
	
	}
	
	public void Update () {
	
	}
}
