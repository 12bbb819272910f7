/*
 * Collects a secret code through the on-screen keyboard and mirrors the typed text into a label,
 * lowercased and cut to MAX_CHARACTERS. The result goes to the callback given to Show, prefixed
 * with "doom_" when it is not empty. Submission happens when the keyboard closes, or with empty
 * input when the close button is pressed.
 */
using UnityEngine;
using System;

public class UIDoomedCodeEntry : UICodeEntry {
	private const int MAX_CHARACTERS = 8;
	private Action<string> activeCallback;
	public UILabel label;
	private bool isShown;
	private TouchScreenKeyboard activeKeyboard;
	private string inputValue = string.Empty;

	public void OnClick_Close() {
		this.inputValue = string.Empty;
		Submit();
	}

	private void Submit() {
		// The callback is taken and cleared before it runs, which ties each report to the Show
		// call that supplied it.
		var callback = activeCallback;
		activeCallback = null;
		var code = this.inputValue;
		if (!string.IsNullOrEmpty(code)) {
			code = "doom_" + code;
		}
		callback(code);
	}

	private void OnDisable() {
		if (this.activeKeyboard != null) {
			this.inputValue = null;
			this.activeKeyboard.active = false;
			this.activeKeyboard = null;
		}
		this.isShown = false;
	}

	private void Start() {
	}

	private void Update () {
		if (!this.isShown) return;
		if (this.activeKeyboard != null) {
			if (this.activeKeyboard.text != this.inputValue) {
				this.SetInput(this.activeKeyboard.text);
				// Writing the clipped text back to the keyboard undoes characters beyond the limit
				// on the next frame.
				this.activeKeyboard.text = this.inputValue;
			}
			if (!this.activeKeyboard.active) {
				Debug.Log("Keyboard closed");
				this.activeKeyboard = null;
				Submit();
			}
		}
	}

	private void SetInput(string text) {
		if (text == null) text = string.Empty;
		// For example, "ABCDEFGHIJ" is cut to "ABCDEFGH" and then stored as "abcdefgh".
		if (text.Length >= MAX_CHARACTERS) text = text.Substring(0, MAX_CHARACTERS);
		this.inputValue = text.ToLower();
		this.label.text = this.inputValue;
	}

	public override void Show(Action<string> callback) {
		this.isShown = true;
		TouchScreenKeyboard.hideInput = true;
		this.label.text = string.Empty;
		this.activeKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false);
		this.activeCallback = callback;
	}
}
