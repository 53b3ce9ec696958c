/*
 * Numbers thirty exosuit animations 0 to 29 in declared order, ending with Claw at 29.
 */
namespace Paris.AnimationData
{
	public enum ExosuitAnimList
	{
		ArmOverlay,
		BoardA,
		Die,
		Idle,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		/// <summary>
		/// PunchA to PunchC take 9 to 11, and PunchHurt follows at 12.
		/// </summary>
		PunchA,
		PunchB,
		PunchC,
		PunchHurt,
		Still,
		SwordattackA,
		SwordattackB,
		SwordattackC,
		SwordattackHurt,
		Walk,
		Appear,
		Retreat,
		Turn,
		ArmOverlayA,
		SwordplantA,
		SwordplantB,
		SwordplantC,
		SwordplantTest,
		Dead,
		Chain,
		Claw
	}
}
