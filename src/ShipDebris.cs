/*
 * Ship break-up effect: each child piece flies along its own local up direction at speed, and the
 * whole object is destroyed after lifetime seconds.
 */
using UnityEngine;

public class ShipDebris : MonoBehaviour
{
	public float speed = 20f;
	public float lifetime = 2f;

	void Update()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform piece = transform.GetChild(i);
			piece.localPosition += piece.localRotation * Vector3.up * speed * Time.deltaTime;
		}

		lifetime -= Time.deltaTime;
		if(lifetime <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
