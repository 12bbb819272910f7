// Stands in for the native dialog plug-in (no OS dialogs here): the dialog is printed and stays
// open until Answer (the host's answer command) presses one of its buttons.
using System;
using UnityEngine;

public class NativeDialogs : MonoBehaviour
{
	static string[] openButtons;
	static Action<string> openCallback;

	public void ShowMessageBox(string title, string body, string[] buttons, bool cancelable, Action<string> callback)
	{
		openButtons = buttons;
		openCallback = callback;
		Debug.Log("Dialog: " + title + " | " + body + " | [" + string.Join("] [", buttons) + "]");
	}

	public static void Answer(string buttonText)
	{
		if (openCallback == null || Array.IndexOf(openButtons, buttonText) < 0)
		{
			Debug.LogWarning("Dialog: no open dialog with the button " + buttonText);
			return;
		}
		var callback = openCallback;
		openCallback = null;
		callback(buttonText);
	}

	void OnDestroy()
	{
		openCallback = null;
	}
}
