/*
 * Briefly stretches the object vertically to 1.4 and spawns an optional effect 0.2 units above it.
 */
using System;
using UnityEngine;

[Serializable]
public class bouncerScript : MonoBehaviour {
	public GameObject bouncerEffect;
	private Transform myTransform;
	private Vector3 up;

	public bouncerScript () { this.up = new Vector3(0, 0.2f, 0); }

	public virtual void Start() {
		myTransform = transform;
	}

	/// <summary>
	/// Start must have cached myTransform first; after 0.3 seconds y scale becomes 1.0, not its
	/// earlier value.
	/// </summary>
	public virtual System.Collections.IEnumerator Bigger() {
		Vector3 scale = myTransform.localScale;
		scale.y = 1.4f;
		myTransform.localScale = scale;
		if (bouncerEffect) {
			Instantiate(bouncerEffect, myTransform.position + up, Quaternion.identity);
		}
		yield return new WaitForSeconds(0.3f);
		scale = myTransform.localScale;
		scale.y = 1.0f;
		myTransform.localScale = scale;
	}
}
