/*
 * Drives one pooled status label: when taken from the pool it restarts all its tweens from the
 * beginning, and when a tween completes it returns itself through its PoolBinding.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIStatusTextLabel : MonoBehaviour {
	public UIStatusText statusText;
	
	void Awake () {
	}

	void Start () {
	
	}
	
	public void OnTweenComplete()
	{
		GetComponent<PoolBinding>().Return();
	}
	
	void OnPoolGet()
	{
		UITweener[] tweens = GetComponents<UITweener>();
		foreach (UITweener tween in tweens)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
