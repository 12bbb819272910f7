// Stands in for the NGUI UI toolkit: widgets (UILabel, UI2DSprite, UITexture), UIButton and its
// EventDelegate callbacks, UIGrid, UIScrollView, UICenterOnChild, UIProgressBar, UILocalize and
// Localization, NGUITools.AddChild, and UICamera, which turns the host's touches into the
// OnPress/OnClick/OnDragStart/OnDrag/OnDragEnd messages NGUI sends to the collider under the finger.
// UI units are screen pixels.
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;
	public Font trueTypeFont;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour target;
	string methodName;
	Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (callback != null) { callback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null) { m.Invoke(target, null); return; }
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray()) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] Color color = Color.white;

	// Tints the widget on the button's object, as the button's idle colour.
	public Color defaultColor
	{
		get { return color; }
		set
		{
			color = value;
			var w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

// Lays its active children out in a row, cellWidth apart, from its origin.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}
}

// Scrolls by moving its own transform; dragging its collider scrolls it sideways (the game's one
// scroll view is the horizontal ship list).
public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	void OnDrag(Vector2 delta)
	{
		MoveRelative(new Vector3(delta.x, 0f, 0f));
	}

	void OnDragEnd()
	{
		var center = GetComponentInChildren<UICenterOnChild>();
		if (center != null) center.Recenter();
	}
}

// Centres a child by moving the scroll view above it so the child sits at the origin of the
// scroll view's parent.
public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		var view = GetComponentInParent<UIScrollView>();
		var parent = view.transform.parent;
		Vector3 p = parent != null ? parent.InverseTransformPoint(target.position) : target.position;
		view.MoveRelative(new Vector3(-p.x, -p.y, 0f));
	}

	// when a drag ends: the child nearest the centre
	public void Recenter()
	{
		var parent = GetComponentInParent<UIScrollView>().transform.parent;
		float Off(Transform t) => System.Math.Abs(parent.InverseTransformPoint(t.position).x);
		Transform nearest = null;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf && (nearest == null || Off(child) < Off(nearest))) nearest = child;
		if (nearest != null) CenterOn(nearest);
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float v;
	public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
}

// The localisation table: each language's entries, loaded from the Resources asset "Localization"
// when first needed; Get reads the current language's.
public static class Localization
{
	public static event System.Action onLocalize;
	static Dictionary<string, Dictionary<string, string>> loaded;
	static string current;

	static Dictionary<string, Dictionary<string, string>> tables
	{
		get { return loaded ?? (loaded = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("Localization").text)); }
	}

	public static string language
	{
		get { return current; }
		set
		{
			current = value;
			if (onLocalize != null) onLocalize();
		}
	}

	public static bool Exists(string key)
	{
		Dictionary<string, string> table;
		return current != null && tables.TryGetValue(current, out table) && table.ContainsKey(key);
	}

	public static string Get(string key)
	{
		return Exists(key) ? tables[current][key] : key;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		Localization.onLocalize += Apply;
		Apply();
	}

	void OnDisable()
	{
		Localization.onLocalize -= Apply;
	}

	void Apply()
	{
		if (!string.IsNullOrEmpty(key)) GetComponent<UILabel>().text = Localization.Get(key);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab);
		var t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}

// Touch dispatch, run by the engine before Update each frame, and the host's Click.
static class UICamera
{
	const float dragThreshold = 8f;
	static bool down, dragging;
	static GameObject pressed;
	static Vector2 start, last;

	// OnClick to the object; its UIButton, if enabled, runs onClick. A disabled button takes no touch.
	internal static void Click(GameObject go)
	{
		if (Live(go)) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static bool Live(GameObject go)
	{
		if (go == null) return false;
		var b = go.GetComponent<UIButton>();
		return b == null || b.isEnabled;
	}

	static GameObject Hit(Vector2 pos)
	{
		GameObject best = null;
		float nearest = float.MaxValue;
		foreach (var cam in Object.FindObjectsOfType<Camera>())
		{
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(pos), out hit) && hit.distance < nearest)
			{
				nearest = hit.distance;
				best = hit.collider.gameObject;
			}
		}
		return best;
	}

	static void Send(string message)
	{
		if (Live(pressed)) pressed.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	static void Send(string message, object arg)
	{
		if (Live(pressed)) pressed.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	internal static void Dispatch()
	{
		// The first finger, which the player also reports as the mouse.
		if (Input.GetMouseButton(0))
		{
			Vector2 pos = Input.mousePosition;
			if (!down)
			{
				down = true;
				dragging = false;
				start = last = pos;
				pressed = Hit(pos);
				Send("OnPress", true);
				return;
			}
			if (!dragging && (pos - start).magnitude > dragThreshold)
			{
				dragging = true;
				Send("OnDragStart");
			}
			if (dragging && pos != last) Send("OnDrag", pos - last);
			last = pos;
		}
		else if (down)
		{
			down = false;
			Send("OnPress", false);
			if (dragging)
				Send("OnDragEnd");
			else if (pressed != null && Hit(last) == pressed) Click(pressed);
			pressed = null;
		}
	}
}
