/*
 * Declares plain enums whose members carry no explicit values, so C# numbers each list from 0 in
 * declaration order and a member's value is its position. The AnimList enums name animation
 * entries for weapons, magazines, pickups, enemies, bosses, projectiles and player characters, and
 * the PaletteList enums name palette entries for some of them. There are no methods and no shared
 * state. Moving, removing or inserting a member before the end changes the value of every member
 * after it, and a zero-initialised field reads as the first member.
 */
namespace Paris.AnimationData
{
	/// <summary>
	/// Members run in alphabetical order from Antitankknife (0) through Woodensword (98). Each
	/// value is the member's position, so sorting the list or slotting a name into the alphabetical
	/// run renumbers every later knife.
	/// </summary>
	public enum KnivesAnimList
	{
		Antitankknife,
		Assassinblade,
		Barbecueknife,
		Bigfish,
		Blackblade,
		Blightsaber,
		Blitzhoundblade,
		Blitzhoundknife,
		Breadknife,
		Brokenbottle,
		Butterflyknife,
		Capyspear,
		Cattleprod,
		Chainsaw,
		Cinderblade,
		Cleaver,
		Combatknife,
		Cooldagger,
		Corvo,
		Crescentrod,
		Cross,
		Crystalblade,
		Cyborghand,
		Deadlydagger,
		Diamonddrill,
		Dundee,
		Electricknife,
		Epee,
		Expertknife,
		Firstblood,
		Fish,
		Forestknife,
		Freemandagger,
		Gearknife,
		Glaive,
		Goldenskull,
		Goldenspear,
		Grenadecutter,
		Guerrillaknife,
		Huntingknife,
		Icicle,
		Jungleknife,
		Kingofviolence,
		Kukri,
		Largemachete,
		Laserblade,
		Loopersaw,
		Machete,
		Meat,
		Munsterblade,
		Munstersaw,
		Navyblade,
		Nightslasher,
		Panzersplitter,
		Pelicanblade,
		Pickaxe,
		Pizzacutter,
		Plasmablade,
		Plunger,
		Pocketknife,
		Poisonknife,
		Predator,
		Raidsaw,
		Resistanceknife,
		Roadwarrior,
		Runnerknife,
		Sai,
		Scandagger,
		Scimitar,
		Screwdriver,
		Sharkknife,
		Silverskull,
		Snaildrill,
		Snailmace,
		Snake,
		Steakknife,
		Stellarstaff,
		Stiletto,
		Stripedblade,
		Survivalknife,
		Tacticalknife,
		Teslablade,
		Thornmace,
		Trainingknife,
		Trejo,
		Trenchknife,
		Trooperblade,
		Twinraider,
		Venomknife,
		Vhfknife,
		Violenceaxe,
		Violenceblade,
		Violencerazor,
		Vulcanblade,
		Warrior,
		Winddagger,
		Wolfclaw,
		Wolflance,
		Woodensword,
		/// <summary>
		/// The alphabetical run stops here: Tonb is 99 and the members through Guitar (123) follow
		/// in appended order. A new knife belongs after Guitar so that the values 0 to 123 stay as
		/// they are.
		/// </summary>
		Tonb,
		Wizorb,
		Runnerknifearmoured,
		Sidekick,
		Staff,
		Primeacid,
		Sharknife,
		Halloween,
		Christmas,
		Flinthookanchor,
		Chaosblades,
		Crowbar,
		Deathscythe,
		Energysword,
		Golfclub,
		Imaishiblade,
		Lastdream7,
		Mastersword,
		Ominoussword,
		Royalsceptre,
		Spoon,
		Swordofeternity,
		Trident,
		Ultrahard,
		Guitar
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Idle is 0, so default(LooperAnimList) and any unassigned field of this type read as Idle.
	/// Move is 1 and Die is 2.
	/// </summary>
	public enum LooperAnimList
	{
		Idle,
		Move,
		Die
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Default is 0 and Flash is 1, so an unset field of this type reads as Default. The Mandrake,
	/// Megamandrake, Metalwoof, Munsterlanderbody, Neil, Neil_clone, Neilprojectiles and Pickups
	/// palette lists below repeat the same two members in the same order.
	/// </summary>
	public enum LooperPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// The members are alphabetical up to Magazineviolentimpact (49) and appended after that,
	/// ending at 72. Add new entries at the end so existing numbers don't shift.
	/// </summary>
	public enum MagazineAnimList
	{
		Magazineammobelt,
		Magazineapocalypse,
		Magazineartilleryjager,
		Magazineavalanche,
		Magazineberserker,
		Magazinebiohazardbelt,
		Magazinebulldozer,
		Magazinecobretti,
		Magazinecrimsondragon,
		Magazinefirestarter,
		Magazineflamethrower,
		Magazinefreedomfighter,
		Magazineghost,
		Magazinegrinder,
		Magazinehappybirthday,
		Magazineheavenlyspear,
		Magazineironclad,
		Magazinek9interceptor,
		Magazinekarabiner,
		Magazinelivewire,
		Magazinemach20,
		Magazinemagmastorm,
		Magazinemandragora,
		Magazinemetalwolf,
		Magazineminigunbelt,
		Magazinemobilesgun,
		Magazinepatrolrifle,
		Magazinepayback,
		Magazinepolarbrigade,
		Magazinepulsar,
		Magazinereconrifle,
		Magazinereyder47,
		Magazinesabotage,
		Magazinescanrifle,
		Magazinesentinel,
		Magazineshadow,
		Magazinespecopsrifle,
		Magazinespiralrifle,
		Magazinespitfire,
		Magazinestanag,
		Magazinesteelassault,
		Magazinestinger,
		Magazinestriker,
		Magazinesturmrifle,
		Magazinetermination,
		Magazinetommygun,
		Magazinetoxictempest,
		Magazinetrencher,
		Magazinetribute,
		Magazineviolentimpact,
		Magazineabsolutezero,
		Magazinearcblaster,
		Magazinechoppy,
		Magazinegrimreaper,
		Magazinejudgementday,
		Magazinekingcobra,
		Magazinequantumraider,
		Magazinekickmaster,
		Magazinemaelstrom,
		Neilmagazine,
		Magazinepowergauntlet,
		Magazineeliminator,
		Magazineguyer,
		Magazineharvester,
		Magazinejb1,
		Magazinejoker,
		Magazinesupernova,
		Megazinemaneater,
		Magazinedestructor9,
		Magazinefoamisher,
		Magazinelifetaker,
		Magazinemegasmasher,
		Magazinezf1
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// The lettered members SomersaultA to SomersaultE are consecutive, at 9 through 13. They are
	/// separate members from plain Somersault (7), with Turn (8) between them. DieAir comes last at
	/// 14.
	/// </summary>
	public enum MandrakeAnimList
	{
		Idle,
		Appear,
		Bite,
		Die,
		Leaves,
		Run,
		RunAttack,
		Somersault,
		Turn,
		SomersaultA,
		SomersaultB,
		SomersaultC,
		SomersaultD,
		SomersaultE,
		DieAir
	}
}
namespace Paris.AnimationData
{
	public enum MandrakePaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// JumpA to JumpE take 3 to 7 and JumpTest takes 8. SpawnBegin, SpawnCycle and SpawnEnd follow
	/// at 9, 10 and 11. Corpse is last at 14.
	/// </summary>
	public enum MegamandrakeAnimList
	{
		Idle,
		Turn,
		Walk,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		JumpTest,
		SpawnBegin,
		SpawnCycle,
		SpawnEnd,
		Die,
		Intro,
		Corpse
	}
}
namespace Paris.AnimationData
{
	public enum MegamandrakePaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Locked is 0, so a zero-initialised value of this type reads as Locked. Talk is the last
	/// member at 6.
	/// </summary>
	public enum MenuitemiconAnimList
	{
		Locked,
		New,
		Done,
		Primary,
		Star,
		Keymissions,
		Talk
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// LaserProjectileAppear, LaserProjectile and LaserProjectileDisappear sit together at 4, 5 and
	/// 6. The puppy entries are split: ProjectilePuppyA and ProjectilePuppyB are 2 and 3, while
	/// ProjectilePuppyDisappear and ProjectilePuppyExplode come later at 7 and 8.
	/// </summary>
	public enum MetalwolfbulletAnimList
	{
		ProjectileBone,
		ProjectileMissile,
		ProjectilePuppyA,
		ProjectilePuppyB,
		LaserProjectileAppear,
		LaserProjectile,
		LaserProjectileDisappear,
		ProjectilePuppyDisappear,
		ProjectilePuppyExplode
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// SummonBegin, SummonCycle and SummonEnd are 10 to 12. Their Clone counterparts are not next
	/// to them: they follow Die (16) at 17, 18 and 19. RunClone is 6, right after Run (5).
	/// </summary>
	public enum MetalwoofAnimList
	{
		Idle,
		Intro,
		PuppyBlastBegin,
		PuppyBlastCycle,
		PuppyBlastEnd,
		Run,
		RunClone,
		Turn,
		LaserShoot,
		RunEnergyfield,
		SummonBegin,
		SummonCycle,
		SummonEnd,
		SummonTest,
		TeleportIn,
		TeleportOut,
		Die,
		SummonBeginClone,
		SummonCycleClone,
		SummonEndClone
	}
}
namespace Paris.AnimationData
{
	public enum MetalwoofPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Emerge is first at 0, so an unset value of this type reads as Emerge rather than a movement
	/// entry. Taunt is last at 5.
	/// </summary>
	public enum MinerAnimList
	{
		Emerge,
		Move,
		Stab,
		Turn,
		Die,
		Taunt
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// JumpshootA to JumpshootE occupy 8 to 12, and LaserBegin, LaserCycle and LaserEnd occupy 13
	/// to 15. The UpwardAttack members carry a letter followed by a word, from UpwardAttackAStop
	/// (19) to UpwardAttackETurn (23), the last member.
	/// </summary>
	public enum MunsterlanderbodyAnimList
	{
		Idle,
		Enter,
		Exit,
		Walk,
		Turn,
		Spin,
		Run,
		Die,
		JumpshootA,
		JumpshootB,
		JumpshootC,
		JumpshootD,
		JumpshootE,
		LaserBegin,
		LaserCycle,
		LaserEnd,
		Unactivated,
		StartupRight,
		StartupLeft,
		UpwardAttackAStop,
		UpwardAttackBLaunch,
		UpwardAttackCWait,
		UpwardAttackDLand,
		UpwardAttackETurn
	}
}
namespace Paris.AnimationData
{
	public enum MunsterlanderbodyPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Only two members: DogIdle is 0 and DogRun is 1.
	/// </summary>
	public enum MunsterlanderdogAnimList
	{
		DogIdle,
		DogRun
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// The four Poopbomb members sit together at 2 to 5. UpwardAttackProjectileA to C close the
	/// list at 6, 7 and 8.
	/// </summary>
	public enum MunsterlanderprojectilesAnimList
	{
		JumpshootProjectile,
		JumpshootProjectileExplode,
		PoopbombDrop,
		PoopbombIdle,
		PoopbombFlash,
		PoopbombExplode,
		UpwardAttackProjectileA,
		UpwardAttackProjectileB,
		UpwardAttackProjectileC
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// TransformA (3) and Transform (20) are distinct members with different values. The
	/// FlashGroundPound, BurningKnuckle and MeteoriteShoot groups each end in a Test member, at 8,
	/// 12 and 18.
	/// </summary>
	public enum Neil1stformAnimList
	{
		IdleA,
		Talk,
		IdleB,
		TransformA,
		FlashGroundPoundFall,
		FlashGroundPoundLand,
		FlashGroundPoundTeleportIn,
		FlashGroundPoundTeleportOut,
		FlashGroundPoundTest,
		BurningKnuckleBegin,
		BurningKnuckleCycle,
		BurningKnuckleEnd,
		BurningKnuckleTest,
		MeteoriteShootA,
		MeteoriteShootB,
		MeteoriteShootC,
		MeteoriteShootD,
		MeteoriteShootE,
		MeteoriteShootTest,
		BoulderSmash,
		Transform
	}
}
namespace Paris.AnimationData
{
	public enum Neil1stformPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// BleedingHeart is 0, so an unset value of this type reads as BleedingHeart. Die is 7 and Turn
	/// is last at 8.
	/// </summary>
	public enum Neil2ndformAnimList
	{
		BleedingHeart,
		CloseArms,
		IdleHeartCovered,
		IdleHeartExposed,
		OpenArms,
		HomingGas,
		SeedThrow,
		Die,
		Turn
	}
}
namespace Paris.AnimationData
{
	public enum Neil2ndformPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Unlike most lists here, Die is first at 0, so default(Neil_cloneAnimList) is Die and not
	/// Idle, which is 1.
	/// </summary>
	public enum Neil_cloneAnimList
	{
		Die,
		Idle,
		Hop,
		Turn,
		Talk
	}
}
namespace Paris.AnimationData
{
	public enum Neil_clonePaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Boulder entries take 0 to 2, BloodDrop, BloodExplosion and BloodSplat 3 to 5, GasBall
	/// entries 6 to 8, SeedFly and SeedPlant 9 and 10, and VineGrow, VineIdle and VineDie 11 to 13.
	/// </summary>
	public enum NeilprojectilesAnimList
	{
		Boulder,
		BoulderDisapear,
		BoulderExplode,
		BloodDrop,
		BloodExplosion,
		BloodSplat,
		GasBall,
		GasBallDisapear,
		GasBallDeath,
		SeedFly,
		SeedPlant,
		VineGrow,
		VineIdle,
		VineDie
	}
}
namespace Paris.AnimationData
{
	public enum NeilprojectilesPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// DieA is 0, so an unset value reads as DieA. JumpA to JumpE are 7 to 11, CoverA to CoverC 12
	/// to 14, and CrouchDownA to CrouchDownC 15 to 17. PatralDieAir is last at 18.
	/// </summary>
	public enum PatrolAnimList
	{
		DieA,
		DieB,
		FireCrouching,
		FireStanding,
		Idle,
		Reload,
		Walk,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		CoverA,
		CoverB,
		CoverC,
		CrouchDownA,
		CrouchDownB,
		CrouchDownC,
		PatralDieAir
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Default and WhiteFlash take 0 and 1, the same values Default and Flash take in the
	/// two-member palette lists. ElectricVariant is 2 and IncendiaryVariant is 3.
	/// </summary>
	public enum PatrolPaletteList
	{
		Default,
		WhiteFlash,
		ElectricVariant,
		IncendiaryVariant
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Members are alphabetical from Acidtank (0) through Wood (120). Inserting a name in
	/// alphabetical position shifts every later pickup by one.
	/// </summary>
	public enum PickupsAnimList
	{
		Acidtank,
		Afterburner,
		Aluminum,
		Amber,
		Aramid,
		Bigmeat,
		Bladecapacitor,
		Bladecatalyst,
		Bladecryocooler,
		Bladeignitor,
		Bladeshard,
		Bladetooth,
		Blitzhoundfang,
		Blitzhoundpaw,
		Blueprint,
		Bone,
		Brass,
		Bronzecoin,
		Bulwarkskin,
		Burningblood,
		Ceramic,
		Chromium,
		Copper,
		Cpucooler,
		Depleteduranium,
		Diamond,
		Doomsdayplate,
		Doomsdaypod,
		Dragonfruit,
		Electrontank,
		Fabric,
		Feather,
		Fetidpulp,
		Fiberglass,
		Fuelcell,
		Fusioncore,
		Galena,
		Glass,
		Goldcoin,
		Goldcup,
		Guano,
		Guncapacitor,
		Guncatalyst,
		Guncryocooler,
		Gunignitor,
		Imperialalloy,
		Incisorthorn,
		Ineffableorgan,
		Ironmuzzle,
		Jewelcrown,
		Kinglystone,
		Lead,
		Leafspring,
		Leather,
		Lithium,
		Mediummeat,
		Megarotor,
		Moleculephaser,
		Napalmtank,
		Nitrogen,
		Papaya,
		Pelt,
		Phosphorus,
		Platinumcoin,
		Polymer,
		Powersupply,
		Qualityaluminum,
		Qualityaramid,
		Qualitybolt,
		Qualitybrass,
		Qualityceramic,
		Qualitycopper,
		Qualityfabric,
		Qualityglass,
		Qualitylead,
		Qualityleather,
		Qualitypin,
		Qualitypolymer,
		Qualitysilicon,
		Qualityspring,
		Qualitysteel,
		Qualitytitanium,
		Qualitywood,
		Quantumchip,
		Regularbolt,
		Regularpin,
		Regularspring,
		Researchreport,
		Riflecatalyst,
		Riflecryocooler,
		Robotclaw,
		Rubber,
		Rubyeye,
		Rubyrod,
		Rustybolt,
		Rustypin,
		Rustyspring,
		Sapphirecore,
		Scarletpelt,
		Silicon,
		Silverbracelet,
		Silvercoin,
		Smallmeat,
		Stainlesssteel,
		Steel,
		Stonetablet,
		Suitcase,
		Sulfuricacid,
		Supplies,
		Taintedblood,
		Titancrankshaft,
		Titanium,
		Titaniumbone,
		Titanplate,
		Trackplate,
		Tungsten,
		Turtleshell,
		Tusk,
		Voltaicneuron,
		Wickedidol,
		Wood,
		/// <summary>
		/// The alphabetical run ends at Wood. Dirtcube is 121 and the members through Adamantite
		/// (132) are in appended order, so new pickups go after Adamantite to keep existing values.
		/// </summary>
		Dirtcube,
		Adrenaline,
		Firstaid,
		Grenade,
		Material,
		Ration,
		Riotshield,
		Shockgrenade,
		C4,
		Claymore,
		Rocketlauncher,
		Adamantite
	}
}
namespace Paris.AnimationData
{
	public enum PickupsPaletteList
	{
		Default,
		Flash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// DownwardThrust is first at 0, so an unset value reads as DownwardThrust. ForwardThrust is
	/// last at 4.
	/// </summary>
	public enum PikemanAnimList
	{
		DownwardThrust,
		Idle,
		Walk,
		Die,
		ForwardThrust
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// CutterDownIdle is 0, followed by CutterUp (1), CutterUpIdle (2) and CutterDown (3).
	/// </summary>
	public enum PistonAnimList
	{
		CutterDownIdle,
		CutterUp,
		CutterUpIdle,
		CutterDown
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Each member ending in Arm comes directly after the member of the same name without that
	/// suffix, so its value is that member's plus one. For example, CrouchDownGun is 3 and
	/// CrouchDownGunArm is 4, and JumpGunAimupE is 45 and JumpGunAimupEArm is 46. There are 89
	/// members, from Crouched (0) to RiotShieldBreak (88), and Death is 58.
	/// </summary>
	public enum PlayerAnimList
	{
		Crouched,
		CrouchedArm,
		CrouchDownBarehanded,
		CrouchDownGun,
		CrouchDownGunArm,
		CrouchUpBarehanded,
		CrouchUpGun,
		CrouchUpGunArm,
		Hurt,
		HurtGun,
		HurtGunArm,
		IdleAimstraight,
		IdleAimstraightArm,
		IdleAimup,
		IdleAimupArm,
		IdleBarehanded,
		JumpBarehandA,
		JumpBarehandB,
		JumpBarehandC,
		JumpBarehandD,
		JumpBarehandE,
		JumpGunA,
		JumpGunAArm,
		JumpGunB,
		JumpGunBArm,
		JumpGunC,
		JumpGunCArm,
		JumpGunD,
		JumpGunDArm,
		JumpGunE,
		JumpGunEArm,
		JumpGunAimdownB,
		JumpGunAimdownBArm,
		JumpGunAimdownC,
		JumpGunAimdownCArm,
		JumpGunAimdownD,
		JumpGunAimdownDArm,
		JumpGunAimupA,
		JumpGunAimupAArm,
		JumpGunAimupB,
		JumpGunAimupBArm,
		JumpGunAimupC,
		JumpGunAimupCArm,
		JumpGunAimupD,
		JumpGunAimupDArm,
		JumpGunAimupE,
		JumpGunAimupEArm,
		Roll,
		RollEnd,
		Run,
		RunGun,
		RunGunArm,
		ClimbLadder,
		LadderDraw,
		LadderGunIdle,
		LadderGunIdleArm,
		ClimbLadderBegin,
		ClimbLadderEnd,
		Death,
		Pickup,
		Melee,
		MeleeAir,
		MeleeCrouch,
		MeleeLadder,
		DoorB,
		GrenadeThrowAir,
		IdleZiplineAimdown,
		IdleZiplineAimdownArm,
		IdleZiplineAimstraight,
		IdleZiplineAimstraightArm,
		IdleZiplineAimup,
		IdleZiplineAimupArm,
		IdleZiplineBarehanded,
		PlaceC4,
		ZiplineMelee,
		Teleport,
		Grenadethrow,
		AdrenadlineSyringe,
		Revive,
		DieInAirBegin,
		DieInAirFall,
		DieInAirLand,
		Intro,
		Victory,
		MissionFailed,
		RiotShieldAppear,
		RiotShieldHold,
		RiotShieldPutaway,
		RiotShieldBreak
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Default is 0 and Flash is 1. The fifteen base King colours run from KingBlack (2) to
	/// KingYellow (16), and the sixteen Flash members run from KingBlackFlash (17) to
	/// KingYellowFlash (32). The two blocks differ in length and order, so KingBlack to
	/// KingBlackFlash is plus 15 but KingMagenta (9) to KingMagentaFlash (25) is plus 16. A flash
	/// value can't be derived by a fixed offset.
	/// </summary>
	public enum PlayerPaletteList
	{
		Default,
		Flash,
		KingBlack,
		KingBlue,
		KingBronze,
		KingBrown,
		KingGold,
		KingGray,
		KingGreen,
		KingMagenta,
		KingPink,
		KingRed,
		KingRedBlue,
		KingSilver,
		KingViolet,
		KingWhite,
		KingYellow,
		KingBlackFlash,
		KingBlueFlash,
		KingBronzeFlash,
		KingBrownFlash,
		KingGoldFlash,
		KingGrayFlash,
		KingGreenFlash,
		KingKhakiFlash,
		KingMagentaFlash,
		KingPinkFlash,
		KingRedBlueFlash,
		KingRedFlash,
		KingSilverFlash,
		KingVioletFlash,
		KingWhiteFlash,
		KingYellowFlash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Same length and order as PlayerAnimList, 89 members from Crouched (0) to RiotShieldBreak
	/// (88). A member at a given position here therefore has the same value as its counterpart in
	/// the player list, and the Arm rule holds the same way.
	/// </summary>
	public enum PlayerbotAnimList
	{
		Crouched,
		CrouchedArm,
		CrouchDownBarehanded,
		CrouchDownGun,
		CrouchDownGunArm,
		CrouchUpBarehanded,
		CrouchUpGun,
		CrouchUpGunArm,
		Hurt,
		HurtGun,
		HurtGunArm,
		IdleAimstraight,
		IdleAimstraightArm,
		IdleAimup,
		IdleAimupArm,
		IdleBarehanded,
		JumpBarehandA,
		JumpBarehandB,
		JumpBarehandC,
		JumpBarehandD,
		JumpBarehandE,
		JumpGunA,
		JumpGunAArm,
		JumpGunB,
		JumpGunBArm,
		JumpGunC,
		JumpGunCArm,
		JumpGunD,
		JumpGunDArm,
		JumpGunE,
		JumpGunEArm,
		JumpGunAimdownB,
		JumpGunAimdownBArm,
		JumpGunAimdownC,
		JumpGunAimdownCArm,
		JumpGunAimdownD,
		JumpGunAimdownDArm,
		JumpGunAimupA,
		JumpGunAimupAArm,
		JumpGunAimupB,
		JumpGunAimupBArm,
		JumpGunAimupC,
		JumpGunAimupCArm,
		JumpGunAimupD,
		JumpGunAimupDArm,
		JumpGunAimupE,
		JumpGunAimupEArm,
		Roll,
		RollEnd,
		Run,
		RunGun,
		RunGunArm,
		ClimbLadder,
		LadderDraw,
		LadderGunIdle,
		LadderGunIdleArm,
		ClimbLadderBegin,
		ClimbLadderEnd,
		Death,
		Pickup,
		Melee,
		MeleeAir,
		MeleeCrouch,
		MeleeLadder,
		DoorB,
		GrenadeThrowAir,
		IdleZiplineAimdown,
		IdleZiplineAimdownArm,
		IdleZiplineAimstraight,
		IdleZiplineAimstraightArm,
		IdleZiplineAimup,
		IdleZiplineAimupArm,
		IdleZiplineBarehanded,
		PlaceC4,
		ZiplineMelee,
		Teleport,
		Grenadethrow,
		AdrenalineSyringe,
		Revive,
		DieInAirBegin,
		DieInAirFall,
		DieInAirLand,
		Intro,
		Victory,
		MissionFailed,
		RiotShieldAppear,
		RiotShieldHold,
		RiotShieldPutaway,
		RiotShieldBreak
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Each Czar colour is directly followed by its Flash member, so a colour sits at an even value
	/// and its flash at the next odd one. For example, CzarBlack is 2 and CzarBlackFlash is 3, and
	/// CzarInverted is 30 and CzarInvertedFlash is 31. CzarDefaultFlash has no base partner and
	/// ends the list at 32.
	/// </summary>
	public enum PlayerbotPaletteList
	{
		Default,
		Flash,
		CzarBlack,
		CzarBlackFlash,
		CzarViolet,
		CzarVioletFlash,
		CzarIronlad,
		CzarIronladFlash,
		CzarBlue,
		CzarBlueFlash,
		CzarBronze,
		CzarBronzeFlash,
		CzarGold,
		CzarGoldFlash,
		CzarRusty,
		CzarRustyFlash,
		CzarOrange,
		CzarOrangeFlash,
		CzarNature,
		CzarNatureFlash,
		CzarEvangello,
		CzarEvangelloFlash,
		CzarBlood,
		CzarBloodFlash,
		CzarRedblue,
		CzarRedblueFlash,
		CzarMark1,
		CzarMark1Flash,
		CzarSilver,
		CzarSilverFlash,
		CzarInverted,
		CzarInvertedFlash,
		CzarDefaultFlash
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Members come in triples of idle, death and disappear, in that order. A kind's idle entry is
	/// therefore a multiple of three, with death one above and disappear two above:
	/// Bouncebulletidle is 3, Bouncebulletdeath 4, and Laseridle 63, Laserdisappear 65. Adding a
	/// kind anywhere but the end shifts every later triple by three.
	/// </summary>
	public enum PlayerbulletAnimList
	{
		Basebulletidle,
		Basebulletdeath,
		Basebulletdisappear,
		Bouncebulletidle,
		Bouncebulletdeath,
		Bouncebulletdisappear,
		Fragmentbulletidle,
		Fragmentbulletdeath,
		Fragmentbulletdisappear,
		Largebulletidle,
		Largebulletdeath,
		Largebulletdisappear,
		Leadshotbulletidle,
		Leadshotbulletdeath,
		Leadshotbulletdisappear,
		Piercebulletidle,
		Piercebulletdeath,
		Piercebulletdisappear,
		Homingbulletidle,
		Homingbulletdeath,
		Homingbulletdisappear,
		Hotheartidle,
		Hotheartdeath,
		Hotheartdisappear,
		Bouncefragmentidle,
		Bouncefragmentdeath,
		Bouncefragmentdisappear,
		Bounceleadshotidle,
		Bounceleadshotdeath,
		Bounceleadshotdisappear,
		Fragmenthomingidle,
		Fragmenthomingdeath,
		Fragmenthomingdisappear,
		Fragmentleadshotidle,
		Fragmentleadshotdeath,
		Fragmentleadshotdisappear,
		Homingleadshotidle,
		Homingleadshotdeath,
		Homingleadshotdisappear,
		Homingpierceidle,
		Homingpiercedeath,
		Homingpiercedisappear,
		Largebounceidle,
		Largebouncedeath,
		Largebouncedisappear,
		Largefragmentidle,
		Largefragmentdeath,
		Largefragmentdisappear,
		Largehomingidle,
		Largehomingdeath,
		Largehomingdisappear,
		Largeleadshotidle,
		Largeleadshotdeath,
		Largeleadshotdisappear,
		Largepierceidle,
		Largepiercedeath,
		Largepiercedisappear,
		Piercefragmentidle,
		Piercefragmentdeath,
		Piercefragmentdisappear,
		Pierceleadshotidle,
		Pierceleadshotdeath,
		Pierceleadshotdisappear,
		Laseridle,
		Laserdeath,
		Laserdisappear
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Default is 0. The four element palettes follow at 1 (Incendiary), 2 (Cryogenic), 3 (Caustic)
	/// and 4 (Electric).
	/// </summary>
	public enum PlayerbulletPaletteList
	{
		Default,
		PlayerBulletIncendiary,
		PlayerBulletCryogenic,
		PlayerBulletCaustic,
		PlayerBulletElectric
	}
}
namespace Paris.AnimationData
{
	/// <summary>
	/// Same 89 members in the same order as PlayerbotAnimList, so values match by position across
	/// all three player lists. For example, Death is 58 and RiotShieldBreak is 88 in each.
	/// </summary>
	public enum PlayertwoAnimList
	{
		Crouched,
		CrouchedArm,
		CrouchDownBarehanded,
		CrouchDownGun,
		CrouchDownGunArm,
		CrouchUpBarehanded,
		CrouchUpGun,
		CrouchUpGunArm,
		Hurt,
		HurtGun,
		HurtGunArm,
		IdleAimstraight,
		IdleAimstraightArm,
		IdleAimup,
		IdleAimupArm,
		IdleBarehanded,
		JumpBarehandA,
		JumpBarehandB,
		JumpBarehandC,
		JumpBarehandD,
		JumpBarehandE,
		JumpGunA,
		JumpGunAArm,
		JumpGunB,
		JumpGunBArm,
		JumpGunC,
		JumpGunCArm,
		JumpGunD,
		JumpGunDArm,
		JumpGunE,
		JumpGunEArm,
		JumpGunAimdownB,
		JumpGunAimdownBArm,
		JumpGunAimdownC,
		JumpGunAimdownCArm,
		JumpGunAimdownD,
		JumpGunAimdownDArm,
		JumpGunAimupA,
		JumpGunAimupAArm,
		JumpGunAimupB,
		JumpGunAimupBArm,
		JumpGunAimupC,
		JumpGunAimupCArm,
		JumpGunAimupD,
		JumpGunAimupDArm,
		JumpGunAimupE,
		JumpGunAimupEArm,
		Roll,
		RollEnd,
		Run,
		RunGun,
		RunGunArm,
		ClimbLadder,
		LadderDraw,
		LadderGunIdle,
		LadderGunIdleArm,
		ClimbLadderBegin,
		ClimbLadderEnd,
		Death,
		Pickup,
		Melee,
		MeleeAir,
		MeleeCrouch,
		MeleeLadder,
		DoorB,
		GrenadeThrowAir,
		IdleZiplineAimdown,
		IdleZiplineAimdownArm,
		IdleZiplineAimstraight,
		IdleZiplineAimstraightArm,
		IdleZiplineAimup,
		IdleZiplineAimupArm,
		IdleZiplineBarehanded,
		PlaceC4,
		ZiplineMelee,
		Teleport,
		Grenadethrow,
		AdrenalineSyringe,
		Revive,
		DieInAirBegin,
		DieInAirFall,
		DieInAirLand,
		Intro,
		Victory,
		MissionFailed,
		RiotShieldAppear,
		RiotShieldHold,
		RiotShieldPutaway,
		RiotShieldBreak
	}
}
