/*
 * Numbers eight male hostage animations 0 to 7, from HostageMaleIdlefree to HostageMaleEscape.
 */
namespace Paris.AnimationData
{
	public enum HostagemaleAnimList
	{
		HostageMaleIdlefree,
		HostageMaleIdletied,
		HostageMaleBeingfreed,
		HostageMaleThankyou,
		HostageMaleCollapse,
		HostageMaleGetup,
		HostageMaleUnconscious,
		HostageMaleEscape
	}
}
