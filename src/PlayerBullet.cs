/*
 * Pooled player shot. Fire turns a speed per whole beat into a speed per second: 8 per beat with a
 * 0.5 s beat gives 16. Impact returns the shot unless it is a big shot.
 */
using UnityEngine;

public class PlayerBullet : Bullet
{
	public int damage { get; private set; }

	// big shots pass through what they hit
	private bool overrideCollision;

	public void Fire(float speedPerBeat, int damage, float scale, bool overrideCollision, float lifetime, float angle)
	{
		this.damage = damage;
		this.overrideCollision = overrideCollision;
		transform.localScale = Vector3.one * scale;
		Launch(speedPerBeat / Beat.wholeBeatLength, angle, lifetime);
	}

	public void Impact()
	{
		PlayImpact();
		if(!overrideCollision)
		{
			Return();
		}
	}
}
