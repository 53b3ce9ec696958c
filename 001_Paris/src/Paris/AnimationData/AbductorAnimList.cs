/*
 * Numbers fourteen abductor animations 0 to 13 in declared order, so inserting a member shifts
 * every later value.
 */
namespace Paris.AnimationData
{
	public enum AbductorAnimList
	{
		IdleFemale,
		IdleMale,
		MovebackHostageFemale,
		MovebackHostageMale,
		MoveHostageFemale,
		MoveHostageMale,
		Shoot,
		ShootFemale,
		ShootMale,
		Die,
		DieWithHostageFemale,
		DieWithHostageMale,
		HostageFemaleDie,
		HostageMaleDie
	}
}
