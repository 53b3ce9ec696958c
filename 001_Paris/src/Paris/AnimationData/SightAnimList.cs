
/*
 * Sight animation clips, one per name and mostly with a Sight prefix, numbered 0 to 31 in
 * declaration order.
 */
namespace Paris.AnimationData
{
    public enum SightAnimList
    {
        Sightatomcollider,
        Sightfacommando,
        Sightflusher,
        Sightghost,
        Sighthappybirthday,
        Sightheavenlyspear,
        Sightk9interceptor,
        Sightkarabiner,
        Sightlivewire,
        Sightm16,
        Sightm40rifle,
        Sightmandragora,
        Sightocp90,
        Sightpayback,
        Sightpython,
        Sightreconrifle,
        Sightsabotage,
        Sighttermination,
        Sightabsolutezero,
        Sightchoppy,
        Sightcrystalizer,
        Sightkingcobra,
        Sightmissilefury,
        Sightquantumraider,
        Sightsidewinder,
        Sightkickmaster,
        /// <summary>
        /// Neilsight does not follow the Sight-prefix pattern but is numbered like the rest, at 26,
        /// so look values up by member rather than by name pattern.
        /// </summary>
        Neilsight,
        Sightpowergauntlet,
        Sightguyer,
        Sightjb1,
        Sightmaneater,
        Sightrinoceronte
    }
}
