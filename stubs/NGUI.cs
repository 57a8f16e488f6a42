// Stand-in for the NGUI asset (UI widgets): keeps the widgets' state and turns the OnClick/OnPress messages into the game's callbacks; draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	// Adds the callback to the list once, as NGUI does.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = list.Find(e => e.callback == callback);
		if (d == null) list.Add(d = new EventDelegate { callback = callback });
		return d;
	}

	internal static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}

// The messages come from whoever clicks (NGUI's camera did it): button.SendMessage("OnClick"), SendMessage("OnPress", true).
// A disabled UIButton takes no clicks or presses, as its collider is off in NGUI.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}

	bool Clickable() { UIButton b = GetComponent<UIButton>(); return b == null || b.isEnabled; }
	void OnClick() { if (onClick != null && Clickable()) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null && Clickable()) onPress(gameObject, isPressed); }
}

public abstract class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

// defaultColor starts as the widget's colour on the same object and is shown whenever the button is (re)enabled.
public class UIButtonColor : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	bool colorRead;
	Color mDefaultColor;

	public Color defaultColor
	{
		get { if (!colorRead) { UIWidget w = GetComponent<UIWidget>(); mDefaultColor = w != null ? w.color : Color.white; colorRead = true; } return mDefaultColor; }
		set { mDefaultColor = value; colorRead = true; }
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;

	public string normalSprite { get; set; }

	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set { mEnabled = value; UIWidget w = GetComponent<UIWidget>(); if (value && w != null) w.color = defaultColor; }
	}

	void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// A changed value runs onChange with current set to this bar.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = System.Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			UIProgressBar previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public bool value { get; set; }

	void OnClick() { if (enabled) value = !value; }
}

public class UIAnchor : MonoBehaviour { }

public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public UIRect contentRect;
}

public class TweenAlpha : MonoBehaviour { }

public class TweenPosition : MonoBehaviour { }
