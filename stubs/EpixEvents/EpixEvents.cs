// Small working replacement for the EpixEvents event library: global named events with listeners
// run in priority order. Written from the game's calls; not the library's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.EpixCode.Util.Events.EpixEvents;

namespace Com.EpixCode.Util.Events.EpixEvents
{
	/// <summary>What a listener receives: the event's name and the dispatched parameters.</summary>
	public class EventObject
	{
		public string name;
		public object[] parameters;
	}
}

public static class EventExtension
{
	class Listener
	{
		public object owner;
		public Action<EventObject> call;
		public int priority;
	}

	static readonly Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

	public static void AddGlobalEventListener(this object owner, string eventName, Action<EventObject> call, int priority)
	{
		if (!listeners.TryGetValue(eventName, out List<Listener> list)) listeners[eventName] = list = new List<Listener>();
		list.Add(new Listener { owner = owner, call = call, priority = priority });
	}

	/// <summary>Runs the listeners, highest priority first; one whose Unity object was destroyed is dropped.</summary>
	public static void DispatchGlobalEvent(this object sender, string eventName, params object[] parameters)
	{
		if (!listeners.TryGetValue(eventName, out List<Listener> list)) return;
		list.RemoveAll(l => l.owner is UnityEngine.Object o && o == null);
		var e = new EventObject { name = eventName, parameters = parameters };
		foreach (Listener l in list.OrderByDescending(l => l.priority).ToArray())
			if (!(l.owner is UnityEngine.Object o && o == null)) l.call(e);
	}
}
