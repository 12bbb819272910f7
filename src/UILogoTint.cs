/*
 * Colours the three parts of the logo. The colours come either from SetCustomColour or from the
 * inspector's top, mid and bottom colours, which Start applies and ResetColour restores.
 */
using UnityEngine;

public class UILogoTint : MonoBehaviour 
{
	public UI2DSprite top;
	public UI2DSprite mid;
	public UI2DSprite bottom;

	public Color topColour;
	public Color midColour;
	public Color bottomColour;

	/// <summary>
	/// Custom colours stay in place until ResetColour is called.
	/// </summary>
	public void SetCustomColour(Color customTop, Color customMid, Color customBot)
    {
        Debug.Log("Custxom");
		top.color = customTop;
		mid.color = customMid;
		bottom.color = customBot;
	}

	public void ResetColour()
	{
		RefreshColor();
	}

	// Use this for initialization
	void Start ()
    {
		ResetColour();
	}

	void RefreshColor()
	{
		top.color = topColour;
		mid.color = midColour;
		bottom.color = bottomColour;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
