/*
 * Pulses a sprite's alpha with the music: each whole beat resets the pulse to full, and it fades
 * linearly to zero over one whole beat, scaling the alpha given to SetData.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class FadeEffect : MonoBehaviour
{
	Color colour;
	float alpha;
	float pulse;

	public void SetData(Color colour, float alpha)
	{
		this.colour = colour;
		this.alpha = alpha;
	}

	void OnEnable()
	{
		Beat.onWholeBeat += Beat_onWholeBeat;
	}

	void OnDisable()
	{
		Beat.onWholeBeat -= Beat_onWholeBeat;
	}

	void Beat_onWholeBeat()
	{
		pulse = 1f;
	}

	void Update()
	{
		if(Beat.wholeBeatLength > 0f)
		{
			pulse = Mathf.Max(0f, pulse - Time.deltaTime / Beat.wholeBeatLength);
		}
		GetComponent<SpriteRenderer>().color = new Color(colour.r, colour.g, colour.b, alpha * pulse);
	}
}
