// Stand-in for NotificationCenter: observers hear a notification by a method of its name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public static NotificationCenter DefaultCenter = new NotificationCenter();
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		if(!observers.ContainsKey(name)) observers[name] = new List<Component>();
		observers[name].Add(observer);
	}

	public void PostNotification(Component sender, string name, Hashtable data = null)
	{
		if(!observers.ContainsKey(name)) return;
		foreach(Component o in observers[name].ToArray()) if(o) o.gameObject.SendMessage(name, new Notification { sender = sender, name = name, data = data });
	}

	public class Notification
	{
		public Component sender;
		public string name;
		public Hashtable data;
	}
}
