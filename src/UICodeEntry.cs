/*
 * Base for code entry views that report the entered code through a callback.
 */
using System;
using UnityEngine;

public abstract class UICodeEntry : MonoBehaviour {
	public abstract void Show(Action<string> callback);
}
