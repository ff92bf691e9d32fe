/*
 * Fills the redeem message label after a one-frame wait by splitting its text on '%' and inserting
 * the product type and phone number from GameState at the first and second markers; A%B%C becomes
 * A, product type, B, number, C.
 */
using System;
using UnityEngine;

[Serializable]
public class RedeemMessage : MonoBehaviour
{
	public UILocalize msg;

	public UILabel msgValue;

	public RedeemMessage()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return null;
		ParseResult();
	}

	private void ParseResult()
	{
		string[] array = msgValue.text.Split('%');
		int i = 0;
		while (i < array.Length) {
			Debug.Log("result : " + array[i]);
			i++;
		}
		// At least two '%' markers are needed, or array[1] or array[2] throws; pieces after the
		// third are dropped.
		string text = array[0];
		text += GameState.GetInstance().productType;
		text += array[1];
		text += GameState.GetInstance().phoneNumber;
		text += array[2];
		Debug.Log("result : " + text);
		msgValue.text = text;
	}

	public virtual void Main()
	{
	}
}
