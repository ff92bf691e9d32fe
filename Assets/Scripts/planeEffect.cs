/*
 * Each enabling waits 0.6 seconds, then drifts the object every frame until a disable coroutine
 * hides it and restores Start's position.
 */
using System;
using UnityEngine;

[Serializable]
public class planeEffect : MonoBehaviour {
	public bool finish;
	public Vector3 startPos;

	public virtual System.Collections.IEnumerator Start() {
		finish = false;
		// startPos is captured once, before BouncerPower's 0.6-second wait lets the object drift.
		// Every later disable returns here.
		startPos = transform.localPosition;
		yield return new WaitForSeconds(1);
		finish = true;
	}

	public virtual void OnEnable() {
		finish = false;
		StartCoroutine(BouncerPower());
	}

	public virtual void Update() {
		if (finish) {
			Vector3 position = transform.position;
			// Speed is 10 units per second left and 1 down, so 0.5 seconds moves x by -5 and y by
			// -0.5.
			position.x -= Time.deltaTime * 10;
			position.y -= Time.deltaTime;
			transform.position = position;
			// This starts a new two-second disable every frame while finish holds.
			StartCoroutine(disable());
		}
	}

	public virtual System.Collections.IEnumerator disable() {
		yield return new WaitForSeconds(2);
		finish = false;
		transform.localPosition = startPos;
		gameObject.SetActive(false);
	}

	public virtual System.Collections.IEnumerator BouncerPower() {
		finish = false;
		yield return new WaitForSeconds(0.6f);
		finish = true;
	}
}
