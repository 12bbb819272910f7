// The host's typed commands (one a line); each runs one frame after it (move two), except wait.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Commands
{
	readonly TextWriter output;

	public Commands(TextWriter output = null)
	{
		this.output = output ?? Console.Out;
	}

	// false once the line is quit
	public bool Run(string line)
	{
		var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		string rest = parts.Length > 1 ? parts[1].Trim() : "";
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (parts[0])
		{
			case "quit":
				return false;
			case "wait":
				Host.Run(Number(rest));
				return true;
			case "touch":
				Host.Touch(Number(args[0]), Number(args[1]));
				break;
			case "move":
				// a finger slides: half way in one frame, the rest in the next
				var to = new Vector2(Number(args[0]), Number(args[1]));
				Host.Move((Input.mousePosition.x + to.x) / 2f, (Input.mousePosition.y + to.y) / 2f);
				Host.Step();
				Host.Move(to.x, to.y);
				break;
			case "release":
				Host.Release();
				break;
			case "click":
				var target = Find(rest);
				if (target != null) Host.Click(target);
				break;
			case "send":
				var receiver = Find(args[0]);
				if (receiver != null) receiver.SendMessage(args[1], args.Length > 2 ? Arg(args[2]) : null);
				break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "type":
				Host.SetKeyboardText(rest);
				break;
			case "enter":
				Host.CloseKeyboard();
				break;
			case "answer":
				NativeDialogs.Answer(rest);
				break;
			case "pause":
				Host.ApplicationPause(true);
				break;
			case "resume":
				Host.ApplicationPause(false);
				break;
			case "show":
				var shown = Find(rest);
				if (shown != null) Show(shown.transform, "");
				break;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				return true;
		}
		Host.Step();
		return true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static object Arg(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		return s;
	}

	// the first part names an active object, the rest a path below it (inactive ones included)
	GameObject Find(string path)
	{
		var parts = path.Split('/', 2);
		var go = GameObject.Find(parts[0]);
		if (go != null && parts.Length > 1) go = go.transform.Find(parts[1])?.gameObject;
		if (go == null) output.WriteLine("no object " + path);
		return go;
	}

	void Show(Transform t, string indent)
	{
		var label = t.GetComponent<UILabel>();
		output.WriteLine(indent + (t.gameObject.activeSelf ? "+ " : "- ") + t.name + (label != null ? ": " + label.text : ""));
		foreach (Transform child in t) Show(child, indent + "  ");
	}
}
