/*
 * Declares the numeric identifiers for tracked game statistics, gun ranges, gun types and in-app
 * purchase items. Each enum ends with a Count member whose value follows its last real member, so
 * it can size an array or bound a loop over that enum. GameStatsID starts at 1; every other member
 * takes its value from its position, counting up from 0.
 */
using System.Xml.Serialization;
using Paris;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Game.Data
{
    /// <summary>
    /// Values come from declaration order, so inserting or reordering members shifts the number of
    /// every later stat; any code that stores or compares these numbers would then read the wrong
    /// stat.
    /// </summary>
    public enum GameStatsID
    {
        /// <summary>
        /// Starting at 1 makes HostagesSaved 2, BossKill 3 and so on, and leaves 0 matching no
        /// stat.
        /// </summary>
        PlayerDeaths = 1,
        HostagesSaved,
        BossKill,
        MiniBossKill,
        ReviveFriend,
        SelfRevive,
        Revived,
        C4BreakableObjectsDestroyed,
        MissionFail,
        MissionComplete,
        ActiveReloadFailed,
        ActiveReloadSuccess,
        ActiveReloadSuper,
        DistanceTravelled,
		DogTankMiniBossKill,
		DogTankBossKill,
		ExosuitMiniBossKill,
		ExosuitBossKill,
		HarrierMiniBossKill,
		HarrierBossKill,
		MunsterLanderMiniBossKill,
		MunsterLanderBossKill,
		WarDroidMiniBossKill,
		WarDroidBossKill,
		MagnumPartsCrafted,
		ElementalGunPartsCrafted,
		KnivesCrafted,
		ElementalKnivesCrafted,
		HandgunPartsCrafted,
		BioModsCrafted,
		AssaultRiflesCrafted,
		SniperPartsCrafted,
		ShotgunPartsCrafted,
		SmgPartsCrafted,
		MachineGunPartsCrafted,
		AmmunitionCrafted,
		EnemyKills,
		AnimalKills,
		MaterialsPickedUp,
		MoneyCollected,
		AbductorKills,
		AutoCarrierKills,
		BabyBoarKills,
		BatKills,
		BigtankKills,
		BigtankCausticKills,
		BigtankCryoKills,
		BigtankElectricKills,
		BigtankIncendiaryKills,
		BoarKills,
		CapyGhostKills,
		BombDispenserKills,
		BomberKills,
		BoomerangBillyKills,
		CapybaraKills,
		CapyGirlElitePikemanKills,
		CapyGirlRunnerKills,
		CapyGirlRiderKills,
		ChargerKills,
		DeerKills,
		DogTankKills,
		DrNeilKills,
		DrNeilCloneKills,
		ElectrocutioneerKills,
		EmpressCloneKills,
		ExosuitKills,
		ExosuitCausticKills,
		ExosuitCryoKills,
		ExosuitElectricKills,
		ExosuitFireKills,
		ExterminatorKills,
		FatBirdKills,
		FatsoKills,
		FatsoCryogenicKills,
		FlyerKills,
		FlyerIncendiaryKills,
		FoxKills,
		GhostKills,
		GhostCryogenicKills,
		GhostIncendiaryKills,
		GrenadierKills,
		GuardKills,
		GuardIncendiaryKills,
		HarrierKills,
		HarrierHellfireKills,
		HazmatSoldierKills,
		HazmatCausticKills,
		HopperKills,
		HopperIncendiaryKills,
		KingCloneKills,
		LooperKills,
		MandrakeKills,
		MandrakeLooperKills,
		MegaLooperKills,
		MegaMandrakeKills,
		MetalWolfKills,
		MinerKills,
		MinerIncendiaryKills,
		MunsterLanderKills,
		PatrolKills,
		PatrolElectricKills,
		PatrolIncendiaryKills,
		PatrolToughKills,
		PikemanKills,
		PrimeSoldierAcidKills,
		PrimeSoldierElectricKills,
		PrimeSoldierFireKills,
		Rabbit_AKills,
		Rabbit_BKills,
		Rabbit_CKills,
		ReconSoldierKills,
		RunnerKills,
		RunnerArmoredKills,
		RunnerCausticKills,
		ScannerKills,
		ScannerCausticKills,
		ScannerCryoKills,
		SentryGunCeilingKills,
		SentryGunCeilingElectricKills,
		SentryGunCopterKills,
		SentryGunCopterCausticKills,
		SentryGunCopterCryogenicKills,
		SentryGunKills,
		SentryGunElectricKills,
		SentryGunFloorKills,
		SentryGunFloorElectricKills,
		SentryGunShieldKills,
		SentryGunTowerKills,
		SentryGunWallKills,
		SentryGunWallElectricKills,
		CapyGirlShamanKills,
		ShieldGuardKills,
		ShieldGuardIncendiaryKills,
		SmallTankKills,
		SnailKills,
		SnailIncendiaryKills,
		SniperKills,
		SniperArmoredKills,
		TinyComputerKills,
		TurnipKills,
		ViolenceKingJuniorKills,
		ViolenceKingSeniorKills,
		WarDroidKills,
		WarDroidCausticKills,
		WarDroidCryoKills,
		AutoCarrierCausticKills,
		AutoCarrierCryoKills,
		AutoCarrierElectricKills,
		AutoCarrierIncendiaryKills,
		BannersCrafted,
		OrnamentsCrafted,
		VKLiberation,
		ArmorCreation,
		KickstarterGun,
		GhostGun,
		MacGun,
		NeilGun,
		SheGun,
		VKGun,
		/// <summary>
		/// These Count-prefixed names are ordinary stats, unrelated to the Count sentinel at the
		/// end.
		/// </summary>
		CountNoMeleeRounds,
		CountDeathBarrels,
		CountMissRounds,
		CountCQCProjKilled,
		SameBarMelee,
		RefillShield,
		ColorMatch,
		HeadShot,
		SameBarReload,
		OverKill,
		DefuseKills,
		Stashes,
		/// <summary>
		/// Because numbering starts at 1, Count is one greater than the number of stats, and an
		/// array sized by it and indexed by stat leaves slot 0 unused; new stats belong directly
		/// above it.
		/// </summary>
		Count
    }

    /// <summary>
    /// Short is 0 and Extreme is 3, so Count is 4.
    /// </summary>
    public enum GunRange
    {
        Short,
        Medium,
        Long,
        Extreme,
        Count
    }

    /// <summary>
    /// HandGun is 0 and MachineGun is 6, giving Count the value 7.
    /// </summary>
    public enum GunType
    {
        HandGun,
        Magnum,
        Shotgun,
        SubMachineGun,
        AssaultRifle,
        Sniper,
        MachineGun,
        Count
    }

    /// <summary>
    /// BackerKnife is 0 through FlinthookDLC at 3, so Count is 4; the trailing comma after Count
    /// adds no member.
    /// </summary>
    public enum IAP
    {
        BackerKnife,
        BackerKnifeGun,
        FlinthookGame,
        FlinthookDLC,
        Count,
    }
}
