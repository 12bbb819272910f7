using UnityEngine;
using System.Collections;

public class Coinsplosion : MonoBehaviour
{
	public int maxCoins = 30;
	public float speed = 300f;
	public float gravity = 600f;
	public float lifetime = 1f;

	public void Explode(Vector3 position, int coins)
	{
		Debug.Log("Coinsplosion of " + coins + " coins");
		AudioController.Instance.Coinsplosion();
		StartCoroutine(Burst(position, Mathf.Clamp(coins, 1, maxCoins)));
	}

	IEnumerator Burst(Vector3 position, int count)
	{
		var coins = new Transform[count];
		var velocities = new Vector3[count];
		for(int i = 0; i < count; ++i)
		{
			coins[i] = new GameObject("Coin").transform;
			coins[i].SetParent(transform, false);
			coins[i].position = position;
			velocities[i] = Quaternion.Euler(0f, 0f, Random.Range(-60f, 60f)) * Vector3.up * speed * Random.Range(0.5f, 1f);
		}

		for(float time = 0f; time < lifetime; time += Time.unscaledDeltaTime)
		{
			yield return null;
			for(int i = 0; i < count; ++i)
			{
				velocities[i].y -= gravity * Time.unscaledDeltaTime;
				coins[i].position += velocities[i] * Time.unscaledDeltaTime;
			}
		}

		foreach(var coin in coins)
		{
			Destroy(coin.gameObject);
		}
	}
}
