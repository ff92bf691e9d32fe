using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared center: a post sends the message of that name, by SendMessage, to every live observer
/// registered under it. Destroyed observers are dropped.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
			defaultCenter = new NotificationCenter();
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name))
			observers[name] = new List<Component>();
		// The same observer registered twice under one name gets the message once.
		if (!observers[name].Contains(observer))
			observers[name].Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		if (!observers.ContainsKey(name))
			return;
		observers[name].RemoveAll(observer => !observer);
		// A copy, because a handler may add observers while the message goes round.
		foreach (Component observer in observers[name].ToArray())
			observer.SendMessage(name);
	}
}
