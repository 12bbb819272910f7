/*
 * Wraps the sibling UIButton, fetched lazily on first use, so callers can toggle its enabled state
 * and reach its text label through one component.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UITitleButton : MonoBehaviour {
	UIButton _button;
	public UIButton button { get { if (_button == null) _button = GetComponent<UIButton>(); return _button; } }
	
	public bool isEnabled {
		get 
		{
			 return button.isEnabled;
		}
		set
		{
			button.isEnabled = value;
		}
	}
	
	public UILabel text;
	
	void Start () {
	}
}
