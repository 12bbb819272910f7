/*
 * Background stars: starCount empty objects scattered in a box of the given size around this
 * object, each falling at its own random speed and wrapping from the bottom edge to the top, so
 * the field never thins out.
 */
using UnityEngine;

public class StarField : MonoBehaviour
{
	public int starCount = 40;
	public Vector2 size = new Vector2(12f, 20f);
	public float minSpeed = 0.5f;
	public float maxSpeed = 3f;

	Transform[] stars;
	float[] speeds;

	void Awake()
	{
		stars = new Transform[starCount];
		speeds = new float[starCount];
		for(int i = 0; i < starCount; ++i)
		{
			stars[i] = new GameObject("Star").transform;
			stars[i].SetParent(transform, false);
			stars[i].localPosition = new Vector3(Random.Range(-size.x, size.x) * 0.5f, Random.Range(-size.y, size.y) * 0.5f, 0f);
			speeds[i] = Random.Range(minSpeed, maxSpeed);
		}
	}

	void Update()
	{
		for(int i = 0; i < stars.Length; ++i)
		{
			Vector3 position = stars[i].localPosition;
			position.y -= speeds[i] * Time.deltaTime;
			if(position.y < -size.y * 0.5f)
			{
				position.y += size.y;
			}
			stars[i].localPosition = position;
		}
	}
}
