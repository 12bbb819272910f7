// Stand-in for the native dialog plug-in (no OS dialogs here): the dialog is printed and stays
// open until Answer (the host's answer command) presses one of its buttons.
using System;
using UnityEngine;

public class NativeDialogs : MonoBehaviour
{
	public class Dialog
	{
		public string title;
		public string body;
		public string[] buttons;
		public Action<string> callback;
	}

	public static Dialog open;

	public void ShowMessageBox(string title, string body, string[] buttons, bool cancelable, Action<string> callback)
	{
		open = new Dialog { title = title, body = body, buttons = buttons, callback = callback };
		Debug.Log("Dialog: " + title + " | " + body + " | [" + string.Join("] [", buttons) + "]");
	}

	public static bool Answer(string buttonText)
	{
		if (open == null || Array.IndexOf(open.buttons, buttonText) < 0)
		{
			Debug.LogWarning("Dialog: no open dialog with the button " + buttonText);
			return false;
		}
		var dialog = open;
		open = null;
		dialog.callback(buttonText);
		return true;
	}

	void OnDestroy()
	{
		open = null;
	}
}
