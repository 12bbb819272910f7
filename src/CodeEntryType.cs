public enum CodeEntryType
{
	None,
	Doomed
}
