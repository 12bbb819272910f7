public enum BackgroundBrightness
{
	Normal,
	Dark,
	Light
}
