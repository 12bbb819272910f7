/*
 * Removes its object on the first Update: it deactivates it, destroys it at frame end or destroys
 * it immediately, depending on behaviour. It then disables itself so this happens once.
 */
using UnityEngine;

public class UIPreloader : MonoBehaviour
{
	public enum Behaviour
	{
		DeactivateOnLoad = 1,
		DestroyOnLoad = 2,
		DestroyImmediateOnLoad = 3
	}

	public Behaviour behaviour = Behaviour.DeactivateOnLoad;

	private bool preloadComplete = false;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		if (preloadComplete)
		{
			// performs state only once
			this.enabled = false;
		}

		// After this first pass, enabled is false, so Update is not called again.
		switch (behaviour)
		{
			case Behaviour.DeactivateOnLoad:
				gameObject.SetActive(false);
				break;
			case Behaviour.DestroyOnLoad:
				Destroy(gameObject);
				break;
			case Behaviour.DestroyImmediateOnLoad:
				DestroyImmediate(gameObject);
				break;
		}
		preloadComplete = true;
		this.enabled = false;
 
	}
}
