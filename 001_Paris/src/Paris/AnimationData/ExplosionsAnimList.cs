/*
 * Numbers three explosion animations: ExA is 0, ExB 1 and BloodExplosion 2.
 */
namespace Paris.AnimationData
{
	public enum ExplosionsAnimList
	{
		ExA,
		ExB,
		BloodExplosion
	}
}
