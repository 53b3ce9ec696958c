namespace Paris.Game.Data
{
    using Paris;

    /// <summary>
    /// A game class that maintains a static list of structs that store
    /// information about every Enemy in the game.
    /// </summary>
    public static class CompendiumData
    {
        //--------------------------------------------------------------------------
        //                                STATIC FIELDS
        //--------------------------------------------------------------------------

        #region PUBLIC STATIC FIELDS

        /// <summary>
        /// Array of structs that store information about every Enemy in the game.
        /// Each item includes the localization string ID of the item's name,
        /// the localization ID of the item's description, the item's point
        /// value, the elemental type the item is weak against, the elemental
        /// type the item is resistant against, the items drops, the game stat
        /// ID linked to the enemy's kill count, and their stamp position.
        /// </summary>
        public static readonly CompendiumInfo[] COMPENDIUM_INFO = new CompendiumInfo[] {
		

            #region ABDUCTOR

            new CompendiumInfo(
                LocID.enemyNameAbductor,
                LocID.enemyDescAbductor,
                1500,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.Rubber,
                    ItemType.StainlessSteel
                },
                GameStatsID.AbductorKills,
                0),

            #endregion


            #region AUTO CARRIER

            new CompendiumInfo(
                LocID.enemyNameAutoCarrier,
                LocID.enemyDescAutoCarrier,
                6000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
					ItemType.BladeShard,
					ItemType.LeafSpring,
					ItemType.Polymer,
					ItemType.Copper
                },
                GameStatsID.AutoCarrierKills,
                1),

            #endregion


            #region AUTO CARRIER CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameAutoCarrierCaustic,
                LocID.enemyDescAutoCarrierCaustic,
                20000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.BladeCatalyst,
                    ItemType.GunCatalyst,
                    ItemType.DoomsdayPlate,
                    ItemType.SulfuricAcid
                },
                GameStatsID.AutoCarrierCausticKills,
                2),

            #endregion


            #region AUTO CARRIER CRYO

            new CompendiumInfo(
                LocID.enemyNameAutoCarrierCryo,
                LocID.enemyDescAutoCarrierCryo,
                28000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.BladeCryocooler,
                    ItemType.GunCryocooler,
                    ItemType.QualityPolymer,
                    ItemType.Nitrogen
                },
                GameStatsID.AutoCarrierCryoKills,
                3),

            #endregion


            #region AUTO CARRIER ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameAutoCarrierElectric,
                LocID.enemyDescAutoCarrierElectric,
                16000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.BladeCapacitor,
                    ItemType.BlitzhoundFang,
                    ItemType.TitanCrankshaft,
                    ItemType.Lithium
                },
                GameStatsID.AutoCarrierElectricKills,
                4),

            #endregion


            #region AUTO CARRIER INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameAutoCarrierIncendiary,
                LocID.enemyDescAutoCarrierIncendiary,
                10000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.TitanPlate,
                    ItemType.BladeIgniter,
                    ItemType.Phosphorus,
                    ItemType.Galena
                },
                GameStatsID.AutoCarrierIncendiaryKills,
                5),

            #endregion


            #region BABY BOAR

            new CompendiumInfo(
                LocID.enemyNameBabyBoar,
                LocID.enemyDescBabyBoar,
                200,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.SmallMeat,
                    ItemType.Bone,
                    ItemType.Papaya
                },
                GameStatsID.BabyBoarKills,
                6),

            #endregion


            #region BAT

            new CompendiumInfo(
                LocID.enemyNameBat,
                LocID.enemyDescBat,
                675,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.Guano,
                    ItemType.Bone
                },
                GameStatsID.BatKills,
                7),

            #endregion


            #region BIGTANK

            new CompendiumInfo(
                LocID.enemyNameBigtank,
                LocID.enemyDescBigtank,
                20000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
					ItemType.TrackPlate,
                    ItemType.LeafSpring

                },
                GameStatsID.BigtankKills,
                8),

            #endregion


            #region BIGTANK CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameBigtankCaustic,
                LocID.enemyDescBigtankCaustic,
                40000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TrackPlate,
                    ItemType.LeafSpring,
                    ItemType.GunCatalyst
                },
                GameStatsID.BigtankCausticKills,
                9),

            #endregion


            #region BIGTANK CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameBigtankCryo,
                LocID.enemyDescBigtankCryo,
                60000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TrackPlate,
                    ItemType.LeafSpring,
                    ItemType.GunCryocooler
                },
                GameStatsID.BigtankCryoKills,
                10),

            #endregion


            #region BIGTANK ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameBigtankElectric,
                LocID.enemyDescBigtankElectric,
                54000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TrackPlate,
                    ItemType.LeafSpring,
                    ItemType.GunCapacitor
                },
                GameStatsID.BigtankElectricKills,
                11),

            #endregion


            #region BIGTANK INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameBigtankIncendiary,
                LocID.enemyDescBigtankIncendiary,
                38000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TrackPlate,
                    ItemType.LeafSpring,
                    ItemType.GunIgniter
                },
                GameStatsID.BigtankIncendiaryKills,
                12),

            #endregion


            #region BOAR

            new CompendiumInfo(
                LocID.enemyNameBoar,
                LocID.enemyDescBoar,
                750,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.MediumMeat,
                    ItemType.Tusk,
                    ItemType.DragonFruit
                },
                GameStatsID.BoarKills,
                13),

            #endregion


            #region CAPY GHOST

            new CompendiumInfo(
                LocID.enemyNameCapyGhost,
                LocID.enemyDescCapyGhost,
                1750,
                ElementalType.Cryogenic,
                ElementalType.Count,
                new ItemType[]
                {
                    ItemType.Phosphorus,
                    ItemType.DepletedUranium,
                    ItemType.QualityFabric
                },
                GameStatsID.CapyGhostKills,
                14),

            #endregion


            #region BOMB DISPENSER

            new CompendiumInfo(
                LocID.enemyNameBombDispenser,
                LocID.enemyDescBombDispenser,
                11900,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.QualitySilicon
                },
                GameStatsID.BombDispenserKills,
                15),

            #endregion


            #region BOMBER

            new CompendiumInfo(
                LocID.enemyNameBomber,
                LocID.enemyDescBomber,
                480,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Galena,
                    ItemType.StainlessSteel
                },
                GameStatsID.BomberKills,
                16),

            #endregion


            #region BOOMERANG BILLY

            new CompendiumInfo(
                LocID.enemyNameBoomerangBilly,
                LocID.enemyDescBoomerangBilly,
                1500,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Steel,
                    ItemType.Aluminum,
                    ItemType.Tungsten
                },
                GameStatsID.BoomerangBillyKills,
                17),

            #endregion


            #region CAPYBARA

            new CompendiumInfo(
                LocID.enemyNameCapybara,
                LocID.enemyDescCapybara,
                350,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.SmallMeat,
                    ItemType.Pelt,
                    ItemType.Bone
                },
                GameStatsID.CapybaraKills,
                18),

            #endregion


            #region CAPYGIRL ELITE PIKEMAN

            new CompendiumInfo(
                LocID.enemyNameCapyGirlElitePikeman,
                LocID.enemyDescCapyGirlElitePikeman,
                4900,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.QualityCopper,
                    ItemType.QualityWood,
                    ItemType.QualityFabric
                },
                GameStatsID.CapyGirlElitePikemanKills,
                19),

            #endregion


            #region CAPYGIRL RUNNER

            new CompendiumInfo(
                LocID.enemyNameCapyGirlRunner,
                LocID.enemyDescCapyGirlRunner,
                675,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityFabric,
                    ItemType.Titanium,
                    ItemType.GoldCoin
                },
                GameStatsID.CapyGirlRunnerKills,
                20),

            #endregion


            #region CAPYGIRL RIDER

            new CompendiumInfo(
                LocID.enemyNameCapyGirlRider,
                LocID.enemyDescCapyGirlRider,
                2600,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Pelt,
                    ItemType.Titanium,
                    ItemType.QualityWood
                },
                GameStatsID.CapyGirlRiderKills,
                21),

            #endregion


            #region CHARGER

            new CompendiumInfo(
                LocID.enemyNameCharger,
                LocID.enemyDescCharger,
                1850,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Fiberglass,
                    ItemType.Aramid,
                    ItemType.Polymer
                },
                GameStatsID.ChargerKills,
                22),

            #endregion


            #region DEER

            new CompendiumInfo(
                LocID.enemyNameDeer,
                LocID.enemyDescDeer,
                500,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.LargeMeat,
                    ItemType.Bone,
                    ItemType.Papaya
                },
                GameStatsID.DeerKills,
                23),

            #endregion


            #region DOG TANK

            new CompendiumInfo(
                LocID.enemyNameDogTank,
                LocID.enemyDescDogTank,
                36000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
					ItemType.BlitzhoundFang,
					ItemType.BlitzhoundPaw,
                    ItemType.IronMuzzle
                },
                GameStatsID.DogTankKills,
                24),

            #endregion


            #region DR NEIL

            new CompendiumInfo(
                LocID.enemyNameDrNeil,
                LocID.enemyDescDrNeil,
                68000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.VoltaicNeuron,
                    ItemType.IneffableOrgan,
                    ItemType.TaintedBlood
                },
                GameStatsID.DrNeilKills,
                25),

            #endregion


            #region DR NEIL CLONE

            new CompendiumInfo(
                LocID.enemyNameDrNeilClone,
                LocID.enemyDescDrNeilClone,
                72,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityFabric,
                    ItemType.QualityGlass,
                    ItemType.FetidPulp
                },
                GameStatsID.DrNeilCloneKills,
                26),

            #endregion


            #region ELECTROCUTIONEER

            new CompendiumInfo(
                LocID.enemyNameElectrocutioneer,
                LocID.enemyDescElectrocutioneer,
                5500,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityBrass,
                    ItemType.Lithium,
                    ItemType.Fiberglass
                },
                GameStatsID.ElectrocutioneerKills,
                27),

            #endregion


            #region EMPRESS CLONE

            new CompendiumInfo(
                LocID.enemyNameEmpressClone,
                LocID.enemyDescEmpressClone,
                750,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityLeather,
                    ItemType.QualitySteel,
                    ItemType.QualityAramid
                },
                GameStatsID.EmpressCloneKills,
                28),

            #endregion


            #region EXOSUIT

            new CompendiumInfo(
                LocID.enemyNameExosuit,
                LocID.enemyDescExosuit,
                12000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
					ItemType.BladeShard,
					ItemType.RoboticClaw
                },
                GameStatsID.ExosuitKills,
                29),

            #endregion


            #region EXOSUIT CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameExosuitCaustic,
                LocID.enemyDescExosuitCaustic,
                48000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.BladeShard,
                    ItemType.RoboticClaw,
                    ItemType.BladeCatalyst
                },
                GameStatsID.ExosuitCausticKills,
                30),

            #endregion


            #region EXOSUIT CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameExosuitCryo,
                LocID.enemyDescExosuitCryo,
                80000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.BladeShard,
                    ItemType.RoboticClaw,
                    ItemType.BladeCryocooler
                },
                GameStatsID.ExosuitCryoKills,
                31),

            #endregion


            #region EXOSUIT ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameExosuitElectric,
                LocID.enemyDescExosuitElectric,
                24000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.BladeShard,
                    ItemType.RoboticClaw,
                    ItemType.BladeCapacitor
                },
                GameStatsID.ExosuitElectricKills,
                32),

            #endregion


            #region EXOSUIT INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameExosuitFire,
                LocID.enemyDescExosuitFire,
                22000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.BladeShard,
					ItemType.RoboticClaw,
					ItemType.BladeIgniter
                },
                GameStatsID.ExosuitFireKills,
                33),

            #endregion


            #region EXTERMINATOR

            new CompendiumInfo(
                LocID.enemyNameExterminator,
                LocID.enemyDescExterminator,
                10000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Titanium,
                    ItemType.Adamantite,
                    ItemType.QualitySilicon
                },
                GameStatsID.ExterminatorKills,
                34),

            #endregion


            #region FAT BIRD

            new CompendiumInfo(
                LocID.enemyNameFatBird,
                LocID.enemyDescFatBird,
                350,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.SmallMeat,
                    ItemType.Feather,
                    ItemType.Bone
                },
                GameStatsID.FatBirdKills,
                35),

            #endregion


            #region FATSO

            new CompendiumInfo(
                LocID.enemyNameFatso,
                LocID.enemyDescFatso,
                2050,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.Ceramic,
                    ItemType.QualityFabric,
                    ItemType.Aramid
                },
                GameStatsID.FatsoKills,
                36),

            #endregion


            #region FATSO CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameFatsoCryogenic,
                LocID.enemyDescFatsoCryogenic,
                4500,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.QualityLeather,
                    ItemType.QualityAramid,
                    ItemType.QualityCeramic
                },
                GameStatsID.FatsoCryogenicKills,
                37),

            #endregion


            #region FLYER

            new CompendiumInfo(
                LocID.enemyNameFlyer,
                LocID.enemyDescFlyer,
                72,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Silicon,
                    ItemType.Lithium
                },
                GameStatsID.FlyerKills,
                38),

            #endregion


            #region FLYER INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameFlyerIncendiary,
                LocID.enemyDescFlyerIncendiary,
                725,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityTitanium,
                    ItemType.QualitySilicon,
                    ItemType.Phosphorus
                },
                GameStatsID.FlyerIncendiaryKills,
                39),

            #endregion


            #region FOX

            new CompendiumInfo(
                LocID.enemyNameFox,
                LocID.enemyDescFox,
                350,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Pelt,
                    ItemType.SmallMeat,
                    ItemType.ScarletPelt
                },
                GameStatsID.FoxKills,
                40),

            #endregion


            #region GHOST

            new CompendiumInfo(
                LocID.enemyNameGhost,
                LocID.enemyDescGhost,
                350,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Silicon,
                    ItemType.Nitrogen
                },
                GameStatsID.GhostKills,
                41),

            #endregion


            #region GHOST CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameGhostCryogenic,
                LocID.enemyDescGhostCryogenic,
                2600,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.Nitrogen,
                    ItemType.QualitySilicon
                },
                GameStatsID.GhostCryogenicKills,
                42),

            #endregion


            #region GHOST INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameGhostIncendiary,
                LocID.enemyDescGhostIncendiary,
                2000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.Phosphorus,
                    ItemType.Silicon
                },
                GameStatsID.GhostIncendiaryKills,
                43),

            #endregion


            #region GRENADIER

            new CompendiumInfo(
                LocID.enemyNameGrenadier,
                LocID.enemyDescGrenadier,
                4500,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.QualityFabric,
                    ItemType.Ceramic,
                    ItemType.Rubber
                },
                GameStatsID.GrenadierKills,
                44),

            #endregion


            #region GUARD

            new CompendiumInfo(
                LocID.enemyNameGuard,
                LocID.enemyDescGuard,
                520,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Copper,
                    ItemType.Steel,
                    ItemType.Lead
                },
                GameStatsID.GuardKills,
                45),

            #endregion


            #region GUARD INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameGuardIncendiary,
                LocID.enemyDescGuardIncendiary,
                1040,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Copper,
                    ItemType.StainlessSteel,
                    ItemType.Lead
                },
                GameStatsID.GuardIncendiaryKills,
                46),

            #endregion


            #region HARRIER

            new CompendiumInfo(
                LocID.enemyNameHarrier,
                LocID.enemyDescHarrier,
                64000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
					ItemType.DoomsdayPlate,
                    ItemType.DoomsdayPod,
                    ItemType.Afterburner
                },
                GameStatsID.HarrierKills,
                47),

            #endregion


            #region HARRIER HELLFIRE

            new CompendiumInfo(
                LocID.enemyNameHarrierHellfire,
                LocID.enemyDescHarrierHellfire,
                112000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
					ItemType.DoomsdayPlate,
                    ItemType.DoomsdayPod,
                    ItemType.Afterburner
                },
                GameStatsID.HarrierHellfireKills,
                48),

            #endregion


            #region HAZMAT SOLDIER

            new CompendiumInfo(
                LocID.enemyNameHazmatSoldier,
                LocID.enemyDescHazmatSoldier,
                1600,
                ElementalType.Cryogenic,
                ElementalType.Count,
                new ItemType[]
                {
                    ItemType.Phosphorus,
                    ItemType.Polymer
                },
                GameStatsID.HazmatSoldierKills,
                49),

            #endregion


            #region HAZMAT CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameHazmatCaustic,
                LocID.enemyDescHazmatCaustic,
                8000,
                ElementalType.Cryogenic,
                ElementalType.Count,
                new ItemType[]
                {
					ItemType.QualityPolymer,
					ItemType.QualityGlass,
					ItemType.QualityLeather
                },
                GameStatsID.HazmatCausticKills,
                50),

            #endregion


            #region HOPPER

            new CompendiumInfo(
                LocID.enemyNameHopper,
                LocID.enemyDescHopper,
                465,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.StainlessSteel,
                    ItemType.Galena
                },
                GameStatsID.HopperKills,
                51),

            #endregion


            #region HOPPER INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameHopperIncendiary,
                LocID.enemyDescHopperIncendiary,
                825,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.Titanium,
                    ItemType.Galena
                },
                GameStatsID.HopperIncendiaryKills,
                52),

            #endregion


            #region KING CLONE

            new CompendiumInfo(
                LocID.enemyNameKingClone,
                LocID.enemyDescKingClone,
                750,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityLeather,
                    ItemType.QualitySteel,
                    ItemType.QualityAramid
                },
                GameStatsID.KingCloneKills,
                53),

            #endregion


            #region LOOPER

            new CompendiumInfo(
                LocID.enemyNameLooper,
                LocID.enemyDescLooper,
                350,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Silicon,
                    ItemType.Lithium
                },
                GameStatsID.LooperKills,
                54),

            #endregion


            #region MANDRAKE

            new CompendiumInfo(
                LocID.enemyNameMandrake,
                LocID.enemyDescMandrake,
                72,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Wood,
                    ItemType.Amber
                },
                GameStatsID.MandrakeKills,
                55),

            #endregion


            #region MANDRAKE LOOPER

            new CompendiumInfo(
                LocID.enemyNameMandrakeLooper,
                LocID.enemyDescMandrakeLooper,
                1600,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityWood,
                    ItemType.DepletedUranium,
                    ItemType.Amber
                },
                GameStatsID.MandrakeLooperKills,
                56),

            #endregion


            #region MEGA LOOPER

            new CompendiumInfo(
                LocID.enemyNameMegaLooper,
                LocID.enemyDescMegaLooper,
                35000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.BladeTooth,
                    ItemType.FuelCell,
                    ItemType.MegaRotor
                },
                GameStatsID.MegaLooperKills,
                57),

            #endregion


            #region MEGA MANDRAKE

            new CompendiumInfo(
                LocID.enemyNameMegaMandrake,
                LocID.enemyDescMegaMandrake,
                72000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.BulwarkSkin,
                    ItemType.FetidPulp,
                    ItemType.IncisorThorn
                },
                GameStatsID.MegaMandrakeKills,
                58),

            #endregion


            #region METAL WOLF

            new CompendiumInfo(
                LocID.enemyNameMetalWolf,
                LocID.enemyDescMetalWolf,
                120000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TitaniumBone,
                    ItemType.FusionCore,
                    ItemType.MoleculePhaser
                },
                GameStatsID.MetalWolfKills,
                59),

            #endregion


            #region MINER

            new CompendiumInfo(
                LocID.enemyNameMiner,
                LocID.enemyDescMiner,
                1100,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.Tungsten,
                    ItemType.Glass,
                    ItemType.Diamond
                },
                GameStatsID.MinerKills,
                60),

            #endregion


            #region MINER INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameMinerIncendiary,
                LocID.enemyDescMinerIncendiary,
                4200,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.DepletedUranium,
                    ItemType.QualityAluminum,
                    ItemType.Diamond
                },
                GameStatsID.MinerIncendiaryKills,
                61),

            #endregion


            #region MUNSTER LANDER

            new CompendiumInfo(
                LocID.enemyNameMunsterLander,
                LocID.enemyDescMunsterLander,
                96000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.RubyEye,
                    ItemType.RubyRod,
                    ItemType.SapphireCore
                },
                GameStatsID.MunsterLanderKills,
                62),

            #endregion


            #region PATROL

            new CompendiumInfo(
                LocID.enemyNamePatrol,
                LocID.enemyDescPatrol,
                520,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Lead,
                    ItemType.Steel,
                    ItemType.Fabric
                },
                GameStatsID.PatrolKills,
                63),

            #endregion


            #region PATROL ELECTRIC

            new CompendiumInfo(
                LocID.enemyNamePatrolElectric,
                LocID.enemyDescPatrolElectric,
                1600,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityLead,
                    ItemType.StainlessSteel,
                    ItemType.QualityFabric
                },
                GameStatsID.PatrolElectricKills,
                64),

            #endregion


            #region PATROL INCENDIARY

            new CompendiumInfo(
                LocID.enemyNamePatrolIncendiary,
                LocID.enemyDescPatrolIncendiary,
                1040,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Lead,
                    ItemType.Steel,
                    ItemType.Phosphorus
                },
                GameStatsID.PatrolIncendiaryKills,
                65),

            #endregion


            #region PATROL TOUGH

            new CompendiumInfo(
                LocID.enemyNamePatrolTough,
                LocID.enemyDescPatrolTough,
                2450,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityLead,
                    ItemType.Titanium,
                    ItemType.QualityFabric
                },
                GameStatsID.PatrolToughKills,
                66),

            #endregion


            #region PIKEMAN

            new CompendiumInfo(
                LocID.enemyNamePikeman,
                LocID.enemyDescPikeman,
                1150,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Fabric,
                    ItemType.Wood,
                    ItemType.Leather
                },
                GameStatsID.PikemanKills,
                67),

            #endregion


            #region PRIME SOLDIER ACID

            new CompendiumInfo(
                LocID.enemyNamePrimeSoldierAcid,
                LocID.enemyDescPrimeSoldierAcid,
                48000,
                ElementalType.Caustic,
                ElementalType.Count,
                new ItemType[]
                {
                    ItemType.AcidTank,
                    ItemType.ImperialAlloy,
                    ItemType.KinglyStone
                },
                GameStatsID.PrimeSoldierAcidKills,
                68),

            #endregion


            #region PRIME SOLDIER ELECTRIC

            new CompendiumInfo(
                LocID.enemyNamePrimeSoldierElectric,
                LocID.enemyDescPrimeSoldierElectric,
                48000,
                ElementalType.Electrical,
                ElementalType.Count,
                new ItemType[]
                {
                    ItemType.ElectronTank,
                    ItemType.ImperialAlloy,
                    ItemType.KinglyStone
                },
                GameStatsID.PrimeSoldierElectricKills,
                69),

            #endregion


            #region PRIME SOLDIER FIRE

            new CompendiumInfo(
                LocID.enemyNamePrimeSoldierFire,
                LocID.enemyDescPrimeSoldierFire,
                48000,
                ElementalType.Incendiary,
                ElementalType.Count,
                new ItemType[]
                {
                    ItemType.NapalmTank,
                    ItemType.ImperialAlloy,
                    ItemType.KinglyStone
                },
                GameStatsID.PrimeSoldierFireKills,
                70),

            #endregion


            #region RABBIT A

            new CompendiumInfo(
                LocID.enemyNameRabbit_A,
                LocID.enemyDescRabbit_A,
                200,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.SmallMeat,
					ItemType.Bone,
                    ItemType.Pelt
                },
                GameStatsID.Rabbit_AKills,
                71),

            #endregion


            #region RABBIT B

            new CompendiumInfo(
                LocID.enemyNameRabbit_B,
                LocID.enemyDescRabbit_B,
                200,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.SmallMeat,
					ItemType.Bone,
                    ItemType.Pelt
                },
                GameStatsID.Rabbit_BKills,
                72),

            #endregion


            #region RABBIT C

            new CompendiumInfo(
                LocID.enemyNameRabbit_C,
                LocID.enemyDescRabbit_C,
                200,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.SmallMeat,
					ItemType.Bone,
                    ItemType.Pelt
                },
                GameStatsID.Rabbit_CKills,
                73),

            #endregion


            #region RECON SOLDIER

            new CompendiumInfo(
                LocID.enemyNameReconSoldier,
                LocID.enemyDescReconSoldier,
                1000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityCeramic,
                    ItemType.QualityTitanium,
                    ItemType.PlatinumCoin
                },
                GameStatsID.ReconSoldierKills,
                74),

            #endregion


            #region RUNNER

            new CompendiumInfo(
                LocID.enemyNameRunner,
                LocID.enemyDescRunner,
                72,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
					ItemType.Leather,
                    ItemType.Steel,
                    ItemType.BronzeCoin
                },
                GameStatsID.RunnerKills,
                75),

            #endregion


            #region RUNNER ARMORED

            new CompendiumInfo(
                LocID.enemyNameRunnerArmored,
                LocID.enemyDescRunnerArmored,
                500,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.Aramid,
                    ItemType.StainlessSteel,
                    ItemType.SilverCoin
                },
                GameStatsID.RunnerArmoredKills,
                76),

            #endregion


            #region RUNNER CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameRunnerCaustic,
                LocID.enemyDescRunnerCaustic,
                720,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityLeather,
                    ItemType.QualitySteel,
                    ItemType.GoldCoin
                },
                GameStatsID.RunnerCausticKills,
                77),

            #endregion


            #region SCANNER

            new CompendiumInfo(
                LocID.enemyNameScanner,
                LocID.enemyDescScanner,
                350,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Glass,
                    ItemType.Nitrogen
                },
                GameStatsID.ScannerKills,
                78),

            #endregion


            #region SCANNER CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameScannerCaustic,
                LocID.enemyDescScannerCaustic,
                2100,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.QualityGlass,
                    ItemType.SulfuricAcid
                },
                GameStatsID.ScannerCausticKills,
                79),

            #endregion


            #region SCANNER CRYO

            new CompendiumInfo(
                LocID.enemyNameScannerCryo,
                LocID.enemyDescScannerCryo,
                2600,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityGlass,
                    ItemType.QualityTitanium,
                    ItemType.Nitrogen
                },
                GameStatsID.ScannerCryoKills,
                80),

            #endregion


            #region SENTRY GUN CEILING

            new CompendiumInfo(
                LocID.enemyNameSentryGunCeiling,
                LocID.enemyDescSentryGunCeiling,
                1800,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Chromium,
                    ItemType.Lithium
                },
                GameStatsID.SentryGunCeilingKills,
                81),

            #endregion


            #region SENTRY GUN CEILING ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunCeilingElectric,
                LocID.enemyDescSentryGunCeilingElectric,
                3800,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.Lithium,
                    ItemType.Chromium
                },
                GameStatsID.SentryGunCeilingElectricKills,
                82),

            #endregion


            #region SENTRY GUN COPTER

            new CompendiumInfo(
                LocID.enemyNameSentryGunCopter,
                LocID.enemyDescSentryGunCopter,
                1800,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.QualityWood,
                    ItemType.QualityLead
                },
                GameStatsID.SentryGunCopterKills,
                83),

            #endregion


            #region SENTRY GUN COPTER CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunCopterCaustic,
                LocID.enemyDescSentryGunCopterCaustic,
                2400,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.SulfuricAcid,
                    ItemType.QualityPolymer
                },
                GameStatsID.SentryGunCopterCausticKills,
                84),

            #endregion


            #region SENTRY GUN COPTER CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunCopterCryogenic,
                LocID.enemyDescSentryGunCopterCryogenic,
                3000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.QualityTitanium,
                    ItemType.Nitrogen
                },
                GameStatsID.SentryGunCopterCryogenicKills,
                85),

            #endregion


            #region SENTRY GUN

            new CompendiumInfo(
                LocID.enemyNameSentryGun,
                LocID.enemyDescSentryGun,
                2200,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Chromium,
                    ItemType.Lithium
                },
                GameStatsID.SentryGunKills,
                86),

            #endregion


            #region SENTRY GUN ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunElectric,
                LocID.enemyDescSentryGunElectric,
                4200,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.Lithium,
                    ItemType.Chromium
                },
                GameStatsID.SentryGunElectricKills,
                87),

            #endregion


            #region SENTRY GUN FLOOR

            new CompendiumInfo(
                LocID.enemyNameSentryGunFloor,
                LocID.enemyDescSentryGunFloor,
                2000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Chromium,
                    ItemType.Lithium
                },
                GameStatsID.SentryGunFloorKills,
                88),

            #endregion


            #region SENTRY GUN FLOOR ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunFloorElectric,
                LocID.enemyDescSentryGunFloorElectric,
                4000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.Lithium,
                    ItemType.Chromium
                },
                GameStatsID.SentryGunFloorElectricKills,
                89),

            #endregion


            #region SENTRY GUN SHIELD

            new CompendiumInfo(
                LocID.enemyNameSentryGunShield,
                LocID.enemyDescSentryGunShield,
                2500,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.QualityLead
                },
                GameStatsID.SentryGunShieldKills,
                90),

            #endregion


            #region SENTRY GUN TOWER

            new CompendiumInfo(
                LocID.enemyNameSentryGunTower,
                LocID.enemyDescSentryGunTower,
                7200,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.QualitySteel,
                    ItemType.QualityLead
                },
                GameStatsID.SentryGunTowerKills,
                91),

            #endregion


            #region SENTRY GUN WALL

            new CompendiumInfo(
                LocID.enemyNameSentryGunWall,
                LocID.enemyDescSentryGunWall,
                2200,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.Aluminum,
                    ItemType.Chromium,
                    ItemType.Lithium
                },
                GameStatsID.SentryGunWallKills,
                92),

            #endregion


            #region SENTRY GUN WALL ELECTRIC

            new CompendiumInfo(
                LocID.enemyNameSentryGunWallElectric,
                LocID.enemyDescSentryGunWallElectric,
                4200,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.QualityAluminum,
                    ItemType.Lithium,
                    ItemType.Chromium
                },
                GameStatsID.SentryGunWallElectricKills,
                93),

            #endregion


            #region CAPYGIRL SHAMAN

            new CompendiumInfo(
                LocID.enemyNameCapyGirlShaman,
                LocID.enemyDescCapyGirlShaman,
                7000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityFabric,
                    ItemType.QualityWood,
                    ItemType.Titanium
                },
                GameStatsID.CapyGirlShamanKills,
                94),

            #endregion


            #region SHIELD GUARD

            new CompendiumInfo(
                LocID.enemyNameShieldGuard,
                LocID.enemyDescShieldGuard,
                1500,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Polymer,
                    ItemType.Steel,
                    ItemType.Copper
                },
                GameStatsID.ShieldGuardKills,
                95),

            #endregion


            #region SHIELD GUARD INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameShieldGuardIncendiary,
                LocID.enemyDescShieldGuardIncendiary,
                3000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Fiberglass,
                    ItemType.Steel,
                    ItemType.Copper
                },
                GameStatsID.ShieldGuardIncendiaryKills,
                96),

            #endregion


            #region SMALL TANK

            new CompendiumInfo(
                LocID.enemyNameSmallTank,
                LocID.enemyDescSmallTank,
                12000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.QualitySteel,
                    ItemType.QualityPolymer,
                    ItemType.QualityTitanium
                },
                GameStatsID.SmallTankKills,
                97),

            #endregion


            #region SNAIL

            new CompendiumInfo(
                LocID.enemyNameSnail,
                LocID.enemyDescSnail,
                450,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.Brass,
                    ItemType.SulfuricAcid,
                    ItemType.Lithium
                },
                GameStatsID.SnailKills,
                98),

            #endregion


            #region SNAIL INCENDIARY

            new CompendiumInfo(
                LocID.enemyNameSnailIncendiary,
                LocID.enemyDescSnailIncendiary,
                2060,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.QualityBrass,
                    ItemType.QualityCopper,
                    ItemType.Phosphorus
                },
                GameStatsID.SnailIncendiaryKills,
                99),

            #endregion


            #region SNIPER

            new CompendiumInfo(
                LocID.enemyNameSniper,
                LocID.enemyDescSniper,
                1400,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.Glass,
                    ItemType.Brass,
                    ItemType.Lead
                },
                GameStatsID.SniperKills,
                100),

            #endregion


            #region SNIPER ARMORED

            new CompendiumInfo(
                LocID.enemyNameSniperArmored,
                LocID.enemyDescSniperArmored,
                4000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.Glass,
                    ItemType.QualityBrass,
                    ItemType.QualityLead
                },
                GameStatsID.SniperArmoredKills,
                101),

            #endregion


            #region TINY COMPUTER

            new CompendiumInfo(
                LocID.enemyNameTinyComputer,
                LocID.enemyDescTinyComputer,
                50000,
                ElementalType.Cryogenic,
                ElementalType.Electrical,
                new ItemType[]
                {
                    ItemType.CPUCooler,
                    ItemType.PowerSupply,
                    ItemType.QuantumChip
                },
                GameStatsID.TinyComputerKills,
                102),

            #endregion


            #region TURNIP

            new CompendiumInfo(
                LocID.enemyNameTurnip,
                LocID.enemyDescTurnip,
                1480,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.QualityWood,
                    ItemType.DepletedUranium,
                    ItemType.Amber
                },
                GameStatsID.TurnipKills,
                103),

            #endregion


            #region VIOLENCE KING JR

            new CompendiumInfo(
                LocID.enemyNameViolenceKingJunior,
                LocID.enemyDescViolenceKingJunior,
                42000,
                ElementalType.Count,
                ElementalType.Incendiary,
                new ItemType[]
                {
                    ItemType.BurningBlood,
                    ItemType.TurtleShell,
                    ItemType.WickedIdol
                },
                GameStatsID.ViolenceKingJuniorKills,
                104),

            #endregion


            #region WAR DROID

            new CompendiumInfo(
                LocID.enemyNameWarDroid,
                LocID.enemyDescWarDroid,
                28000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.TitanPlate,
                    ItemType.TitanCrankshaft
                },
                GameStatsID.WarDroidKills,
                105),

            #endregion


            #region WAR DROID CAUSTIC

            new CompendiumInfo(
                LocID.enemyNameWarDroidCaustic,
                LocID.enemyDescWarDroidCaustic,
                36000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.RifleCatalyst,
					ItemType.TitanPlate,
					ItemType.TitanCrankshaft
                },
                GameStatsID.WarDroidCausticKills,
                106),

            #endregion


            #region WAR DROID CRYOGENIC

            new CompendiumInfo(
                LocID.enemyNameWarDroidCryo,
                LocID.enemyDescWarDroidCryo,
                56000,
                ElementalType.Cryogenic,
                ElementalType.Caustic,
                new ItemType[]
                {
                    ItemType.RifleCryocooler,
					ItemType.TitanPlate,
					ItemType.TitanCrankshaft
                },
                GameStatsID.WarDroidCryoKills,
                107)

            #endregion
        };

        #endregion
    }
}
