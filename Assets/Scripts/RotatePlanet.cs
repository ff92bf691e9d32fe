/*
 * Spins its object about the local z axis at rotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

[System.Serializable]
public class RotatePlanet : MonoBehaviour
{
	public float rotationSpeed = 100;
	
	
	public void Start () {
	
	
	}
	
	public void Update () {
		
		Vector3 euler = this.transform.localRotation.eulerAngles;
		euler.z += rotationSpeed * Time.deltaTime;
		this.transform.localRotation = Quaternion.Euler(euler);
	
	}
}
