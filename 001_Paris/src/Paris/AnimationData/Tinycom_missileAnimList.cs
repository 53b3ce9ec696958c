
/*
 * Tinycom_missile clips as Begin 0, Cycle 1 and End 2.
 */
namespace Paris.AnimationData
{
    public enum Tinycom_missileAnimList
    {
        TinycomMissileBegin,
        TinycomMissileCycle,
        TinycomMissileEnd
    }
}
