/*
 * Names projectile settings with implicit values from zero, so Player is 0 and Count, 57, is the
 * number of settings before it.
 */
namespace Paris.Game.Data
{
    public enum ProjectileSettingType
    {
        Player,
        PlayerLargeBounce,
        PlayerPierceLeadshot,
        PlayerHomingLeadshot,
        PlayerLargeLeadshot,
        PlayerFragmentBounce,
        PlayerFragmentPierce,
        PlayerFragmentLarge,
        PlayerFragmentLeadshot,
        PlayerHeatMissile,
        PlayerHotHeart,
        PlayerHeart,
        PlayerFragment,
        PlayerBounce,
        PlayerLeadshot,
        PlayerPierce,
        PlayerLarge,
        PlayerBoulder,
        PlayerShot,
        PlayerLargePierce,
        PlayerMeteorShot,
        PlayerMissile,
        PlayerMissileCluster,
        PlayerShotShells,
        PlayerSlimeShot,
        PlayerSniperMissile,
        PlayerSpearRounds,
        PlayerSparkShot,
        PlayerSuperMissile,
        PlayerLaser,
        /// <summary>
        /// The Player-prefixed names end at PlayerLaser, 29, and from Boomerang, 30, the names no
        /// longer carry that prefix.
        /// </summary>
        Boomerang,
        MunsterLander,
        DogTankSmall,
        DogTankLarge,
        BombDispenser,
        Harrier,
        HarrierBomb,
        SentryGun,
        Patrol,
        Electrocutioneer,
        Bomber,
        Snail,
        Sniper,
        WarDroid,
        BigTank,
        BigTankNormalBullet,
        Shaman,
        WardroidBig,
        ExosuitElementalPuff,
        Ghost,
        VKSpreadJunior,
        VKSpreadSenior,
        VKOrb,
        NeilBoulder,
        NeilMeteor,
        NeilGazBall,
        NeilBlood,
        /// <summary>
        /// Inserting a member shifts every later value, so new settings belong just above Count if
        /// stored numbers must keep their meaning.
        /// </summary>
        Count
    }
}
