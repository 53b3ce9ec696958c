/*
 * Numbers sixteen grenade animations 0 to 15, with each flight entry followed by its explosion or
 * death, so the flight entries take even values.
 */
namespace Paris.AnimationData
{
	public enum GrenadeAnimList
	{
		Fly,
		Explosion,
		Shockfly,
		Shockexplosion,
		Gordon,
		GordonExplosion,
		Ball,
		BallExplosion,
		BaronFly,
		BaronExplosion,
		AcidFly,
		AcidGrenadeDie,
		ElectricityFly,
		ElectricityGrenadeDie,
		FireFly,
		FireGrenadeDie
	}
}
