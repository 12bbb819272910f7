/// <summary>
/// How the player died: by an enemy bullet, or by touching an enemy.
/// </summary>
public enum PlayerDeathMethod
{
	Shot,
	Collision
}
