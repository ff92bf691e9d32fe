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
	/// Stretches the y scale to 1.4 for 0.3 seconds, then sets it to 1.0 rather than the earlier
	/// value. Start must run first.
	/// </summary>
	public virtual System.Collections.IEnumerator Bigger() {
		{
			float _tmp0 = 1.4f;
			{
				Vector3 _tmp1 = myTransform.localScale;
				{
					float _tmp2 = _tmp0;
					_tmp1.y = _tmp2;
					Vector3 _tmp3 = _tmp1;
					myTransform.localScale = _tmp3;
				}
			}
		}
		if (bouncerEffect) {
			// The effect appears 0.2 units above the pad's pivot.
			Instantiate(bouncerEffect, myTransform.position + up, Quaternion.identity);
		}
		yield return new WaitForSeconds(0.3f);
		float _tmp4 = 1.0f;
		Vector3 _tmp5 = myTransform.localScale;
		_tmp5.y = _tmp4;
		Vector3 _tmp6 = _tmp5;
		myTransform.localScale = _tmp6;
	}
}
