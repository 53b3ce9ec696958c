/*
 * Numbers two bubble animations: Ready is 0 and Talk is 1.
 */
namespace Paris.AnimationData
{
	public enum BubbleAnimList
	{
		Ready,
		Talk
	}
}
