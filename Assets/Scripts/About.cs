/*
 * Two menu behaviours. About shows a version label and opens a web page on the "altator"
 * notification. Credits reads single swipes from touch input and feeds each direction into a small
 * state machine. The swipes up, right, left, right, left, down walk codeState from one to seven
 * and empty the credits label. Any swipe out of order sends it back to one, and it restarts at one
 * each time the object is enabled.
 */
using System;
using UnityEngine;

[System.Serializable]
public class About : MonoBehaviour
{
	public string version;

	public UILabel versionValue;

	public About()
	{
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "altator");
		versionValue.text = "version " + version.ToString();
	}

	public virtual void altator()
	{
		EtceteraAndroid.showWebView("http://www.publisher.example/");
	}

	public virtual void Main()
	{
	}
}

[System.Serializable]
public class Credits : MonoBehaviour
{
	private ControlState state;

	/// <summary>
	/// fingerId of the tracked touch, or -1 while no finger is down.
	/// </summary>
	private int fingerDown;

	private Vector2 fingerDownPosition;

	private Direct direct;

	public UILabel credits;

	public CodeState codeState;

	public Credits()
	{
		state = ControlState.WaitingForFirstTouch;
		direct = Direct.none;
		codeState = CodeState.one;
	}

	public virtual void OnEnable()
	{
		codeState = CodeState.one;
	}

	public virtual void Update()
	{
		int i = default(int);
		Touch touch = default(Touch);
		Touch[] touches = Input.touches;
		int touchCount = Input.touchCount;
		// With no touches the tracker resets, so a new swipe can begin only after every finger has
		// left the screen.
		if (touchCount == 0)
		{
			state = ControlState.WaitingForFirstTouch;
			fingerDown = -1;
			return;
		}
		Touch movedTouch = default(Touch);
		bool found = false;
		if (state == ControlState.WaitingForFirstTouch)
		{
			i = 0;
			while (i < touchCount)
			{
				touch = touches[i];
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{
					state = ControlState.WaitingForMovement;
					fingerDown = touch.fingerId;
					fingerDownPosition = touch.position;
					break;
				}
				i++;
			}
		}
		if (state == ControlState.WaitingForMovement)
		{
			i = 0;
			while (i < touchCount)
			{
				touch = touches[i];
				// Ended is accepted alongside Moved, so the swipe is still read when the finger
				// lifts in the frame it is seen to move.
				if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended)
				{
					if (touch.fingerId == fingerDown)
					{
						movedTouch = touch;
						found = true;
						break;
					}
				}
				i++;
			}
			if (found)
			{
				Vector2 startPosition = fingerDownPosition;
				Vector2 position = movedTouch.position;
				float deltaY = position.y - startPosition.y;
				float deltaX = position.x - startPosition.x;
				// A swipe needs more than 10 units of travel on at least one axis, and the larger
				// axis picks the direction: dx 30, dy 12 counts as Right, and a tie goes
				// horizontal.
				if (!(Mathf.Abs(deltaY) <= 10) || !(Mathf.Abs(deltaX) <= 10))
				{
					if (!(Mathf.Abs(deltaY) <= Mathf.Abs(deltaX)))
					{
						if (!(position.y <= startPosition.y))
						{
							direct = Direct.Up;
							stepCodeUp();
							Debug.Log("up  " + codeState);
						}
						else
						{
							direct = Direct.Down;
							stepCodeDown();
							Debug.Log("down  " + codeState);
						}
					}
					else if (!(deltaX <= 0))
					{
						direct = Direct.Right;
						stepCodeRight();
						Debug.Log("right  " + codeState);
					}
					else if (!(deltaX >= 0))
					{
						direct = Direct.Left;
						stepCodeLeft();
						Debug.Log("left  " + codeState);
					}
					// Only one swipe is read per touch, since the state stays MovingCharacter
					// until touchCount drops to zero.
					state = ControlState.MovingCharacter;
				}
			}
		}
	}

	public virtual void stepCodeUp()
	{
		if (codeState == CodeState.one)
		{
			codeState = CodeState.three;
		}
		else
		{
			codeState = CodeState.one;
		}
	}

	public virtual void stepCodeRight()
	{
		if (codeState == CodeState.two)
		{
			codeState = CodeState.five;
		}
		else if (codeState == CodeState.three)
		{
			codeState = CodeState.four;
		}
		else
		{
			codeState = CodeState.one;
		}
	}

	public virtual void stepCodeLeft()
	{
		if (codeState == CodeState.four)
		{
			codeState = CodeState.two;
		}
		else if (codeState == CodeState.five)
		{
			codeState = CodeState.six;
		}
		else
		{
			codeState = CodeState.one;
		}
	}

	/// <summary>
	/// Down from six completes the sequence; from any other state, seven included, it restarts at
	/// one.
	/// </summary>
	public virtual void stepCodeDown()
	{
		if (codeState == CodeState.six)
		{
			codeState = CodeState.seven;
			credits.text = string.Empty;
		}
		else
		{
			codeState = CodeState.one;
		}
	}

	public virtual void Main()
	{
	}
}
