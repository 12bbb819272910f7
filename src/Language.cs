/// <summary>
/// Supported languages; their names are saved as an option and passed to Localization.
/// </summary>
public enum Language
{
	English,
	Spanish
}
