// The start: registers the levels, loads "Splash", steps frames of 1/60 s and turns typed commands into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>Loads the first level; server is the product server's address.</summary>
	public static void Start(string server)
	{
		// Must come before LoadLevel. LoadLevel only queues the name, and the Step below builds
		// Splash at its end by looking it up in Engine.Levels.
		Levels.Register();
		GameState.GetInstance().productServer = server;
		Application.LoadLevel("Splash");
		Engine.Step();
	}

	public static void Frames(float seconds)
	{
		// Rounds to whole frames of 1/60 s, so 0.5 gives 30 steps and 0.008 gives 0. It stops
		// early once the application has quit.
		for (int i = 0; i < Math.Round(seconds * 60) && !Engine.Quitting; i++) Engine.Step();
	}

	/// <summary>Runs one typed command; false when the session ends.</summary>
	public static bool Run(string line)
	{
		// Splits off only the first word, so "slide musicSlider 0.5" gives the command slide and
		// the argument "musicSlider 0.5".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click": Send(arg, "OnClick"); Engine.Step(); break;
			case "key": Input.Press(Enum.Parse<KeyCode>(arg)); Engine.Step(); break;
			case "touch": Touch(new Vector2(240, 400), Number(arg)); break;
			case "swipe": Swipe(arg); break;
			case "type": Type(arg); break;
			case "slide": Slide(arg); break;
			case "hit": Hit(arg); break;
			case "wait": Frames(Number(arg)); break;
			case "show": Show(); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("commands: click NAME, key Escape|Space, touch SECONDS, swipe up|down|left|right, type TEXT, slide NAME VALUE, hit TAG [SECONDS], wait SECONDS, show, quit"); break;
		}
		// Commands other than quit still end the session when one of them made the game quit.
		return !Engine.Quitting;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on any machine.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) Console.WriteLine("no active object " + name);
		return found;
	}

	static void Send(string name, string message)
	{
		GameObject target = Find(name);
		if (target) target.SendMessage(message);
	}

	/// <summary>
	/// Holds one touch for the given frames, releases it, then steps twice. With 0 seconds, the
	/// touch is set and cleared with no frame in between.
	/// </summary>
	static void Touch(Vector2 at, float seconds)
	{
		Input.Touch(at);
		Frames(seconds);
		Input.Touch(null);
		Engine.Step();
		Engine.Step();
	}

	static void Swipe(string direction)
	{
		Vector2 from = new Vector2(240, 400);
		// Any word other than up, down or left moves right. Every swipe is 100 units from the same
		// start point.
		Vector2 by = direction == "up" ? new Vector2(0, 100) : direction == "down" ? new Vector2(0, -100) : direction == "left" ? new Vector2(-100, 0) : new Vector2(100, 0);
		Input.Touch(from);
		Engine.Step();
		Input.Touch(from + by);
		Engine.Step();
		Touch(from + by, 0);
	}

	/// <summary>The phone number field gets the text and sends OnSubmit, as NGUI's input does.</summary>
	static void Type(string text)
	{
		GameObject field = Find("phoneNumber");
		if (!field) return;
		field.GetComponent<UILabel>().text = text;
		// The text goes to the first active PlayMenu, and only after the label holds it.
		PlayMenu menu = Object.FindObjectOfType(typeof(PlayMenu)) as PlayMenu;
		if (menu) menu.SendMessage("OnSubmit", text);
		Engine.Step();
	}

	static void Slide(string arg)
	{
		string[] parts = arg.Split(' ');
		GameObject slider = Find(parts[0]);
		// The value is set directly on the slider found by name, which must be active.
		if (slider) slider.GetComponent<UISlider>().sliderValue = Number(parts[1]);
		Engine.Step();
	}

	/// <summary>The plane meets a fresh trigger with this tag, stays in it, then leaves it; a disabled collider meets nothing.</summary>
	static void Hit(string arg)
	{
		string[] parts = arg.Split(' ');
		PlaneMovement plane = Object.FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
		if (!plane || !plane.Collide.enabled) { Console.WriteLine("the plane meets nothing"); return; }
		// The tag is the command's first word. "Ballon" gets a separate parent, so destroying that
		// parent removes both objects at once. "Bouncer" gets a bouncerScript.
		GameObject trigger = new GameObject(parts[0]) { tag = parts[0] };
		if (parts[0] == "Ballon") trigger.transform.parent = new GameObject("balloon").transform;
		if (parts[0] == "Bouncer") trigger.AddComponent<bouncerScript>();
		trigger.transform.position = plane.transform.position;
		Collider2D collider = trigger.AddComponent<Collider2D>();
		// One step first, so the trigger's components are awake before the plane meets it.
		Engine.Step();
		plane.SendMessage("OnTriggerEnter2D", collider);
		// Stay messages run once per frame for the given seconds, so "hit PickUpWhite 0.5" sends
		// 30. With no seconds, only Enter and Exit are sent. A collider destroyed by the plane's
		// script converts to false, which ends the stay and skips the exit.
		for (int i = 0; i < Math.Round((parts.Length > 1 ? Number(parts[1]) : 0) * 60) && collider; i++)
		{
			Engine.Step();
			if (collider) plane.SendMessage("OnTriggerStay2D", collider);
		}
		if (collider) plane.SendMessage("OnTriggerExit2D", collider);
		// Destruction is queued, and the following step carries it out.
		Object.Destroy(trigger.transform.parent ? trigger.transform.parent.gameObject : trigger);
		Engine.Step();
	}

	/// <summary>The screen that is missing here: the active objects with their texts and values.</summary>
	public static void Show()
	{
		foreach (GameObject root in Engine.Roots()) Show(root.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		// An inactive object hides its whole subtree from the listing.
		if (!t.gameObject.activeInHierarchy) return;
		UILabel label = t.GetComponent<UILabel>();
		UISlider slider = t.GetComponent<UISlider>();
		UIFilledSprite fill = t.GetComponent<UIFilledSprite>();
		// A slider's value is preferred over a filled sprite's, and the value is printed with two
		// decimals, so 0.5 shows as 0.50.
		float? value = slider ? slider.sliderValue : fill ? fill.fillAmount : (float?)null;
		Console.WriteLine(indent + t.name + (label ? " \"" + label.text + "\"" : "") + (value.HasValue ? " " + value.Value.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}

	public static void Main(string[] args)
	{
		// The server comes from the first argument, otherwise from PRODUCT_SERVER, and is null
		// when neither is set.
		Start(args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("PRODUCT_SERVER"));
		string line;
		// Ends on end of input, on quit, or once the game has quit.
		while (!Engine.Quitting && (line = Console.ReadLine()) != null && Run(line)) { }
	}
}
