// Stand-in for Unity's engine: the built-in components and services the scripts touch, plain (no rendering, no collision detection, no sound output).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>Logs each trigger that changes what the animator plays.</summary>
	public class Animator : Behaviour
	{
		string last;

		public void SetTrigger(string name)
		{
			if (name != last) Debug.Log(gameObject.name + " animator " + name);
			last = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; a played clip is one log line.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; Debug.Log(gameObject.name + " plays " + clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log(gameObject.name + " plays " + clip); }
	}

	/// <summary>Gravity and velocity each fixed step; no collisions.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }

		internal void Simulate(float step)
		{
			velocity.y -= 9.81f * gravityScale * step;
			transform.position = transform.position + (Vector3)(velocity * step);
		}
	}

	/// <summary>The host reports triggers by sending OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D.</summary>
	public class Collider2D : Behaviour { }

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
