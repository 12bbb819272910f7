/*
 * Pooled floating label. Each time it is taken from the pool it replays every tweener on its
 * label, and it returns itself to the pool when all of them have finished.
 */
using UnityEngine;

public class UIFloatyText : MonoBehaviour
{
	private int pendingTweens;

	private UILabel label;

	void Awake()
	{
		label = gameObject.GetComponentInChildren<UILabel>();
		// The tweeners are disabled here and told to report to this object, so they run only when
		// started in OnPoolGet.
		UITweener[] tweeners = label.GetComponents<UITweener>();
		foreach (var tweener in tweeners)
		{
			tweener.eventReceiver = gameObject;
			tweener.callWhenFinished = "onTweenFinished";
			tweener.enabled = false;
		}
	}

	void onTweenFinished()
	{
		pendingTweens--;

		// The count reaches zero after the last tweener finishes, and only then is the object
		// handed back.
		if (pendingTweens == 0)
		{
			GetComponent<PoolBinding>().Return();
		}
	}

	void OnPoolGet()
	{
		UITweener[] tweeners = label.GetComponents<UITweener>();
		pendingTweens = tweeners.Length;
		for (var i = 0; i < pendingTweens; ++i)
		{
			UITweener tweener = tweeners[i];
			tweener.ResetToBeginning();
			tweener.PlayForward();
		}
	}

	void OnPoolPut()
	{
		// The count is zeroed when the object is put back in the pool.
		pendingTweens = 0;
	}
	
    // Use this for initialization
    void Start ()
    {
	
	}
	
	public void Show(string text)
	{
		label.text = text;
	}
}
