/// <summary>
/// Five control sensitivity steps, lowest first; PlayerMovement picks its drag factor by each one's
/// index.
/// </summary>
public enum ControlSensitivity
{
	Lowest,
	Low,
	Normal,
	High,
	Highest
}
