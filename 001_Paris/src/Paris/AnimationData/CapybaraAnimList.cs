/*
 * Numbers nine capybara animations 0 to 8, with Idle last at 8.
 */
namespace Paris.AnimationData
{
	public enum CapybaraAnimList
	{
		Charge,
		Die,
		Graze,
		Yawn,
		Sniff,
		Surprised,
		Turn,
		Walk,
		Idle
	}
}
