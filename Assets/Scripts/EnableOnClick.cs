/*
 * Keeps a target object and its children hidden until a click shows them, then hides them again
 * after a delay unless told to stay shown.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/GUI Scripts/Enable on Click")]
public class EnableOnClick : MonoBehaviour
{
	public GameObject target;

	public bool enableForEver;

	public float duration;

	/// <summary>
	/// This runs on every enable, so re-enabling this component hides the target again.
	/// </summary>
	public virtual void OnEnable()
	{
		if (target)
		{
			target.SetActiveRecursively(false);
		}
	}

	public virtual IEnumerator OnClick()
	{
		if (target)
		{
			target.SetActiveRecursively(true);
			if (!enableForEver)
			{
				yield return new WaitForSeconds(duration);
				target.SetActiveRecursively(false);
			}
		}
	}

	public virtual void Main()
	{
	}
}
