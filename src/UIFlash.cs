/*
 * Fades a sprite from a given colour to the same colour at zero alpha over a set time, then fires
 * an optional callback.
 */
using UnityEngine;
using System;

public class UIFlash : MonoBehaviour
{
    public AnimationCurve fadeCurve;
    public UI2DSprite sprite;

    float fadeTime;
    float fadeTimeRemaining;
    Color fromColour;
    Color toColour;
    Action flashCallback;

    // Use this for initialization
    void Start ()
    {
	
	}

    /// <summary>
    /// Show restarts the fade. A callback still pending from an earlier flash is fired first, so
    /// each callback runs once even when its flash is cut short.
    /// </summary>
    public void Show(Color color, float time, Action callback = null)
    {
        fadeTime = time;
        fadeTimeRemaining = time;

        if (flashCallback != null)
        {
            // The field is cleared before the call, so a callback that calls Show again is not
            // fired a second time.
            var preCallback = flashCallback;
            flashCallback = null;
            preCallback();
        }

        flashCallback = callback;

        fromColour = color;
        toColour = new Color(color.r, color.g, color.b, 0f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (fadeTimeRemaining > 0f)
        {
            fadeTimeRemaining -= Time.deltaTime;

            // Clamping to zero makes the last frame land exactly on toColour and lets the equality
            // check below pass.
            if (fadeTimeRemaining < 0f)
            {
                fadeTimeRemaining = 0f;
            }

            // Example: a time of 0.2 with 0.05 remaining gives a delta of 0.75, three quarters of
            // the way to transparent.
            float delta = 1f - Mathf.Clamp01(fadeTimeRemaining/fadeTime);
            sprite.color = Color.Lerp(fromColour, toColour, delta);

            if (fadeTimeRemaining == 0f && flashCallback != null)
            {
                var preCallback = flashCallback;
                flashCallback = null;
                preCallback();
            }
        }
	}
}
