/// <summary>
/// Holds the game's version string as a compile-time constant.
/// </summary>
public static class VersionInfo
{
	public const string Version = "1.0";
}
