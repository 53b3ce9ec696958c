
/*
 * Rabbit animation clips, numbered from 0 in declaration order: RabbitADie is 0 and RabbitAAppear
 * is 7.
 */
namespace Paris.AnimationData
{
    public enum Rabbit_aAnimList
    {
        RabbitADie,
        RabbitAEscape,
        RabbitAGraze,
        RabbitAIdle,
        RabbitARun,
        RabbitASurprised,
        RabbitATurn,
        RabbitAAppear
    }
}
