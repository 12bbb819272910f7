/*
 * Fade overlay: Show stores a callback and starts the fade tween, and fade_OnShowComplete runs
 * that callback once and then tweens the fade back out.
 */
using UnityEngine;
using System;

public class UIFader : MonoBehaviour
{
	public UITweenToggle fade;

	private Action fadeCallback;

	public void fade_OnShowComplete()
	{
		if (fadeCallback != null)
		{
			var callback = fadeCallback;
			fadeCallback = null;
			callback();
		}

		fade.Hide(false);
	}

	public void Show(Action callback)
	{
		fadeCallback = callback;
		fade.Show(false);
	}


	// Use this for initialization
	void Start ()
	{
	
	}
}
