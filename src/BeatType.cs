public enum BeatType
{
	Whole,
	Half
}
