/// <summary>
/// Kinds of pickup; a coin drop becomes DoubleCoin when the profile has the doubler.
/// </summary>
public enum PowerupType
{
	Coin,
	DoubleCoin,
	RapidFire,
	BigShot,
	SplitShot,
	TimeSlow,
	Shield
}
