/*
 * Numbers nine pilot animations 0 to 8; ExosuitPilotJump is 1, separate from ExosuitPilotJumpA at
 * 3.
 */
namespace Paris.AnimationData
{
	public enum ExopilotAnimList
	{
		ExosuitPilotIdle,
		ExosuitPilotJump,
		ExosuitPilotRun,
		ExosuitPilotJumpA,
		ExosuitPilotJumpB,
		ExosuitPilotJumpC,
		ExosuitPilotJumpD,
		ExosuitPilotJumpE,
		ExosuitJumpBoard
	}
}
