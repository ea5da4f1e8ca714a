/// <summary>
/// The hero kinds, in the order of HeroController.HeroNum.
/// </summary>
public enum HeroType
{
	hero01, hero02, hero03, hero04, hero05, heroEgg
}
