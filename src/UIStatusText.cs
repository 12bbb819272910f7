/*
 * Shows status messages on pooled labels: Show takes a label, links it back here and sets its
 * text, and Return hands it back to the pool.
 */
using UnityEngine;

[RequireComponent(typeof(UILabelPool))]
public class UIStatusText : MonoBehaviour {
	UILabelPool pool;
	void Awake () {
		pool = GetComponent<UILabelPool>();
	}
	void Start () {
	
	}

	public void Show (string text)
	{
		UILabel label = pool.Get();
		label.GetComponent<UIStatusTextLabel>().statusText = this;
		label.text = text;
	}
	
	public void Return (UIStatusTextLabel label)
	{
		pool.Put(label.GetComponent<UILabel>());
	}
}
