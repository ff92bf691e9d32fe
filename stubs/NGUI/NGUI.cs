// Stand-in for the NGUI plug-in: the widgets, tweens and tools that the scripts touch, plain (nothing is drawn).
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>Holds a value from 0 to 1; a change is sent as functionName to eventReceiver, as NGUI does.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float value = 1;

	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp(value, 0, 1);
			bool changed = v != this.value;
			this.value = v;
			if (changed && eventReceiver) eventReceiver.SendMessage(functionName, v);
		}
	}
}

public class UIFilledSprite : MonoBehaviour
{
	float fill = 1;
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
}

/// <summary>Puts the text of its key into the UILabel on its own object; no language data ships, so a key's text is the key itself.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	public void setKey(string key)
	{
		this.key = key;
		Localize();
	}

	void Start() { Localize(); }

	void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label) label.text = key;
	}
}

public class Localization
{
	public static Localization instance = new Localization();
	public string currentLanguage = "English";
}

/// <summary>A pressed button sits moved by the pressed offset.</summary>
public class UIButtonOffset : MonoBehaviour
{
	public Vector3 pressed = new Vector3(2, -2, 0);
	bool down;

	public void gotoDown()
	{
		if (!down) transform.localPosition = transform.localPosition + pressed;
		down = true;
	}

	public void gotoUp()
	{
		if (down) transform.localPosition = transform.localPosition - pressed;
		down = false;
	}
}

/// <summary>Plays alpha from "from" to "to" over duration (unscaled time) while enabled, then sends callWhenFinished to eventReceiver.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1;
	public float to = 1;
	public float duration = 1;
	public float alpha = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float startTime = -1;

	void OnEnable() { startTime = -1; }

	void Update()
	{
		if (startTime < 0) startTime = Time.realtimeSinceStartup;
		float factor = duration > 0 ? (Time.realtimeSinceStartup - startTime) / duration : 1;
		alpha = from + (to - from) * Mathf.Clamp(factor, 0, 1);
		if (factor < 1) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.from = tween.alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.startTime = -1;
		tween.enabled = true;
		return tween;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (GameObject child in Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList())
			child.SetActive(state);
	}
}
