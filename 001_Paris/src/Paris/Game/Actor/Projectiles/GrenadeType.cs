/*
 * Lists grenade kinds; Count follows Enemy, so it equals three.
 */
namespace Paris.Game.Actor.Projectiles
{
	public enum GrenadeType
	{
		Normal = 0,
		Shock,
		Enemy,
		Count
	}
}
