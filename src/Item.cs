/// <summary>
/// The runes a player holds; PlayerData counts them by this int value.
/// </summary>
public enum Item
{
	None = 0,
	Rune1, Rune2, Rune3, Rune4, Rune5, Rune6, Rune7
}
