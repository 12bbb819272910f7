/*
 * A single slot in a slider list. It holds at most one action, links it in both directions, and
 * shows or hides through its UITweenToggle. It counts as empty while sliderAction is null.
 */
using UnityEngine;

[RequireComponent(typeof(UITweenToggle))]
public class UISliderSlot : MonoBehaviour
{
	public bool isEmpty
	{
		get { return sliderAction == null; }
	}

	private UITweenToggle tweenToggle;

	public UISliderAction sliderAction;
	public Transform target;

    public void Set(UISliderAction action)
	{
		sliderAction = action;
		// The link runs both ways, because UISliderAction reads slot.target and
		// slot.isActiveAndEnabled every LateUpdate.
		action.slot = this;
		action.gameObject.SetActive(true);
	}

	public void Clear()
    {
		if (sliderAction != null)
		{
            // Both sides of the link are dropped; clearing an empty slot does nothing.
            sliderAction.Clear();
            sliderAction = null;
		}
	}

	void Awake()
	{
		tweenToggle = GetComponent<UITweenToggle>();	
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public void Show()
	{
		tweenToggle.Show(false);
	}

	public void Hide(bool immediate = false)
	{
		tweenToggle.Hide(immediate);
	}
}
