// Stand-in for Unity's engine: Input. Press, Click and Touch are the host's setters, which Unity does not have.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool click;
		static Vector2? held;
		static Touch[] current = new Touch[0];

		/// <summary>A key pressed for the next frame only.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }

		/// <summary>A mouse click for the next frame only.</summary>
		public static void Click() { click = true; }

		/// <summary>One finger on the screen at a position from the next frame on, or lifted (null).</summary>
		public static void Touch(Vector2? position) { held = position; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && click; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }

		// A held touch is Began on its first frame, Moved or Stationary while held, Ended on the frame it lifts.
		internal static void NextFrame()
		{
			bool down = current.Length > 0 && current[0].phase != TouchPhase.Ended;
			if (held.HasValue)
			{
				TouchPhase phase = !down ? TouchPhase.Began : held.Value == current[0].position ? TouchPhase.Stationary : TouchPhase.Moved;
				current = new[] { new Touch { position = held.Value, phase = phase } };
			}
			else if (down)
				current = new[] { new Touch { position = current[0].position, phase = TouchPhase.Ended } };
			else
				current = new Touch[0];
		}

		internal static void Clear() { keys.Clear(); click = false; }

		internal static void Reset() { Clear(); held = null; current = new Touch[0]; }
	}
}
