/*
 * Numbers five flamethrower animations 0 to 4, with Death last.
 */
namespace Paris.AnimationData
{
	public enum HazmatsoldierAnimList
	{
		FlamethrowerIdle,
		FlamethrowerShootend,
		FlamethrowerShootloop,
		FlamethrowerShootstart,
		FlamethrowerDeath
	}
}
