/*
 * Fades the camera's background colour between black and clear white over half a second, in the
 * direction set by SetState. At the end it either removes this component or loads levelName. Start
 * applies defaultState, so a fade can begin as soon as the object starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FadingInOut : MonoBehaviour
{
	private Camera myCamera;

	private float fadeFromBlack_Time;

	private float fadeToBlack_Time;

	private float FADE_FROM_BLACK_TIME;

	private float FADE_TO_BLACK_TIME;

	public FadingState fadingState;

	public FadingState defaultState;

	public bool isDestroy;

	public string levelName;

	public FadingInOut()
	{
		fadeFromBlack_Time = -1;
		fadeToBlack_Time = -1;
		FADE_FROM_BLACK_TIME = 0.5f;
		FADE_TO_BLACK_TIME = 0.5f;
	}

	public virtual void Start()
	{
		myCamera = camera;
		SetState(defaultState);
	}

	/// <summary>
	/// Records the start time that Update measures progress from, so calling SetState again
	/// restarts the fade.
	/// </summary>
	public virtual void SetState(FadingState state)
	{
		fadingState = state;
		if (state == FadingState.fadeFromBlack)
		{
			fadeFromBlack_Time = Time.time;
		}
		else if (state == FadingState.fadeToBlack)
		{
			fadeToBlack_Time = Time.time;
		}
	}

	public virtual void Update()
	{
		float elapsed = default(float);
		float progress = default(float);
		if (fadingState == FadingState.fadeFromBlack)
		{
			elapsed = Time.time - fadeFromBlack_Time;
			// progress runs from 0 to 1 over FADE_FROM_BLACK_TIME: 0.25 s in it is 0.5, giving a
			// colour of (0.5, 0.5, 0.5, 0.5).
			progress = elapsed / FADE_FROM_BLACK_TIME;
			if (!(progress < 1))
			{
				fadeFromBlack_Time = -1;
				if (isDestroy)
				{
					Destroy(GetComponent(typeof(FadingInOut)));
				}
				else
				{
					Application.LoadLevel(levelName);
				}
			}
			else
			{
				myCamera.backgroundColor = Color.Lerp(Color.black, new Color(1, 1, 1, 0), progress);
			}
		}
		else if (fadingState == FadingState.fadeToBlack)
		{
			elapsed = Time.time - fadeToBlack_Time;
			progress = elapsed / FADE_TO_BLACK_TIME;
			if (!(progress < 1))
			{
				fadeToBlack_Time = -1;
				if (isDestroy)
				{
					Destroy(GetComponent(typeof(FadingInOut)));
				}
				else
				{
					Application.LoadLevel(levelName);
				}
			}
			else
			{
				// The reverse of fadeFromBlack: from clear white towards black.
				myCamera.backgroundColor = Color.Lerp(new Color(1, 1, 1, 0), Color.black, progress);
			}
		}
	}

	public virtual void Main()
	{
	}
}
