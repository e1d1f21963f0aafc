// Stand-in for NGUI's UIButton and EventDelegate: a click (OnClick, called by the host or a test) runs onClick while the button is enabled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public Color defaultColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string sprite;

	public string normalSprite
	{
		get { return sprite; }
		set { sprite = value; UISprite s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
	}

	public void UpdateColor (bool instant)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null && isEnabled) w.color = defaultColor;
	}

	public void OnClick ()
	{
		if (isEnabled && isActiveAndEnabled) EventDelegate.Execute(onClick);
	}
}

public class EventDelegate
{
	Action callback;

	public static void Add (List<EventDelegate> list, Action callback)
	{
		if (!list.Exists(d => d.callback == callback)) list.Add(new EventDelegate { callback = callback });
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}
