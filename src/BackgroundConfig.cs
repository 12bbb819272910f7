/*
 * Serializable background settings: three scrolling texture layers, each with speed, offset, scale
 * and tint, plus flags and colors for the scroll, pulse, stars and gradient.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundConfig
{
	[Serializable]
	public class LayerConfig
    {
        public Texture texture;
        public float speed = 1;
        public Vector2 offset = new Vector2(0, 0);
        public Vector2 scale = new Vector2(1, 1);
        public Color color = Color.white;
    }

	[Serializable]
	public class ScrollConfig
	{
		public LayerConfig front = new LayerConfig();
		public LayerConfig middle = new LayerConfig();
        public LayerConfig back = new LayerConfig();
	}

    public bool useScrollingBackgroud = false;
    public ScrollConfig scrollConfig;
    public bool usePulse = false;
    public Color mainColor = Color.black;

    public bool showStars = true;
    public bool useGradient = true;
    public Color gradientColor = Color.white;
    public Color pulseColor = Color.black;
    /// <summary>
    /// Range only limits the inspector slider to 0..1; values set from code are not clamped.
    /// </summary>
    [Range(0, 1)]
    public float pulseAlpha = 1.0f;
}
