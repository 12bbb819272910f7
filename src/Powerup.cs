/*
 * A pooled pickup dropped by an enemy: it falls until the ship touches it or it leaves the
 * bottom of the screen.
 */
using UnityEngine;

/// <summary>
/// Awake sets the box collider from size; size also sets how far below the screen the pickup falls
/// before it is returned.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class Powerup : MonoBehaviour
{
	public Transform containerSpawn;
	public Transform iconSpawn;
	public Vector2 size = new Vector2(8f, 8f);

	/// <summary>
	/// What the pickup does, passed on through PlayerController.Collect.
	/// </summary>
	public PowerupEffect effect;

	void Awake()
	{
		GetComponent<BoxCollider2D>().size = size;
	}

	/// <summary>
	/// With hideContainer set, only the icon is shown.
	/// </summary>
	public void InstantiateModels(GameObject container, GameObject icon, bool hideContainer)
	{
		if(!hideContainer)
		{
			Attach(container, containerSpawn);
		}
		Attach(icon, iconSpawn);
	}

	void Attach(GameObject prefab, Transform parent)
	{
		GameObject instance = (GameObject)Instantiate(prefab);
		instance.transform.SetParent(parent, false);
		instance.SetActive(true);
	}

	void Update()
	{
		transform.position += Vector3.down * GameController.settings.powerups.powerupDropSpeed * Time.deltaTime;

		if(transform.position.y < SpawnController.bounds.yMin - size.y)
		{
			GetComponent<PoolBinding>().Return();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<PlayerShip>() != null)
		{
			// The pickup goes back to the pool before Collect runs, so it is removed even if
			// Collect ignores it because the ship is destroyed.
			GetComponent<PoolBinding>().Return();
			PlayerController.Instance.Collect(this);
		}
	}
}
