/*
 * Makes a UIButton blink between its original default colour and attractColor while attract is
 * set, and restores the original colour once attract is cleared.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UIButtonAttract : MonoBehaviour, IAttractable
{
    public Color attractColor = Color.white;
    private float flashTime = 0.3f;

    private UIButton button;
    private Color originalColor;
	public bool attract;
    private bool blinkOn = false;
	private bool defaultOn = false;
	
	public void Attract(bool isAttracted)
	{
		this.attract = isAttracted;
	}

    void Awake()
    {
        button = GetComponent<UIButton>();
        // The colour is captured in Awake, before any blinking can change it.
        originalColor = button.defaultColor;
    }
    
    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (attract)
		{
			defaultOn = false;
			// With flashTime 0.3 the cycle is 0.6 s: false for the first 0.3 s and true for the
			// second, so the colour switches every flashTime.
			bool blink = Time.time % (flashTime * 2f) > flashTime;
			if (blinkOn != blink)
			{
				blinkOn = blink;
				button.defaultColor = blink ? attractColor : originalColor;
			}
		}
		else if (!defaultOn)
		{
			// defaultOn makes the restore happen once per stop instead of every frame.
			defaultOn = true;
			button.defaultColor = originalColor;
		}
	}
}
