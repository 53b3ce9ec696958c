/*
 * Lists modifier effects as a plain enum whose values count up from zero, so AttackUp is 0. Count
 * comes last, and its value of 79 equals the number of effects before it, so it can size arrays or
 * bound loops over them.
 */
namespace Paris.Game.Data
{
    public enum ModFX
    {
        AttackUp,
        Antiacid,
        Antifreeze,
        AcidCancel,
        Adrenaline,
        Analyzer,
        Assassin,
        BonusBullet,
        ColdCancel,
        DefenseUp,
        DoubleBullet,
        ElectricCancel,
        Electrician,
        ElementalUp,
        EquipBounce,
        EquipFragment,
        EquipHoming,
        EquipLarge,
        EquipPierce,
        EquipLeadShot,
        Evasion,
        FastReload,
        Fireproof,
        FireCancel,
        Gatherer,
        Generous,
        Gourmet,
        GrenadeBoost,
        HealthRegen,
        InstantReload,
        LargeClip,
        Lucky,
        LethalWeapon,
        Moneymaker,
        Parachute,
        SpeedUp,
        Tracker,
        TriggerHappy,
        Hunger,
        Clumsy,
        DefenseDown,
        Chilly,
        Poor,
        Jinx,
        ElementalDown,
        TriggerLazy,
        AcidSurge,
        AttackDown,
        ColdSurge,
        Coward,
        ElectricSurge,
        Flammable,
        FireSurge,
        Frail,
        HarmlessWeapon,
        HealthDegeneration,
        Heartburn,
        Interference,
        LightningRod,
        LostBullet,
        PricyBullet,
        SlowReload,
        TinyClip,
        BluntEdge,
        Weakling,
        Grind,
        Butcher,
        Garnish,
        Mince,
        Mix,
        Whip,
        Degrease,
        Cauldron,
        AlDente,
        Sift,
        Sterilize,
        Coating,
        Refresh,
        LukeWarm,
        /// <summary>
        /// Adding an effect above Count raises Count by one and shifts every later member's value,
        /// which changes the meaning of any number already stored.
        /// </summary>
        Count
    }
}
