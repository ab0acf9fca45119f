// Stand-in for NGUI's controls and input: UIInput, UISlider, UIToggle, UIButton, UIButtonScale, UIGrid, UICenterOnChild,
// UIEventListener, UICamera, NGUITools. Change and click lists are plain lists of actions, wired as the inspector did.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour {
	public bool isSelected;
	string text = "";

	public string value {
		get { return text; }
		set {
			if (text == value) return;
			text = value;
			// Only the first child label is updated and no change callback runs here, unlike
			// NGUI's UIInput, whose value setter also executes its onChange delegates.
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = value;
		}
	}
}

public class UISlider : MonoBehaviour {
	public List<Action> onChange = new List<Action>();
	float amount = 1f;

	public float value {
		get { return amount; }
		set {
			value = Mathf.Clamp01(value);
			if (amount == value) return;
			amount = value;
			foreach (Action a in onChange.ToArray()) a();
		}
	}

	internal override string Describe() { return "slider " + amount.ToString("0.##"); }
}

public class UIToggle : MonoBehaviour {
	public List<Action> onChange = new List<Action>();
	bool state;

	public bool value {
		get { return state; }
		set {
			if (state == value) return;
			state = value;
			foreach (Action a in onChange.ToArray()) a();
		}
	}

	internal override string Describe() { return state ? "toggle on" : "toggle off"; }
}

// Tints its widget on hover.
public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white;

	/// <summary>
	/// Only hover is handled and the colour is set at once in this stub; NGUI's UIButton also
	/// applies the pressed colour on press and fades between colours over time.
	/// </summary>
	void OnHover(bool isOver) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = isOver ? hover : defaultColor;
	}
}

public class UIButtonScale : MonoBehaviour {
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public float duration = 0.2f;
	Vector3 scale;

	void Start() {
		if (tweenTarget == null) tweenTarget = transform;
		scale = tweenTarget.localScale;
	}

	/// <summary>
	/// Hover only in this stub; NGUI's UIButtonScale also scales its target on press.
	/// </summary>
	void OnHover(bool isOver) {
		TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(scale, hover) : scale);
	}
}

// Lays its active children out in a row.
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public bool repositionNow;

	public void AddChild(Transform t) {
		t.parent = transform;
		Reposition();
	}

	public void Reposition() {
		repositionNow = false;
		int i = 0;
		foreach (Transform t in transform) {
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0, 0);
		}
	}

	void Update() {
		if (repositionNow) Reposition();
	}
}

// Slides its object so that the given child sits at the centre (plus offset).
public class UICenterOnChild : MonoBehaviour {
	public void CenterOn(Transform target, float offset = 0) {
		Vector3 p = transform.localPosition;
		TweenPosition.Begin(gameObject, 0.2f, new Vector3(offset - target.localPosition.x, p.y, p.z));
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onHover;

	void OnClick() {
		if (onClick != null) onClick(gameObject);
	}

	void OnHover(bool isOver) {
		if (onHover != null) onHover(gameObject, isOver);
	}

	public static UIEventListener Get(GameObject go) { return go.AddMissingComponent<UIEventListener>(); }
}

public class UICamera : MonoBehaviour {
	public class MouseOrTouch { }

	public static MouseOrTouch currentTouch;
	public static GameObject hoveredObject;
}

public static class NGUITools {
	public static T FindInParents<T>(GameObject go) where T : Component {
		for (Transform t = go.transform; t != null; t = t.parent) {
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component {
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}
}
