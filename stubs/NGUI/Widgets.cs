// Stand-in for NGUI's widgets, buttons, event delegates and camera: only what the game's scripts
// call, written from those calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public UIFont bitmapFont;
	public int spacingX;
	public int fontSize = 16;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public int height;
}

public class UIFont : UnityEngine.Object
{
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled)
			foreach (EventDelegate del in onClick.ToArray())
				del.Execute();
	}
}

// A method of a target called by name, with one Parameter for each of its parameters.
public class EventDelegate
{
	public class Parameter
	{
		public object obj;
		public Type expectedType;
	}

	MonoBehaviour target;
	MethodInfo method;
	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		parameters = method.GetParameters().Select(p => new Parameter { expectedType = p.ParameterType }).ToArray();
	}

	public static void Add(List<EventDelegate> list, EventDelegate del) { list.Add(del); }

	// A value parameter whose obj is unset gets its default.
	public void Execute() { method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, parameters.Select(p => p.obj).ToArray(), null); }
}

// Taps reach an active object only when its layer is in the event mask; it hears OnClick.
public static class UICamera
{
	public static int eventReceiverMask = -1;

	public static void Tap(GameObject go)
	{
		if (go.activeInHierarchy && (eventReceiverMask & (1 << go.layer)) != 0)
			go.SendMessage("OnClick");
	}
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max) { return UnityEngine.Random.Range(min, max + 1); }
}
