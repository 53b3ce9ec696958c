/*
 * Numbers nine gunsmith hostage animations 0 to 8; the parachute states take 4 to 7 and Talk is 8.
 */
namespace Paris.AnimationData
{
	public enum GunsmithhostageAnimList
	{
		Idle,
		GunsmithHostageIdletied,
		GunsmithHostageBeingfreed,
		GunsmithHostageThankyou,
		GunsmithParachuteTied,
		GunsmithParachuteBeingfreedA,
		GunsmithParachuteBeingfreedB,
		GunsmithParachuteBeingfreedC,
		Talk
	}
}
