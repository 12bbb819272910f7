/*
 * A pooled shot: it flies along its angle until its lifetime runs out, then goes back to its pool.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public abstract class Bullet : MonoBehaviour
{
	public Transform modelSpawn;
	public Vector2 size = new Vector2(2f, 4f);

	private Vector3 velocity;
	private float lifetime;

	void Awake()
	{
		GetComponent<BoxCollider2D>().size = size;
	}

	public void InstantiateModel(GameObject prefab)
	{
		GameObject model = (GameObject)Instantiate(prefab);
		model.transform.SetParent(modelSpawn, false);
		model.SetActive(true);
	}

	protected void Launch(float speed, float angle, float lifetime)
	{
		transform.rotation = Quaternion.Euler(0f, 0f, angle - 90f);
		velocity = Quaternion.Euler(0f, 0f, angle) * Vector3.right * speed;
		this.lifetime = lifetime;
	}

	void Update()
	{
		transform.position += velocity * Time.deltaTime;
		lifetime -= Time.deltaTime;
		if(lifetime <= 0f)
		{
			Return();
		}
	}

	protected void PlayImpact()
	{
		AudioController.Instance.Impact();
		PooledParticleSystem impact = PoolManager.Instance.particles.impact.Get();
		impact.transform.position = transform.position + Vector3.forward * GameController.ExplosionOffset;
	}

	protected void Return()
	{
		GetComponent<PoolBinding>().Return();
	}
}
