/// <summary>
/// Lists two application variants; no logic is attached to them.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
