/// <summary>
/// Screen orientation passed to the web view inset callback.
/// </summary>
public enum UniWebViewOrientation{
	Portrait		= 0,
	LandScape		= 1,
}
