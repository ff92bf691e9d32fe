/// <summary>
/// The language numbers, as GameOption saves them.
/// </summary>
public static class Language
{
	public const int Russian = 2;
	public const int Ukrainian = 3;
}
