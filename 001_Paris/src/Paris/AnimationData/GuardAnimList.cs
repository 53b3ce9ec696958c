namespace Paris.AnimationData
{
	/// <summary>
	/// The guard's animations, as Guard plays them.
	/// </summary>
	public enum GuardAnimList
	{
		Crouch,
		CrouchNoCovert,
		CrouchToStand,
		StandToCrouch,
		GuardstandAttack,
		GuardstandnocovertTransition,
		GuardstandnocovertDeTransition,
		ADeath,
		BDeath
	}
}
