/*
 * Enumerates two arrow animation entries, Moretext and Select, numbered 0 and 1.
 */
namespace Paris.Engine.AnimationData
{
    public enum ArrowAnimList
    {
        Moretext,
        Select,
    }
}
