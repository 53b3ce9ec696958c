/*
 * Numbers five ammo animations, from Empty at 0 to Activereload at 4.
 */
namespace Paris.AnimationData
{
	public enum AmmoAnimList
	{
		Empty,
		Loaded,
		Reloading,
		Reserve,
		Activereload
	}
}
