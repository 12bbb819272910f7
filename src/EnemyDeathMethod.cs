/// <summary>
/// How an enemy died: shot by a player bullet, or by ramming the ship.
/// </summary>
public enum EnemyDeathMethod
{
	Shot,
	Collision
}
