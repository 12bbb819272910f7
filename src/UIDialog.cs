/*
 * Dialog panel that can stay open or close after a given number of seconds: Update counts the
 * timeout down each frame, then hides the panel and fires the stored completion callback once.
 */
using UnityEngine;
using System;

public class UIDialog : MonoBehaviour
{
	private float? timeout;

	private Action callback;

	public void Show(float duration, Action completeCallback = null)
	{
		this.callback = completeCallback;
		this.timeout = duration;
		this.Show();
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
		this.timeout = null;
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Update()
	{
		if (this.timeout.HasValue)
		{
			this.timeout = this.timeout - Time.deltaTime;

			if (this.timeout <= 0)
			{
				Hide();

				if (callback != null)
				{
					// The callback is cleared before it runs, so a Show called inside it keeps its
					// new callback.
					var call = this.callback;
					this.callback = null;
					call();
				}
			}
		}
	}
}
