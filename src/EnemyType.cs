/// <summary>
/// Enemy kinds; brutes shoot with the heavy sound, and non-invaders explode bigger.
/// </summary>
public enum EnemyType
{
	Invader,
	Brute,
	Mothership
}
