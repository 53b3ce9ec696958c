
/*
 * Radio operator animation clips with implicit values, so RadioOperatorIdle is 0 and
 * RadioOperatorWalk is 5.
 */
namespace Paris.AnimationData
{
    public enum RadiooperatorAnimList
    {
        RadioOperatorIdle,
        RadioOperatorBlink,
        RadioOperatorGoodbye,
        RadioOperatorTalk,
        RadioOperatorTalkBegin,
        RadioOperatorWalk
    }
}
