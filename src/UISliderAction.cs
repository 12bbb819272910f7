/*
 * Base for items placed in a slider slot. While assigned to a slot, it follows the slot's target
 * every LateUpdate and deactivates itself when the slot is no longer active. SetInfo and SetAction
 * switch between an info-only label and an action label with a button.
 */
using UnityEngine;

public class UISliderAction : MonoBehaviour 
{
	public UISliderSlot slot;

    public UIButtonAttract attract;

	[SerializeField]
	private UILabel infoLabel;
	[SerializeField]
	private UILabel actionLabel;
	[SerializeField]
	private UITitleButton actionButton;

    public bool isAction { get; private set; }
    public bool isInfo { get; private set; }

    public bool isShowing
    {
        // True when the action is assigned to a slot, not when it is visible on screen.
        get { return slot != null; }
    }

    void LateUpdate()
    {
        if (slot != null)
        {
			// This runs in LateUpdate so the action follows the target after it has moved this
			// frame.
			transform.position = slot.target.position;

            // Deactivating stops LateUpdate but keeps the slot link, and UISliderSlot.Set
            // activates the object again.
            if (!slot.isActiveAndEnabled)
            {
                gameObject.SetActive(false);
            }
        }
    }
	
	public void SetInfo(string text)
	{
		isAction = false;
		isInfo = true;
		infoLabel.text = text;
		infoLabel.gameObject.SetActive(true);
		actionLabel.gameObject.SetActive(false);
		actionButton.gameObject.SetActive(false);
	}

	public void SetAction(string actionText, string buttonText, bool isEnabled = true)
	{
		isAction = true;
		isInfo = false;
		actionButton.text.text = buttonText;
		actionLabel.text = actionText;
		actionLabel.gameObject.SetActive(true);
		actionButton.gameObject.SetActive(true);
		infoLabel.gameObject.SetActive(false);
		// The button is enabled unless the caller passes false.
		SetActionEnabled(isEnabled);
	}

	public void Clear()
	{
		// Only the link to the slot is dropped; the labels and the object's active state stay as
		// they are. UISliderSlot.Clear calls this while clearing its own side of the link.
		slot = null;
	}

	public void SetActionEnabled(bool isEnabled)
	{
		actionButton.isEnabled = isEnabled;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
}
