/*
 * The enemies of one built wave. The wave moves them as one block on the beat, so the whole
 * formation turns back when any of them would cross a screen edge.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wave
{
	private List<Enemy> enemies = new List<Enemy>();
	private float direction = 1f;

	public bool isEmpty { get { return enemies.Count == 0; } }

	public void RegisterEnemy(Enemy enemy)
	{
		enemies.Add(enemy);
		enemy.wave = this;
	}

	public void Step(float side, float down, Rect bounds)
	{
		// pooled enemies that died or left may already serve another wave
		enemies.RemoveAll(e => e.wave != this);

		bool atEdge = side > 0f && enemies.Exists(e =>
		{
			float x = e.transform.position.x + direction * side;
			return x < bounds.xMin + e.size.x / 2f || x > bounds.xMax - e.size.x / 2f;
		});

		if(atEdge)
		{
			direction = -direction;
			foreach(Enemy enemy in enemies)
			{
				enemy.Bounce();
			}
		}

		foreach(Enemy enemy in enemies)
		{
			enemy.Step(new Vector3(direction * side, -down, 0f), down > 0f, bounds);
		}
	}
}
