/*
 * Three error screens. Error01Menu shows its first sub-menu whenever it is enabled, can swap to a
 * second one, and opens a tariff page picked by language. Error03Menu waits one frame, saves the
 * phone number, sets GameState.isNumber and fills its label with a countdown in the largest
 * non-zero unit. Error02Menu does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Error01Menu : MonoBehaviour
{
	public GameObject menu_1;

	public GameObject menu_2;

	private GameObject currentMenu;

	public Error01Menu()
	{
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "GotoMenu2");
		NotificationCenter.DefaultCenter().AddObserver(this, "SubscribeLife");
		// Clears the same isNumber flag that Error03Menu sets to true.
		GameState.GetInstance().isNumber = false;
	}

	public virtual void OnEnable()
	{
		currentMenu = menu_1;
		currentMenu.SetActiveRecursively(true);
	}

	public virtual System.Collections.IEnumerator GotoMenu2()
	{
		currentMenu.SetActiveRecursively(false);
		currentMenu = menu_2;
		// The old menu is switched off one frame before the new one is switched on.
		yield return null;
		currentMenu.SetActiveRecursively(true);
	}

	public virtual void SubscribeLife()
	{
		// Russian opens the ru page; every other language opens the uk page.
		if (GameState.GetInstance().currentLanguage == Language.Russian)
		{
			EtceteraAndroid.showWebView("http://www.operator.example/ru/tariff/?utm_source=app&utm_medium=game&utm_campaign=game");
		}
		else
		{
			EtceteraAndroid.showWebView("http://www.operator.example/uk/tariff/?utm_source=app&utm_medium=game&utm_campaign=game");
		}
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class Error02Menu : MonoBehaviour
{
	public Error02Menu()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class Error03Menu : MonoBehaviour
{
	public UILocalize msg;

	public UILabel msgValue;

	public Error03Menu()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return null;
		GameState.GetInstance().savePhoneNumber();
		GameState.GetInstance().isNumber = true;
		ParseResult();
	}

	private void ParseResult()
	{
		int value = 0;
		// Days win over hours, hours over minutes, minutes over seconds: 0 days and 5 hours gives
		// the hours key with value 5. With all four at zero the key is left as it was and the
		// number is 0.
		if (GameState.GetInstance().displayDays > 0)
		{
			msg.setKey("Available in %s days");
			value = GameState.GetInstance().displayDays;
		}
		else if (GameState.GetInstance().displayHours > 0)
		{
			msg.setKey("Available in %s hours");
			value = GameState.GetInstance().displayHours;
		}
		else if (GameState.GetInstance().displayMinutes > 0)
		{
			msg.setKey("Available in %s minutes");
			value = GameState.GetInstance().displayMinutes;
		}
		else if (GameState.GetInstance().displaySeconds > 0)
		{
			msg.setKey("Available in %s seconds");
			value = GameState.GetInstance().displaySeconds;
		}
		// The label's current text is split at '%' and the number goes between the first two
		// pieces; text after any second '%' is dropped.
		string text = msgValue.text;
		string[] parts = text.Split('%');
		for (int i = 0; i < parts.Length; i++)
		{
			Debug.Log("result : " + parts[i]);
		}
		text = parts[0];
		text += value;
		text += parts[1];
		Debug.Log("result : " + text);
		msgValue.text = text;
	}

	public virtual void Main()
	{
	}
}
