/*
 * Builds the game's static mission catalogue and the helpers that move play between the camp, the
 * hunting grounds and mission levels. Each rank's MissionInfo array is built from loot tables
 * declared above it. MISSION_INFO stacks those arrays into a rank-by-index grid that
 * CurrentMission, GetMissionInfo, GetMissionCount and GetMissionsCompletedCount all read, and
 * OnIntro can divert CurrentMission to INTRO_LEVEL instead. GoToHQ and GoToHuntingGrounds stop
 * music, broadcast GameExit and ask the ContextManager singleton to switch scenes, while
 * GameInfo.Singleton carries the shared rank, mission and hunting-ground indices between calls.
 * GoToHuntingGrounds loads whatever hunting-ground index is stored, and UpdateCurrentHuntingGround
 * derives that index from the host player's save.
 */
using System;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using Paris.Game.Mission;
using Paris.Game.Mission.MissionTypes;
using Microsoft.Xna.Framework;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Engine.Save;
using Paris.Engine.Audio;

namespace Paris.Game.Data
{
    /// <summary>
    /// Static, so its only state of its own is the ms_onIntro flag; progress lives in
    /// GameInfo.Singleton and the save objects. Every field initializer runs once, top to bottom,
    /// when the class is first touched. That is why each loot table sits above the MissionInfo
    /// array that uses it, and why MISSION_INFO comes after all rank arrays. Moving a declaration
    /// upward past something it reads would leave it holding null.
    /// </summary>
    public static class MissionData
    {
        #region Constants

        /// <summary>
        /// Returned by CurrentAreaName when the active scene's TypeOfLevel is HQ. GoToHQ also uses
        /// it as the area key of the "Complete" camp minimap override, so editing the string
        /// changes both uses at once.
        /// </summary>
        public const string AREA_CAMP             = "Camp";
        /// <summary>
        /// Returned by CurrentAreaName for hunting-ground scenes and used as the area key of every
        /// override UpdateCurrentHuntingGround adds. The scenes actually loaded come from
        /// JUNGLE_LEVELS, not from this string.
        /// </summary>
        public const string AREA_HUNTINGGROUNDS   = "HuntingGrounds";
        /// <summary>
        /// Default context address for GoToHQ. When the mission being left has its main objective
        /// completed and its Title is 447 or 491, GoToHQ swaps this for the DeadAlive or PreEnding
        /// scene before switching. Like the JUNGLE_LEVELS entries it carries the full
        /// 2d\Level\Scene2d prefix, whereas the content paths inside MissionInfo entries start at
        /// Levels\.
        /// </summary>
        public const string HQ_SCENE              = @"2d\Level\Scene2d\Levels\Camp";

        /// <summary>
        /// Held as a fraction, not as 25: 100.0 * 0.25 gives 25.0, the amount per extra attempt
        /// that the note beside it describes.
        /// </summary>
        public const float  REWARD_DECREASE_TRY_LOST   = 0.25f; // percentage of the reward deducted for every attempt above initial

        #endregion
        
        #region Mission Stage Data

        /// <summary>
        /// Backing flag for OnIntro. Being static, it is shared by the whole process and starts
        /// false, so CurrentMission reads the rank grid until something sets it. GoToHQ clears it
        /// as its very last step.
        /// </summary>
        private static bool ms_onIntro = false;
        /// <summary>
        /// A plain accessor with no side effects. While it is true, CurrentMission returns
        /// INTRO_LEVEL and ignores GameInfo.Singleton's rank and mission indices entirely, even a
        /// mission index of -1. Those indices are not changed, so they take effect again as soon as
        /// the flag is cleared.
        /// </summary>
        public static bool OnIntro 
        {
            get
            {
                return ms_onIntro;
            }
            set
            {
                ms_onIntro = value;
            }
        }

        /// <summary>
        /// Declared without an access modifier, so it is private to MissionData.
        /// UpdateCurrentHuntingGround stores these values as ints in
        /// GameInfo.Singleton.CurrentHuntingGround, and GoToHuntingGrounds uses that int as an
        /// index into JUNGLE_LEVELS. The member order here and the path order there must therefore
        /// stay aligned: Start is 0 and selects HuntingGrounds, Complete is 4 and selects
        /// HuntingGroundsComplete.
        /// </summary>
        enum HuntingGroundState
        {
            /// <summary>
            /// Value 0. UpdateCurrentHuntingGround writes it first and keeps it when none of its
            /// four save checks pass, so a save with none of those IDs completed loads the plain
            /// HuntingGrounds scene and adds no hunting-ground override.
            /// </summary>
            Start,
            /// <summary>
            /// Value 1. Chosen only when save ID 309 is completed and none of 371, 373 or 381 is,
            /// which selects HuntingGroundsBridge.
            /// </summary>
            Bridge,
            /// <summary>
            /// Value 2. Chosen when ID 371 is completed but 373 and 381 are not. That branch adds
            /// the "Bridge" minimap override, the same key the Bridge state uses, rather than a key
            /// named after this member.
            /// </summary>
            BridgeMiner,
            /// <summary>
            /// Value 3. Chosen when ID 373 is completed and 381 is not. Its minimap override key,
            /// "BridgeTunnel", matches the member name, and it selects HuntingGroundsBridgeTunnel.
            /// </summary>
            BridgeTunnel,
            /// <summary>
            /// Value 4, the last index JUNGLE_LEVELS can serve with its five entries. A state added
            /// after it needs a matching path appended there, or GoToHuntingGrounds indexes past
            /// the end and throws IndexOutOfRangeException.
            /// </summary>
            Complete,
        }

        /// <summary>
        /// Returned by CurrentMission whenever OnIntro is true. It belongs to none of the rank
        /// arrays, so GetMissionInfo, GetMissionCount and GetMissionsCompletedCount never see it.
        /// It reuses the GunsNBlades description ID, passes 0.0 for both floats, null for the
        /// secondary array, the third objective and the loot table, and LocID.Count where some rank
        /// entries name another mission.
        /// </summary>
        public static readonly MissionInfo INTRO_LEVEL = new MissionInfo(LocID.msnIntro,LocID.msnGunsNBladesDescription, Level.JunglePath, "Levels\\jungle\\Intro",0.0f,0.0f,
                                                                              new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveBackInAction, 100.0f),null,null, null,LocID.Count,"01_Jungle");


        /// <summary>
        /// Static readonly initializers run top to bottom, so every loot table must be declared
        /// above the MissionInfo array that uses it; a table placed below would still be null when
        /// the array captured it. This five-row table feeds the msnGunsNBlades entry of
        /// MISSIONS_RECRUIT. Its middle and last values step 240/6, 240/4, 120/4 and then two rows
        /// at 64/2; what each value controls is defined inside MissionLootItem.
        /// </summary>
        private static readonly MissionLootItem[] GUNSNBLADES_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fabric  ,240,6), 
                                                                                                  new MissionLootItem(ItemType.Steel   ,240,4),
                                                                                                  new MissionLootItem(ItemType.RustyPin,120,4), 
                                                                                                  new MissionLootItem(ItemType.Amber   ,64 ,2),                                                                                                   
                                                                                                  new MissionLootItem(ItemType.Glass   ,64 ,2)};

        /// <summary>
        /// Feeds msnSaveIronside. It keeps GunsNBlades' Fabric 240/6 and RustyPin 120/4 rows and
        /// moves Amber from the fourth row to the fifth, with Wood and Polymer filling the other
        /// slots. Each table is its own array, so retuning one never changes the other.
        /// </summary>
        private static readonly MissionLootItem[] SAVEIRONSIDE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fabric  ,240,6), 
                                                                                                    new MissionLootItem(ItemType.Wood    ,240,4),
                                                                                                    new MissionLootItem(ItemType.RustyPin,120,4), 
                                                                                                    new MissionLootItem(ItemType.Polymer ,64 ,2), 
                                                                                                    new MissionLootItem(ItemType.Amber   ,64 ,2)};

        /// <summary>
        /// Feeds msnTortureCabin. Unlike the simpler ladders, both the third and fourth rows use
        /// 120/4 (Fabric and RustyPin), so Silicon is the only row at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] TORTURECABIN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel    ,240,6), 
                                                                                                    new MissionLootItem(ItemType.Aluminum ,240,4),
                                                                                                    new MissionLootItem(ItemType.Fabric   ,120,4),
                                                                                                    new MissionLootItem(ItemType.RustyPin ,120,4), 
                                                                                                    new MissionLootItem(ItemType.Silicon  ,64 ,2)  };
        
        /// <summary>
        /// Feeds msnRawMaterials. Glass at 120/2 is also one of that entry's two secondary
        /// MissionGathering targets, so the same ItemType appears both as loot and among its
        /// objectives.
        /// </summary>
        private static readonly MissionLootItem[] RAWMATERIALS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Brass  ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Copper ,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyPin,120,4), 
                                                                                                   new MissionLootItem(ItemType.Glass  ,120,2), 
                                                                                                   new MissionLootItem(ItemType.Lithium,64 ,2)};

        /// <summary>
        /// Feeds msnSteelSoldier. THESNITCH_LOOTTABLE lists the same six item types in the same
        /// order and differs only in the BladeShard and RoboticClaw rows, which use 64 here and 120
        /// there. Retuning one table does not carry over to the other.
        /// </summary>
        private static readonly MissionLootItem[] STEELSOLDIER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum    ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Polymer     ,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyPin    ,120,4),
                                                                                                   new MissionLootItem(ItemType.Lithium     ,120,2), 
                                                                                                   new MissionLootItem(ItemType.BladeShard  ,64 ,2) , 
                                                                                                   new MissionLootItem(ItemType.RoboticClaw ,64 ,2)};

        /// <summary>
        /// Feeds msnSnipersSpotted. Six rows, with three consecutive 120 rows (Copper 120/4,
        /// RustyPin 120/4, Glass 120/2) before the single Tungsten row at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SNIPERSSPOTTED_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum ,240,6), 
                                                                                                     new MissionLootItem(ItemType.Brass    ,240,4),
                                                                                                     new MissionLootItem(ItemType.Copper   ,120,4),
                                                                                                     new MissionLootItem(ItemType.RustyPin ,120,4), 
                                                                                                     new MissionLootItem(ItemType.Glass    ,120,2) , 
                                                                                                     new MissionLootItem(ItemType.Tungsten ,64 ,2)};
        
        /// <summary>
        /// Feeds msnTheBiologist. ScarletPelt, the item that entry's third objective gathers, is
        /// also this table's last row at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THEBIOLOGIST_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Bone      ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Wood      ,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyPin  ,120,4),
                                                                                                   new MissionLootItem(ItemType.Feather   ,120,2), 
                                                                                                   new MissionLootItem(ItemType.ScarletPelt,64 ,2)};

        /// <summary>
        /// Feeds msnTreasureHunter, whose main and secondary objectives gather GoldCoin and
        /// SilverCoin. Both coins appear here as well, SilverCoin at 120/2 and GoldCoin at 64/2,
        /// beside BronzeCoin at 240/4.
        /// </summary>
        private static readonly MissionLootItem[] TREASUREHUNTER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Copper     ,240,6), 
                                                                                                     new MissionLootItem(ItemType.BronzeCoin ,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyPin   ,120,4),
                                                                                                     new MissionLootItem(ItemType.SilverCoin ,120,2), 
                                                                                                     new MissionLootItem(ItemType.GoldCoin   ,64 ,2) };

        /// <summary>
        /// Feeds msnSpelunker. EVICTIONNOTICE_LOOTTABLE has the same four lower rows (Steel,
        /// RustyPin, Silicon and Tungsten with identical numbers) and differs only in its first
        /// item, Lead instead of Brass.
        /// </summary>
        private static readonly MissionLootItem[] SPELUNKER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Brass   ,240,6), 
                                                                                                new MissionLootItem(ItemType.Steel   ,240,4),
                                                                                                new MissionLootItem(ItemType.RustyPin,120,4),
                                                                                                new MissionLootItem(ItemType.Silicon ,120,2), 
                                                                                                new MissionLootItem(ItemType.Tungsten,64 ,2)};

        /// <summary>
        /// Feeds msnCampMakeover. All three items that entry gathers (Pelt, Feather and
        /// ScarletPelt) appear here, Pelt at 120/2 and the other two at 64/2, which is why the
        /// table has six rows instead of five.
        /// </summary>
        private static readonly MissionLootItem[] CAMPMAKEOVER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Wood         ,240,6), 
                                                                                                    new MissionLootItem(ItemType.Bone         ,240,4),
                                                                                                    new MissionLootItem(ItemType.RustyPin     ,120,4),
                                                                                                    new MissionLootItem(ItemType.Pelt         ,120,2), 
                                                                                                    new MissionLootItem(ItemType.ScarletPelt  ,64 ,2),
                                                                                                    new MissionLootItem(ItemType.Feather      ,64 ,2)};
        
        /// <summary>
        /// Declared among the recruit tables but used by the msnEvictionNotice entry of
        /// MISSIONS_PRIVATE. That works because MISSIONS_PRIVATE is initialised further down, after
        /// this field already holds its array.
        /// </summary>
        private static readonly MissionLootItem[] EVICTIONNOTICE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Lead     ,240,6), 
                                                                                                     new MissionLootItem(ItemType.Steel    ,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyPin ,120,4),
                                                                                                     new MissionLootItem(ItemType.Silicon  ,120,2), 
                                                                                                     new MissionLootItem(ItemType.Tungsten ,64 ,2)};

        /// <summary>
        /// Declared here but used by msnNoNegotiation in MISSIONS_CORPORAL, which is initialised
        /// much later. Its rows resemble the corporal tables rather than the recruit ones:
        /// RustyBolt takes the place of RustyPin, and three rows (Polymer, Leather and Rubber)
        /// share the middle value 240.
        /// </summary>
        private static readonly MissionLootItem[] NONEGOTIATION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Polymer        ,240,6), 
                                                                                                    new MissionLootItem(ItemType.Leather        ,240,4),
                                                                                                    new MissionLootItem(ItemType.Rubber         ,240,4),
                                                                                                    new MissionLootItem(ItemType.RustyBolt      ,120,4), 
                                                                                                    new MissionLootItem(ItemType.StainlessSteel ,120,2),
                                                                                                    new MissionLootItem(ItemType.Chromium       ,64 ,2)};

        /// <summary>
        /// Feeds msnTheSnitch. Compared with STEELSOLDIER_LOOTTABLE, its last three rows all use
        /// 120/2, so BladeShard and RoboticClaw sit on the same step as Lithium.
        /// </summary>
        private static readonly MissionLootItem[] THESNITCH_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum     ,240,6), 
                                                                                                 new MissionLootItem(ItemType.Polymer      ,240,4),
                                                                                                 new MissionLootItem(ItemType.RustyPin     ,120,4),
                                                                                                 new MissionLootItem(ItemType.Lithium      ,120,2), 
                                                                                                 new MissionLootItem(ItemType.BladeShard   ,120,2),
                                                                                                 new MissionLootItem(ItemType.RoboticClaw  ,120,2)};

        /// <summary>
        /// Slot 0 of MISSION_INFO, read by GetMissionInfo(0, i) and by CurrentMission at rank 0.
        /// Entries are indexed 0 to 10 in written order, so reordering them changes what a stored
        /// mission index means. Each MissionInfo call passes two LocIDs, a Level, a content path,
        /// two floats, a primary MissionType, a MissionType array or null, a third MissionType, a
        /// loot table, a LocID and a string. That LocID is LocID.Count or repeats another entry's
        /// first LocID; for example, msnTortureCabin names msnSaveIronside, which names
        /// msnGunsNBlades. Only msnSaveIronside adds a trailing MinimapOverride.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_RECRUIT = new MissionInfo[]
        {
            new MissionInfo(LocID.msnGunsNBlades , LocID.msnGunsNBladesDescription, Level.JunglePath, @"Levels\jungle\missions\GunsNBlades"     , 720.0f, 120.0f, new MissionRescue(500.0f,1),null,
                                         new MissionAssassination(typeof(AutoCarrier),1,525,100.0f)                     , GUNSNBLADES_LOOTTABLE,LocID.Count, "01_Jungle"),

            new MissionInfo(LocID.msnSaveIronside, LocID.msnSaveIronsideDescription, Level.JungleArea, @"Levels\jungle\missions\SaveIronside"   ,1200.0f, 270.0f, new MissionRescue(500.0f,8),null,
                                         new MissionGathering(ItemType.Copper,4,100.0f)                                 , SAVEIRONSIDE_LOOTTABLE,LocID.msnGunsNBlades    ,"01_Jungle",new MinimapOverride("JungleArea",@"SaveIronside")),

            new MissionInfo(LocID.msnTortureCabin, LocID.msnTortureCabinDescription, Level.JungleMaze, @"Levels\jungle\missions\TortureCabin"     , 900.0f, 150.0f, new MissionRescue(500.0f,1),null,
                                         new MissionGathering(ItemType.GoldCoin,1,100.0f)                               , TORTURECABIN_LOOTTABLE,LocID.msnSaveIronside   ,"01_Jungle_Alternate"),

            new MissionInfo(LocID.msnRawMaterials,LocID.msnRawMaterialsDescription, Level.JungleArea, @"Levels\jungle\missions\RawMaterials"      ,1500.0f, 360.0f, new MissionGathering(ItemType.Lead,10,650.0f),
                                                       new MissionType[2] {new MissionGathering(ItemType.Wood,4,150.0f), 
                                                                           new MissionGathering(ItemType.Glass,2,150.0f)},
                                         new MissionGathering(ItemType.Tungsten ,2 ,100.0f)                             , RAWMATERIALS_LOOTTABLE,LocID.msnTortureCabin   ,"01_Jungle" ),

            new MissionInfo(LocID.msnSteelSoldier,LocID.msnSteelSoldierDescription, Level.JungleArea, @"Levels\jungle\missions\SteelSoldier"     ,1200.0f, 300.0f,  new MissionAssassination(typeof(Exosuit),1,568,800.0f),
                                                       new MissionType[1] {new MissionGathering(ItemType.Steel,8,200.0f)},
                                         new MissionGathering(ItemType.BladeShard,1,100.0f)                             , STEELSOLDIER_LOOTTABLE,LocID.msnTortureCabin   ,"01_Jungle" ),

            new MissionInfo(LocID.msnSnipersSpotted,  LocID.msnSnipersSpottedDescription, Level.JunglePath  ,@"Levels\jungle\missions\SnipersSpotted" ,1200.0f, 210.0f, new MissionAssassination(typeof(Sniper),8,664,800.0f),null,
                                         new MissionGathering(ItemType.Pelt,1,100.0f)                                  ,SNIPERSSPOTTED_LOOTTABLE,LocID.Count            ,"01_Jungle"),

            new MissionInfo(LocID.msnTheBiologist, LocID.msnTheBiologistDescription, Level.JungleMaze, @"Levels\jungle\missions\TheBiologist"     , 900.0f, 210.0f, new MissionRendezVous(new Guid("f28679ed-3d0f-45e1-9194-84ffed28bc38"),497,500.0f),null,
                                         new MissionGathering(ItemType.ScarletPelt,1,100.0f)                                  , THEBIOLOGIST_LOOTTABLE,LocID.msnSnipersSpotted ,"01_Jungle_Alternate"),

            new MissionInfo (LocID.msnTreasureHunter, LocID.msnTreasureHunterDescription, Level.JungleMaze  ,@"Levels\jungle\missions\TreasureHunter"    ,1500.0f,360.0f, new MissionGathering(ItemType.GoldCoin,10,2143,650.0f),
                                                        new MissionType[1] {new MissionGathering(ItemType.SilverCoin,4,2280,150.0f)},
                                         new MissionGathering(ItemType.Feather,1,100.0f)                              , TREASUREHUNTER_LOOTTABLE,LocID.msnTheBiologist  ,"01_Jungle_Alternate"),

            new MissionInfo(LocID.msnSpelunker, LocID.msnSpelunkerDescription, Level.JunglePath, @"Levels\jungle\missions\Spelunker"                 , 600.0f, 120.0f, new MissionExtermination("Underground Passage",800.0f),null,
                                          new MissionGathering(ItemType.Wood,2,100.0f)                                , SPELUNKER_LOOTTABLE,LocID.msnTheBiologist      ,"01_Jungle"),

            new MissionInfo(LocID.msnCampMakeover, LocID.msnCampMakeoverDescription, Level.HuntingGrounds, @"Levels\jungle\missions\CampMakeover"  , 600.0f,90.0f, new MissionGathering(ItemType.Pelt,2,2193,650.0f),
                                                       new MissionType[1] {new MissionGathering(ItemType.Feather,1,150.0f)},
                                          new MissionGathering(ItemType.ScarletPelt,2,2273,100.0f)                   , CAMPMAKEOVER_LOOTTABLE,LocID.Count               ,"01_Jungle"),

            new MissionInfo(LocID.msnTheSnitch, LocID.msnTheSnitchDescription, Level.JungleArea, @"Levels\jungle\missions\TheSnitch"               ,  900.0f, 150.0f, new MissionCapture(typeof(Exosuit), 1, 568,800.0f),null, 
                                         new MissionAssassination(typeof(AutoCarrier),1,525,100.0f)                     , THESNITCH_LOOTTABLE,LocID.Count              ,"01_Jungle"),
        };

        /// <summary>
        /// Full context addresses indexed by HuntingGroundState values through
        /// GameInfo.Singleton.CurrentHuntingGround. GoToHuntingGrounds passes the chosen entry
        /// straight to SwitchToContext. The five entries line up with the five enum members, so
        /// index 2, BridgeMiner, loads HuntingGroundsBridgeMiner. The readonly modifier fixes only
        /// the array reference, so elements can still be overwritten.
        /// </summary>
        public static readonly string[] JUNGLE_LEVELS = new string[]
        {
            @"2d\Level\Scene2d\Levels\jungle\HuntingGrounds"            ,
            @"2d\Level\Scene2d\Levels\jungle\HuntingGroundsBridge"      ,
            @"2d\Level\Scene2d\Levels\jungle\HuntingGroundsBridgeMiner" ,
            @"2d\Level\Scene2d\Levels\jungle\HuntingGroundsBridgeTunnel",
            @"2d\Level\Scene2d\Levels\jungle\HuntingGroundsComplete"    ,
        };

        /// <summary>
        /// Resolves the mission in play in three steps: INTRO_LEVEL while OnIntro is set, null when
        /// GameInfo's mission index is -1, and otherwise the grid entry at that rank and index.
        /// Unlike GetMissionInfo it checks no ranges. Any other out-of-range rank or index throws
        /// IndexOutOfRangeException, and rank 10, whose slot is null, throws
        /// NullReferenceException. CurrentAreaName and GoToHQ read it several times, and each read
        /// repeats the whole lookup.
        /// </summary>
        public static MissionInfo CurrentMission
        {
            get 
            {
                // Checked first so the intro level wins even when GameInfo still holds a valid
                // rank and mission from earlier play.
                if (OnIntro)
                {
                    return INTRO_LEVEL;
                }
                // -1 is the only out-of-range value handled. Only the mission index is tested for
                // it; the rank is used as it stands.
                if (GameInfo.Singleton.CurrentMission == -1)
                {
                    // Callers such as CurrentAreaName and GoToHQ test for this null before
                    // dereferencing the result.
                    return null;
                }
                // Rank selects the MISSION_INFO slot and mission the entry within it. Example:
                // rank 1 with mission 2 selects MISSIONS_PRIVATE[2], the msnFashionDistrict entry.
                return MISSION_INFO[GameInfo.Singleton.CurrentMissionRank][GameInfo.Singleton.CurrentMission]; 
            }
       
        }

        /// <summary>
        /// First of the private-rank tables, declared below CurrentMission but still above
        /// MISSIONS_PRIVATE, as top-to-bottom static initialisation requires. Feeds
        /// msnBreakthrough, and its Wood, Steel and RustyPin rows and numbers recur in
        /// FATALINFORMATION_LOOTTABLE.
        /// </summary>
        private static readonly MissionLootItem[] BREAKTHROUGH_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Wood     ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Steel    ,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyPin ,120,4),
                                                                                                   new MissionLootItem(ItemType.Leather  ,120,2), 
                                                                                                   new MissionLootItem(ItemType.Lithium  ,64 ,2)};

        /// <summary>
        /// Feeds msnClearForLanding. Apart from Aluminum in place of Wood at the top and Polymer in
        /// place of Leather, its rows and numbers match BREAKTHROUGH_LOOTTABLE row for row.
        /// </summary>
        private static readonly MissionLootItem[] CLEARFORLANDING_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum  ,240,6), 
                                                                                                       new MissionLootItem(ItemType.Steel     ,240,4),
                                                                                                       new MissionLootItem(ItemType.RustyPin  ,120,4),
                                                                                                       new MissionLootItem(ItemType.Polymer   ,120,2), 
                                                                                                       new MissionLootItem(ItemType.Lithium   ,64 ,2)};

        /// <summary>
        /// Feeds msnFashionDistrict, which gathers Fabric for its main objective and Diamond for
        /// its secondary one. Fabric opens this table at 240/6 and Diamond closes it at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] FASHIONDISTRICT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fabric    ,240,6), 
                                                                                                       new MissionLootItem(ItemType.Leather   ,240,4),
                                                                                                       new MissionLootItem(ItemType.RustyPin  ,120,4),
                                                                                                       new MissionLootItem(ItemType.SilverCoin,120,2), 
                                                                                                       new MissionLootItem(ItemType.Diamond   ,64 ,2)};

        /// <summary>
        /// Feeds msnVivaLaResistance, a five-row ladder with Lead at the top, Silicon at 120/2 and
        /// Polymer at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] VIVALARESISTANCE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Lead     ,240,6), 
                                                                                                        new MissionLootItem(ItemType.Aluminum ,240,4),
                                                                                                        new MissionLootItem(ItemType.RustyPin ,120,4),
                                                                                                        new MissionLootItem(ItemType.Silicon  ,120,2), 
                                                                                                        new MissionLootItem(ItemType.Polymer  ,64 ,2)};

        /// <summary>
        /// Feeds msnRevengeRaid. It has six rows: Tungsten takes 120/2, and LeafSpring and
        /// TrackPlate share the 64/2 step.
        /// </summary>
        private static readonly MissionLootItem[] REVENGERAID_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum    ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Steel       ,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyPin    ,120,4),
                                                                                                   new MissionLootItem(ItemType.Tungsten    ,120,2), 
                                                                                                   new MissionLootItem(ItemType.LeafSpring  ,64 ,2),
                                                                                                   new MissionLootItem(ItemType.TrackPlate  ,64 ,2)};

        /// <summary>
        /// Feeds msnFatalInformation, which sits in MISSIONS_PRIVATE although its content path is
        /// under Levels\jungle. Amber is at 120/2 and Polymer at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] FATALINFORMATION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Wood     ,240,6), 
                                                                                                        new MissionLootItem(ItemType.Steel    ,240,4),
                                                                                                        new MissionLootItem(ItemType.RustyPin ,120,4),
                                                                                                        new MissionLootItem(ItemType.Amber    ,120,2), 
                                                                                                        new MissionLootItem(ItemType.Polymer  ,64 ,2)};

        /// <summary>
        /// Feeds msnUnderSiege. It follows the five-row ladder with Polymer at 120/2, and Nitrogen
        /// is the only row at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] UNDERSIEGE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel        ,240,6), 
                                                                                                  new MissionLootItem(ItemType.Aluminum     ,240,4),
                                                                                                  new MissionLootItem(ItemType.RustyPin     ,120,4),
                                                                                                  new MissionLootItem(ItemType.Polymer      ,120,2), 
                                                                                                  new MissionLootItem(ItemType.Nitrogen     ,64 ,2) };

        /// <summary>
        /// Feeds msnBridgeFailure. Polymer takes the 120/4 step and RustyPin drops to 120/2, the
        /// reverse of the recruit tables' placement. RustyPin is also the item that entry's third
        /// objective gathers.
        /// </summary>
        private static readonly MissionLootItem[] BRIDGEFAILURE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Wood     ,240,6), 
                                                                                                     new MissionLootItem(ItemType.Steel    ,240,4),
                                                                                                     new MissionLootItem(ItemType.Polymer  ,120,4),
                                                                                                     new MissionLootItem(ItemType.RustyPin ,120,2), 
                                                                                                     new MissionLootItem(ItemType.Lithium  ,64 ,2)};

        /// <summary>
        /// Feeds msnJungleHunt and has no Rusty item at all. Its Papaya and DragonFruit rows match
        /// the two items that entry's secondary objectives gather.
        /// </summary>
        private static readonly MissionLootItem[] JUNGLEHUNT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Wood      ,240,6), 
                                                                                                   new MissionLootItem(ItemType.Bone      ,240,4),
                                                                                                   new MissionLootItem(ItemType.Polymer   ,120,4),
                                                                                                   new MissionLootItem(ItemType.Papaya    ,120,2), 
                                                                                                   new MissionLootItem(ItemType.DragonFruit ,64 ,2)};

        /// <summary>
        /// Feeds msnBattleCity. The last value does not fall steadily here: Tungsten is 120/2,
        /// TrackPlate rises back to 120/4, and LeafSpring returns to 120/2. No row uses 64.
        /// </summary>
        private static readonly MissionLootItem[] BATTLECITY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum     ,240,6), 
                                                                                                    new MissionLootItem(ItemType.Steel        ,240,4),
                                                                                                    new MissionLootItem(ItemType.RustyPin     ,120,4),
                                                                                                    new MissionLootItem(ItemType.Tungsten     ,120,2), 
                                                                                                    new MissionLootItem(ItemType.TrackPlate   ,120,4),
                                                                                                    new MissionLootItem(ItemType.LeafSpring   ,120,2)};
        /// <summary>
        /// Slot 1 of MISSION_INFO, eleven entries indexed 0 to 10, mixing jungle and city content
        /// paths. msnJungleHunt is the only entry passing the "13_Hunting" string, and
        /// msnCampMakeover in MISSIONS_RECRUIT is the other Level.HuntingGrounds entry. LocID links
        /// branch: msnClearForLanding names msnBreakthrough, three entries name msnClearForLanding,
        /// and msnBridgeFailure and msnJungleHunt name msnUnderSiege. msnBridgeFailure is itself
        /// named by msnResistanceRescue in MISSIONS_LIEUTENANT, so links can cross ranks.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_PRIVATE = new MissionInfo[]
        {
            new MissionInfo(LocID.msnBreakthrough, LocID.msnBreakthroughDescription, Level.JungleArea, @"Levels\jungle\missions\Breakthrough"      ,900.0f ,180.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Barricade,786,1,600.0f                                            ), 
                                           new MissionType[1] {new MissionAssassination(typeof(Patrol),12,618,200.0f)},new MissionAssassination(typeof(Guard),4,592,150.0f)                                   , BREAKTHROUGH_LOOTTABLE,LocID.Count           ,"01_Jungle"),
            
            new MissionInfo(LocID.msnClearForLanding, LocID.msnClearForLandingDescription, Level.CityPath, @"Levels\city\missions\ClearForLanding",720.0f ,150.0f,     new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveClearForLanding,600.0f),
                                                                  new MissionType[1] {new MissionRendezVous(new Guid("6d3a6d6a-f165-49db-baf0-4ee50149f178"),516,200.0f)},
                                           new MissionAssassination(typeof(BoomerangBilly),8,550,150.0f),    CLEARFORLANDING_LOOTTABLE,LocID.msnBreakthrough   ,"03_Tropical_City_Alternate"),

            new MissionInfo(LocID.msnFashionDistrict, LocID.msnFashionDistrictDescription, Level.CityArea, @"Levels\city\missions\FashionDistrict" ,1800.0f ,540.0f, new MissionGathering(ItemType.Fabric,10,600.0f),
                                                            new MissionType[1] {new MissionGathering(ItemType.Diamond,2,2115,600.0f)},
                                           new MissionAssassination(typeof(AutoCarrier),2,526,150.0f)        , FASHIONDISTRICT_LOOTTABLE,LocID.msnClearForLanding ,"03_Tropical_City") ,
         
            new MissionInfo(LocID.msnVivaLaResistance, LocID.msnVivaLaResistanceDescription, Level.CityArea, @"Levels\city\missions\VivaLaResistance",600.0f ,105.0f,new MissionRendezVous(new Guid("67068918-4458-4510-877a-d6f951d7e5b0"),496,500.0f), null,
                                           new MissionAssassination(typeof(HazmatSoldier),5,599,150.0f)     ,VIVALARESISTANCE_LOOTTABLE  ,LocID.msnClearForLanding ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnEvictionNotice, LocID.msnEvictionNoticeDescription, Level.CityArea, @"Levels\city\missions\EvictionNotice"      ,600.0f ,120.0f, new MissionExtermination("West Tower", 800.0f),  null,
                                           new MissionRescue(150.0f,5)                                    ,EVICTIONNOTICE_LOOTTABLE    ,LocID.msnVivaLaResistance  ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnRevengeRaid, LocID.msnRevengeRaidDescription, Level.CityArea, @"Levels\city\missions\RevengeRaid"               ,480.0f ,75.0f,  new MissionAssassination(typeof(Bigtank),1,538,800.0f),null,
                                           new MissionAssassination(typeof(AutoCarrier),1,525,150.0f)        , REVENGERAID_LOOTTABLE      ,LocID.msnEvictionNotice    ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnFatalInformation, LocID.msnFatalInformationDescription, Level.JunglePath, @"Levels\jungle\missions\FatalInformation",600.0f ,120.0f,new MissionRendezVous(new Guid("589721b3-a85c-40ea-ba72-2fe5ce070373"),499,600.0f), null,
                                           new MissionGathering(ItemType.Fabric,2,150.0f)                    ,FATALINFORMATION_LOOTTABLE  ,LocID.msnEvictionNotice    ,"01_Jungle") ,

            new MissionInfo(LocID.msnUnderSiege, LocID.msnUnderSiegeDescription, Level.CityArea, @"Levels\city\missions\UnderSiege"                ,300.0f  ,60.0f,  new MissionCapture(typeof(HostileCook), 1, 2326, 600.0f), null,
                                           new MissionAssassination(typeof(Animal),4,577,150.0f)            ,UNDERSIEGE_LOOTTABLE        ,LocID.msnClearForLanding   ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnBridgeFailure, LocID.msnBridgeFailureDescription, Level.JungleArea, @"Levels\jungle\missions\BridgeFailure"      ,1800.0f ,420.0f, new MissionGathering(ItemType.Wood, 10, 650.0f),
                                                                new MissionType[1] {new MissionGathering(ItemType.Polymer,4,250.0f)},
                                           new MissionGathering(ItemType.RustyPin,2,2266,150.0f)             ,BRIDGEFAILURE_LOOTTABLE     ,LocID.msnUnderSiege        ,"01_Jungle") ,

            new MissionInfo(LocID.msnJungleHunt, LocID.msnJungleHuntDescription, Level.HuntingGrounds, @"Levels\jungle\missions\JungleHunt", 600.0f ,105.0f,  new MissionAssassination(typeof(Animal),12, 518,600.0f),
                                                          new MissionType[2] {new MissionGathering(ItemType.Papaya,4,2190,150.0f), 
                                                                              new MissionGathering(ItemType.DragonFruit,4,2122,150.0f)},
                                           new MissionGathering(ItemType.BronzeCoin,1,150.0f)                 ,JUNGLEHUNT_LOOTTABLE        ,LocID.msnUnderSiege        ,"13_Hunting") ,

            new MissionInfo(LocID.msnBattleCity, LocID.msnBattleCityDescription, Level.CityArea, @"Levels\city\missions\BattleCity"                  ,600.0f  ,120.0f,  new MissionCapture(typeof(Bigtank), 1, 538, 800.0f),
                                                          new MissionType[2] {new MissionGathering(ItemType.Suitcase, 1 , 200.0f), 
                                                                              new MissionAssassination(typeof(Patrol),26, 618, 300.0f)},
                                            new MissionAssassination(typeof(ShieldGuard),3,656 ,150.0f)       ,BATTLECITY_LOOTTABLE        ,LocID.Count                ,"03_Tropical_City"),
        };

        #endregion

        #region Sgt Missions
        /////////////////////////////////////////////////////////////////
        // SGT                                                         //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] HOTDIVERSION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel,240,6), 
                                                                                                   new MissionLootItem(ItemType.Phosphorus,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                   new MissionLootItem(ItemType.StainlessSteel,120,2), 
                                                                                                   new MissionLootItem(ItemType.Rubber,120,2),
                                                                                                   new MissionLootItem(ItemType.Chromium,64,2)};

        /// <summary>
        /// Feeds msnElevatorAddiction. Corporal tables use RustyBolt where recruit and private
        /// tables use RustyPin. Here Phosphorus sits at 120/2, and StainlessSteel and Chromium
        /// share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] ELEVATORADDICTION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel,240,6), 
                                                                                                         new MissionLootItem(ItemType.Aluminum,240,4),
                                                                                                         new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                         new MissionLootItem(ItemType.Phosphorus,120,2), 
                                                                                                         new MissionLootItem(ItemType.StainlessSteel,64,2),
                                                                                                         new MissionLootItem(ItemType.Chromium,64,2)};
        
        /// <summary>
        /// Feeds msnCrystalPrison, a five-row ladder topped by Rubber, with StainlessSteel at 120/2
        /// and Phosphorus at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] CRYSTALPRISON_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Rubber,240,6), 
                                                                                                     new MissionLootItem(ItemType.Aluminum,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                     new MissionLootItem(ItemType.StainlessSteel,120,2),
                                                                                                     new MissionLootItem(ItemType.Phosphorus,64,2)};

        /// <summary>
        /// Feeds msnEngineerOfWar. Chromium is at 120/2 and StainlessSteel at 64/2, whereas
        /// CRYSTALPRISON_LOOTTABLE places StainlessSteel on the 120/2 step.
        /// </summary>
        private static readonly MissionLootItem[] ENGINEEROFWAR_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Polymer,240,6), 
                                                                                                     new MissionLootItem(ItemType.Glass,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                     new MissionLootItem(ItemType.Chromium,120,2),
                                                                                                     new MissionLootItem(ItemType.StainlessSteel,64,2)};

        /// <summary>
        /// Feeds msnEarlyPrototype. Steel and Silicon fill the 240 rows, Rubber is at 120/2 and
        /// Chromium at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] EARLYPROTOTYPE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel,240,6), 
                                                                                                     new MissionLootItem(ItemType.Silicon,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                     new MissionLootItem(ItemType.Rubber,120,2),
                                                                                                     new MissionLootItem(ItemType.Chromium,64,2)};
        /// <summary>
        /// Feeds msnFlameOn. Three rows use the middle value 240 (StainlessSteel, Phosphorus and
        /// RustyBolt), and the three part items all sit at 120/2, so no row uses 64.
        /// </summary>
        private static readonly MissionLootItem[] FLAMEON_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.StainlessSteel,240,6), 
                                                                                              new MissionLootItem(ItemType.Phosphorus,240,4),
                                                                                              new MissionLootItem(ItemType.RustyBolt,240,4),
                                                                                              new MissionLootItem(ItemType.BladeShard,120,2),
                                                                                              new MissionLootItem(ItemType.BladeIgniter,120,2),
                                                                                              new MissionLootItem(ItemType.RoboticClaw,120,2)};

        /// <summary>
        /// Feeds msnXFile. Lithium fills the 240/4 row, Rubber is at 120/2 and Tungsten ends the
        /// ladder at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] XFILE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum,240,6), 
                                                                                            new MissionLootItem(ItemType.Lithium,240,4),
                                                                                            new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                            new MissionLootItem(ItemType.Rubber,120,2),
                                                                                            new MissionLootItem(ItemType.Tungsten,64,2)};

        /// <summary>
        /// Feeds msnBaronsWarRoom. Below the RustyBolt row, BlitzhoundFang is at 120/2, and
        /// BlitzhoundPaw and IronMuzzle share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] BARONSWARROOM_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Rubber,240,6), 
                                                                                                     new MissionLootItem(ItemType.StainlessSteel,240,4),
                                                                                                     new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                     new MissionLootItem(ItemType.BlitzhoundFang,120,2), 
                                                                                                     new MissionLootItem(ItemType.BlitzhoundPaw,64,2),
                                                                                                     new MissionLootItem(ItemType.IronMuzzle,64,2)
                                                                                                    };

        /// <summary>
        /// Feeds msnAutomatedArsenal. Chromium and Lithium, the items its secondary and third
        /// objectives gather, both appear here: Lithium at 240/4 and Chromium at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] AUTOMATEDARSENAL_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum,240,6),
                                                                                                        new MissionLootItem(ItemType.Lithium,240,4),
                                                                                                        new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                        new MissionLootItem(ItemType.StainlessSteel,120,2), 
                                                                                                        new MissionLootItem(ItemType.Chromium,64,2)};

        /// <summary>
        /// Feeds msnElectricDuo. RustyBolt and BladeShard both use 120/4 and the last two rows use
        /// 120/2, so, as in FLAMEON_LOOTTABLE, no row uses 64.
        /// </summary>
        private static readonly MissionLootItem[] ELECTRICDUO_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.StainlessSteel,240,6),
                                                                                                   new MissionLootItem(ItemType.Lithium,240,4),
                                                                                                   new MissionLootItem(ItemType.RustyBolt,120,4),
                                                                                                   new MissionLootItem(ItemType.BladeShard,120,4),
                                                                                                   new MissionLootItem(ItemType.BladeCapacitor,120,2),
                                                                                                   new MissionLootItem(ItemType.RoboticClaw,120,2)};

        /// <summary>
        /// Slot 2 of MISSION_INFO, eleven entries, all with content paths under Levels\city.
        /// msnNoNegotiation uses NONEGOTIATION_LOOTTABLE, declared among the recruit tables.
        /// msnHotDiversion, msnXFile and msnElectricDuo pass LocID.Count, and the rest name
        /// msnHotDiversion, msnEngineerOfWar, msnXFile or msnBaronsWarRoom. msnNoNegotiation's
        /// secondary array pairs a MissionAssassination with a MissionRescue, so one array can mix
        /// MissionType kinds. MissionRescue takes its float first, unlike the other MissionType
        /// constructors here, which take it last.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_CORPORAL = new MissionInfo[]
        {
            new MissionInfo(LocID.msnHotDiversion, LocID.msnHotDiversionDescription, Level.CityArea, @"Levels\city\missions\HotDiversion",480.0f ,75.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.FuelTank,791,1,800.0f), 
                                        null ,new MissionRendezVous(new Guid("90ef7e33-d1c5-43e9-85e9-25478f365cef"),516,200.0f),
                                        HOTDIVERSION_LOOTTABLE ,LocID.Count, "03_Tropical_City") ,

            new MissionInfo(LocID.msnElevatorAddiction, LocID.msnElevatorAddictionDescription, Level.CityMaze, @"Levels\city\missions\ElevatorAddiction",600.0f ,90.0f, new MissionGathering(ItemType.ResearchReport,1,800.0f), 
                                        null ,new MissionInfiltrate("ExtractionZone", LocID.msnSecretObjectiveElevatorAddiction,200.0f),
                                        ELEVATORADDICTION_LOOTTABLE, LocID.msnHotDiversion, "03_Tropical_City_Alternate") ,
                                        
            new MissionInfo(LocID.msnCrystalPrison, LocID.msnCrystalPrisonDescription, Level.CityMaze, @"Levels\city\missions\CrystalPrison",1200.0f ,300.0f, new MissionRescue(500.0f,8), 
                                        null ,new MissionExtermination("Basement",200.0f),
                                        CRYSTALPRISON_LOOTTABLE, LocID.msnHotDiversion, "03_Tropical_City_Alternate") ,

            new MissionInfo(LocID.msnEngineerOfWar, LocID.msnEngineerOfWarDescription, Level.CityPath, @"Levels\city\missions\EngineerOfWar",900.0f ,180.0f,  new MissionRendezVous(new Guid("1946ed88-65d7-44af-8518-d3845ecb2401"),500,800.0f),
                new MissionType[1]{new MissionGathering(ItemType.Blueprint,1,500.0f)} ,new MissionAssassination(typeof(Snail), 9, 661, 200.0f),
                ENGINEEROFWAR_LOOTTABLE, LocID.msnHotDiversion, "03_Tropical_City_Alternate") ,

            new MissionInfo(LocID.msnEarlyPrototype, LocID.msnEarlyPrototypeDescription, Level.CityMaze, @"Levels\city\missions\EarlyPrototype", 600.0f, 90.0f, new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveEarlyPrototype, 800.0f),
                null ,  new MissionGathering(ItemType.BladeIgniter, 1, 200.0f),
                EARLYPROTOTYPE_LOOTTABLE ,LocID.msnEngineerOfWar ,"03_Tropical_City_Alternate") ,

            new MissionInfo(LocID.msnFlameOn, LocID.msnFlameOnDescription, Level.CityArea, @"Levels\city\missions\FlameOn", 720.0f, 120.0f, new MissionCapture(typeof(Exosuit),1,574, 1000.0f),
                null , new MissionAssassination(typeof(AutoCarrier), 1, 525, 200.0f),
                FLAMEON_LOOTTABLE, LocID.msnEngineerOfWar ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnXFile, LocID.msnXFileDescription, Level.CityPath, @"Levels\city\missions\XFile", 960.0f, 180.0f,new MissionGathering(ItemType.Suitcase,1,800.0f) ,
                new MissionType[1] {new MissionRescue(300.0f,4)} ,new MissionAssassination(typeof(Exosuit), 1, 568, 200.0f),
                        XFILE_LOOTTABLE ,LocID.Count ,"03_Tropical_City_Alternate") ,

            new MissionInfo(LocID.msnBaronsWarRoom, LocID.msnBaronsWarRoomDescription, Level.CityArea, @"Levels\city\missions\BaronsWarRoom", 480.0f, 75.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Transceiver, 788, 1, 800.0f), 
                        null ,new MissionAssassination(typeof(DogTank), 1, 562, 200.0f),
                        BARONSWARROOM_LOOTTABLE, LocID.msnXFile ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnNoNegotiation, LocID.msnNoNegotiationDescription, Level.CityArea, @"Levels\city\missions\NoNegotiation", 1500.0f, 360.0f, new MissionAssassination(typeof(Abductor), 8, 524, 800.0f),
                new MissionType[2]{new MissionAssassination(typeof(ShieldGuard), 4, 656, 100.0f), new MissionRescue(400.0f,12)} ,new MissionGathering(ItemType.Leather, 4, 200.0f),
                NONEGOTIATION_LOOTTABLE ,LocID.msnBaronsWarRoom ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnAutomatedArsenal, LocID.msnAutomatedArsenalDescription, Level.CityArea, @"Levels\city\missions\AutomatedArsenal", 1800.0f, 570.0f, new MissionAssassination(typeof(SentryGun), 20, 639, 800.0f),
                new MissionType[1]{new MissionGathering(ItemType.Chromium, 6, 200.0f)} ,new MissionGathering(ItemType.Lithium, 4, 200.0f),
                AUTOMATEDARSENAL_LOOTTABLE ,LocID.msnBaronsWarRoom ,"03_Tropical_City") ,
               
            new MissionInfo(LocID.msnElectricDuo, LocID.msnElectricDuoDescription, Level.CityArea, @"Levels\city\missions\ElectricDuo", 1200.0f, 225.0f, new MissionCapture(typeof(Exosuit),2,573, 1600.0f),
                null ,new MissionAssassination(typeof(AutoCarrier), 1, 525, 200.0f),
                ELECTRICDUO_LOOTTABLE ,LocID.Count ,"03_Tropical_City") ,
        };


        #endregion

        #region Sergeant Missions
        /////////////////////////////////////////////////////////////////
        // SERGEANT                                                     //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] LAWLESSMIA_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel,240,6), 
                                                                                                  new MissionLootItem(ItemType.Fiberglass,240,4),
                                                                                                  new MissionLootItem(ItemType.RustySpring,120,4),
                                                                                                  new MissionLootItem(ItemType.StainlessSteel,120,2), 
                                                                                                  new MissionLootItem(ItemType.Chromium,64,2)};

        /// <summary>
        /// Feeds msnDamIntruder. Sergeant tables switch to RustySpring. This one is the plain
        /// five-row ladder, with Fiberglass at 120/2 and Aramid at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] DAMINTRUDER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Brass, 240, 6), 
                                                                                                   new MissionLootItem(ItemType.Glass, 240, 4),
                                                                                                   new MissionLootItem(ItemType.RustySpring, 120, 4),
                                                                                                   new MissionLootItem(ItemType.Fiberglass, 120, 2), 
                                                                                                   new MissionLootItem(ItemType.Aramid, 64, 2)};

        /// <summary>
        /// Feeds msnTheFireflyers. RustySpring climbs to the second row at 240/4, and Galena, the
        /// item that entry's main objective gathers, takes 120/4.
        /// </summary>
        private static readonly MissionLootItem[] FIREFLYERS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                   new MissionLootItem(ItemType.RustySpring, 240, 4),
                                                                                                   new MissionLootItem(ItemType.Galena, 120, 4),
                                                                                                   new MissionLootItem(ItemType.Silicon, 120, 2),
                                                                                                   new MissionLootItem(ItemType.GunCatalyst, 64, 2),
                                                                                                   new MissionLootItem(ItemType.TrackPlate, 64, 2)};

        /// <summary>
        /// Feeds msnTheBlueprintScheme. It has six rows: StainlessSteel is at 120/2, and Aramid and
        /// Galena share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] BLUEPRINTSCHEME_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Aluminum, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Brass, 240, 4),
                                                                                                        new MissionLootItem(ItemType.RustySpring, 120, 4),
                                                                                                        new MissionLootItem(ItemType.StainlessSteel, 120, 2), 
                                                                                                        new MissionLootItem(ItemType.Aramid, 64, 2),
                                                                                                        new MissionLootItem(ItemType.Galena, 64, 2)};

        /// <summary>
        /// Feeds msnExplosivoExpedition. Aramid is at 120/2 here but at 64/2 in
        /// BLUEPRINTSCHEME_LOOTTABLE, while Galena is at 64/2 in both.
        /// </summary>
        private static readonly MissionLootItem[] EXPLOSIVOEXPEDITION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Polymer, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.Fabric, 240, 4),
                                                                                                           new MissionLootItem(ItemType.RustySpring, 120, 4),
                                                                                                           new MissionLootItem(ItemType.Fiberglass, 120, 2),
                                                                                                           new MissionLootItem(ItemType.Aramid, 120, 2),
                                                                                                           new MissionLootItem(ItemType.Galena, 64, 2)};

        /// <summary>
        /// Feeds msnBionicCommando, whose third objective gathers four Aramid. Aramid is also a
        /// 120/2 row here, with Lithium and BlitzhoundPaw sharing 64/2.
        /// </summary>
        private static readonly MissionLootItem[] BIONICCOMMANDO_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.Lead, 240, 4),
                                                                                                          new MissionLootItem(ItemType.RustySpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.Aramid, 120, 2), 
                                                                                                          new MissionLootItem(ItemType.Lithium, 64, 2),
                                                                                                          new MissionLootItem(ItemType.BlitzhoundPaw, 64, 2)};

        /// <summary>
        /// Feeds msnSoldierofFire and has no RustySpring row. BladeIgniter, the item its third
        /// objective gathers, sits at 64/2 beside RoboticClaw, and BlitzhoundFang holds the 120/4
        /// step.
        /// </summary>
        private static readonly MissionLootItem[] SOLDIEROFFIRE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Leather, 240, 4),
                                                                                                        new MissionLootItem(ItemType.BlitzhoundFang, 120, 4),
                                                                                                        new MissionLootItem(ItemType.BladeShard, 120, 2), 
                                                                                                        new MissionLootItem(ItemType.BladeIgniter, 64, 2),
                                                                                                        new MissionLootItem(ItemType.RoboticClaw, 64, 2)};

        /// <summary>
        /// Feeds msnShakeandBake. Phosphorus takes 120/4, which pushes RustySpring down to 120/2
        /// and leaves Galena alone at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SHAKEANDBAKE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Polymer, 240, 6), 
                                                                                                       new MissionLootItem(ItemType.Rubber, 240, 4),
                                                                                                       new MissionLootItem(ItemType.Phosphorus, 120, 4),
                                                                                                       new MissionLootItem(ItemType.RustySpring, 120, 2), 
                                                                                                       new MissionLootItem(ItemType.Galena, 64, 2)};

        /// <summary>
        /// Feeds msnResistantWanted. Every row after the first two uses 120: LeafSpring at 120/4,
        /// and GunIgniter, RustySpring and TrackPlate at 120/2. Nothing uses 64.
        /// </summary>
        private static readonly MissionLootItem[] RESISTANTWANTED_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                          new MissionLootItem(ItemType.LeafSpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.GunIgniter, 120, 2),
                                                                                                          new MissionLootItem(ItemType.RustySpring, 120, 2), 
                                                                                                          new MissionLootItem(ItemType.TrackPlate, 120, 2)};

        /// <summary>
        /// Feeds msnSewerSharks. Aramid holds the 120/4 step, RustySpring 120/2 and Silicon 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SEWERSHARKS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Chromium, 240, 6), 
                                                                                                     new MissionLootItem(ItemType.SulfuricAcid, 240, 4),
                                                                                                     new MissionLootItem(ItemType.Aramid, 120, 4),
                                                                                                     new MissionLootItem(ItemType.RustySpring, 120, 2),
                                                                                                     new MissionLootItem(ItemType.Silicon, 64, 2)};

        /// <summary>
        /// Feeds msnResistanceDoomed. It has no RustySpring row: LeafSpring takes 120/4, TitanPlate
        /// is at 120/2, and TitanCrankshaft and Aramid share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] RESISTANCEDOOMED_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                           new MissionLootItem(ItemType.LeafSpring, 120, 4),
                                                                                                           new MissionLootItem(ItemType.TitanPlate, 120, 2),
                                                                                                           new MissionLootItem(ItemType.TitanCrankshaft, 64, 2),
                                                                                                           new MissionLootItem(ItemType.Aramid, 64, 2)};
        /// <summary>
        /// Slot 3 of MISSION_INFO, eleven entries split between Levels\city and Levels\dam content
        /// paths. msnLawlessMIA, msnDamIntruder, msnShakeandBake and msnResistanceDoomed pass
        /// LocID.Count. The dam entries link back to msnDamIntruder or msnTheBlueprintScheme, and
        /// the city entries link msnResistantWanted to msnShakeandBake and msnSewerSharks to
        /// msnResistantWanted. msnTheFireflyers' secondary array mixes a MissionSabotage and a
        /// MissionAssassination.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_SERGEANT = new MissionInfo[]
        {
            new MissionInfo(LocID.msnLawlessMIA, LocID.msnLawlessMIADescription, Level.CityArea, @"Levels\city\missions\LawlessMIA", 600.0f, 105.0f, new MissionRescue(1250.0f,1), 
                        new MissionType[1]{new MissionGathering(ItemType.Fiberglass,4,250.0f)} ,new MissionAssassination(typeof(AutoCarrier),2,526,250.0f),
                        LAWLESSMIA_LOOTTABLE, LocID.Count, "03_Tropical_City") ,
            
            new MissionInfo(LocID.msnDamIntruder, LocID.msnDamIntruderDescription, Level.DamPath, @"Levels\dam\missions\DamIntruder", 900.0f, 165.0f,new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveDamIntruder, 1300.0f) ,
                null ,new MissionGathering(ItemType.TitanPlate, 1, 250.0f),
                DAMINTRUDER_LOOTTABLE, LocID.Count, "04_Dam_Alternate") ,

            new MissionInfo(LocID.msnTheFireflyers, LocID.msnTheFireflyersDescription, Level.DamArea, @"Levels\dam\missions\TheFireflyers", 1800.0f, 660.0f,new MissionGathering(ItemType.Galena, 8, 1000.0f) ,
                new MissionType[2]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.HEATMissile,793, 4, 600.0f), 
                new MissionAssassination(typeof(Bigtank), 1, 540, 500.0f)} , new MissionAssassination(typeof(AutoCarrier),2,526,250.0f),
                FIREFLYERS_LOOTTABLE, LocID.msnDamIntruder, "04_Dam") ,

             new MissionInfo(LocID.msnTheBlueprintScheme, LocID.msnTheBlueprintSchemeDescription, Level.DamArea, @"Levels\dam\missions\BlueprintScheme", 1200.0f, 210.0f,new MissionGathering(ItemType.Blueprint,1,1000.0f) ,
                new MissionType[1]{new MissionExtermination("East Wing", 800.0f)} ,new MissionAssassination(typeof(Patrol), 12, 620, 250.0f),
                BLUEPRINTSCHEME_LOOTTABLE, LocID.msnDamIntruder, "04_Dam") ,

            new MissionInfo(LocID.msnExplosivoExpedition, LocID.msnExplosivoExpeditionDescription, Level.DamArea, @"Levels\dam\missions\ExplosivoExpedition", 720.0f, 120.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Storage,794,1,1500.0f) ,
                null ,new MissionAssassination(typeof(Bomber), 5, 548, 250.0f),
                EXPLOSIVOEXPEDITION_LOOTTABLE, LocID.msnTheBlueprintScheme, "04_Dam") ,

            new MissionInfo(LocID.msnBionicCommando, LocID.msnBionicCommandoDescription, Level.DamArea, @"Levels\dam\missions\BionicCommando", 1200.0f, 285.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Reactor, 795, 1, 800.0f) ,
                new MissionType[2]{new MissionAssassination(typeof(Patrol), 26, 620, 400.0f),new MissionAssassination(typeof(DogTank), 1, 562, 800.0f)} ,new MissionGathering(ItemType.Aramid, 4, 250.0f),
                BIONICCOMMANDO_LOOTTABLE, LocID.msnTheBlueprintScheme, "04_Dam") ,

            new MissionInfo(LocID.msnSoldierofFire, LocID.msnSoldierofFireDescription, Level.DamPath, @"Levels\dam\missions\SoldierOfFire", 1200.0f, 210.0f, new MissionAssassination(typeof(Exosuit),1,574, 1000.0f) ,
                new MissionType[2]{new MissionAssassination(typeof(DogTank), 1, 562, 1000.0f),new MissionRendezVous(new Guid("d4f2a0f3-22db-4403-be85-37a417682247"), 516, 300.0f)} ,
                new MissionGathering(ItemType.BladeIgniter,1,250.0f), SOLDIEROFFIRE_LOOTTABLE, LocID.msnDamIntruder, "04_Dam_Alternate") ,

            new MissionInfo(LocID.msnShakeandBake, LocID.msnShakeandBakeDescription, Level.CityArea, @"Levels\city\missions\ShakeAndBake", 1200.0f, 240.0f, new MissionAssassination(typeof(Patrol), 20, 623, 800.0f), 
                new MissionType[2]{new MissionAssassination(typeof(Guard), 6, 594, 600.0f), new MissionAssassination(typeof(ShieldGuard), 4, 658, 600.0f)},
                new MissionGathering(ItemType.TrackPlate, 1, 250.0f) ,SHAKEANDBAKE_LOOTTABLE ,LocID.Count ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnResistantWanted, LocID.msnResistantWantedDescription, Level.CityArea, @"Levels\city\missions\ResistantWanted", 600.0f ,105.0f, new MissionCapture(typeof(Bigtank), 1, 543, 1600.0f),
                null ,new MissionAssassination(typeof(ShieldGuard), 4, 658, 250.0f) ,RESISTANTWANTED_LOOTTABLE ,LocID.msnShakeandBake ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnSewerSharks, LocID.msnSewerSharksDescription, Level.CityArea, @"Levels\city\missions\SewerSharks", 600.0f, 105.0f, new MissionExtermination("Sewers", 1000.0f),
                new MissionType[1]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Transceiver, 797, 1, 800.0f)} ,
                new MissionAssassination(typeof(AutoCarrier),2,528,250.0f) ,SEWERSHARKS_LOOTTABLE ,LocID.msnResistantWanted ,"03_Tropical_City") ,

            new MissionInfo(LocID.msnResistanceDoomed, LocID.msnResistanceDoomedDescription, Level.CityArea, @"Levels\city\missions\ResistanceDoomed", 600.0f, 120.0f, new MissionAssassination(typeof(WarDroid),1,671,2100.0f),
                null ,new MissionGathering(ItemType.Polymer,3, 250.0f) ,RESISTANCEDOOMED_LOOTTABLE ,LocID.Count ,"03_Tropical_City") ,
        };

        #endregion

        #region Lieutenant Missions
        /////////////////////////////////////////////////////////////////
        // LIEUTENANT                                                   //
        /////////////////////////////////////////////////////////////////


        private static readonly MissionLootItem[] BATTERYCAMP_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                   new MissionLootItem(ItemType.Wood, 240, 4),
                                                                                                   new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                   new MissionLootItem(ItemType.Ceramic, 120, 2), 
                                                                                                   new MissionLootItem(ItemType.IronMuzzle, 64, 2),
                                                                                                   new MissionLootItem(ItemType.BlitzhoundPaw, 64, 2)};

        /// <summary>
        /// Feeds msnUnderneaththeGreen. Lieutenant tables use RegularPin. Here Amber is at 120/2,
        /// and TitanPlate and TitanCrankshaft share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] UNDERNEATHTHEGREEN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityBrass, 240, 6), 
                                                                                                             new MissionLootItem(ItemType.Wood, 240, 4),
                                                                                                             new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                             new MissionLootItem(ItemType.Amber, 120, 2), 
                                                                                                             new MissionLootItem(ItemType.TitanPlate, 64, 2),
                                                                                                             new MissionLootItem(ItemType.TitanCrankshaft, 64, 2)};

        /// <summary>
        /// Feeds msnTheJungleHeist. It holds QualityAluminum, which that entry's main objective
        /// gathers, as its 240/6 row, plus plain Steel at 120/2. BladeShard and RoboticClaw share
        /// 64/2.
        /// </summary>
        private static readonly MissionLootItem[] JUNGLEHEIST_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240,6), 
                                                                                                       new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                       new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                       new MissionLootItem(ItemType.Steel, 120, 2),
                                                                                                       new MissionLootItem(ItemType.BladeShard, 64, 2),
                                                                                                       new MissionLootItem(ItemType.RoboticClaw, 64, 2)};

        /// <summary>
        /// Feeds msnTheTinManRecovery. BladeShard is at 120/2, and BladeCatalyst and RoboticClaw
        /// share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] TINMANRECOVERY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                        new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                        new MissionLootItem(ItemType.BladeShard, 120, 2), 
                                                                                                        new MissionLootItem(ItemType.BladeCatalyst, 64, 2),
                                                                                                        new MissionLootItem(ItemType.RoboticClaw, 64, 2)};

        /// <summary>
        /// Feeds msnArmoredGuardians. It has neither a RegularPin row nor a base material:
        /// LeafSpring and TrackPlate fill the 240 rows and four Gun parts fill the rest.
        /// </summary>
        private static readonly MissionLootItem[] ARMOREDGUARDIANS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.LeafSpring, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.TrackPlate, 240, 4),
                                                                                                           new MissionLootItem(ItemType.GunCatalyst, 120, 4),
                                                                                                           new MissionLootItem(ItemType.GunIgniter, 120, 2),
                                                                                                           new MissionLootItem(ItemType.GunCapacitor, 64, 2),
                                                                                                           new MissionLootItem(ItemType.GunCryocooler, 64, 2)};

        /// <summary>
        /// Feeds msnPowerhouseAlpha. QualityAluminum and plain Aluminum both appear, at 240/6 and
        /// 240/4. QualityBrass closes the table at 64/2 beside Ceramic, the item the third
        /// objective gathers.
        /// </summary>
        private static readonly MissionLootItem[] POWERHOUSEALPHA_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.Aluminum, 240, 4),
                                                                                                          new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                          new MissionLootItem(ItemType.Lithium, 120, 2), 
                                                                                                          new MissionLootItem(ItemType.Ceramic, 64, 2),
                                                                                                          new MissionLootItem(ItemType.QualityBrass, 64, 2)};

        /// <summary>
        /// Feeds msnResistanceRescue. RegularPin is raised to 240/4, so three rows share the middle
        /// value 240, and Ceramic alone sits at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] RESISTANCERESCUE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityBrass, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.Glass, 240, 4),
                                                                                                           new MissionLootItem(ItemType.RegularPin, 240, 4),
                                                                                                           new MissionLootItem(ItemType.Amber, 120, 2), 
                                                                                                           new MissionLootItem(ItemType.Ceramic, 64, 2)};

        /// <summary>
        /// Feeds msnMineshaft, whose main objective gathers five Diamond. Diamond also appears here
        /// at 64/2 beside Feather, and ScarletPelt is at 120/2.
        /// </summary>
        private static readonly MissionLootItem[] MINESHAFT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityBrass, 240, 6), 
                                                                                                   new MissionLootItem(ItemType.Bone, 240, 4),
                                                                                                   new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                   new MissionLootItem(ItemType.ScarletPelt, 120, 2), 
                                                                                                   new MissionLootItem(ItemType.Feather, 64, 2), 
                                                                                                   new MissionLootItem(ItemType.Diamond, 64, 2)};

        /// <summary>
        /// Feeds msnElectricalShutdown. It has no RegularPin row: Ceramic holds 120/4, and the last
        /// three rows (Nitrogen, RoboticClaw and BladeCapacitor) all use 120/2.
        /// </summary>
        private static readonly MissionLootItem[] ELECTRICALSHUTDOWN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                             new MissionLootItem(ItemType.Lithium, 240, 4),
                                                                                                             new MissionLootItem(ItemType.Ceramic, 120, 4),
                                                                                                             new MissionLootItem(ItemType.Nitrogen, 120, 2), 
                                                                                                             new MissionLootItem(ItemType.RoboticClaw, 120, 2),
                                                                                                             new MissionLootItem(ItemType.BladeCapacitor, 120, 2)};

        /// <summary>
        /// Feeds msnHarvestoftheTitan. Like ELECTRICALSHUTDOWN_LOOTTABLE, it has no pin row and its
        /// last three rows all use 120/2. QualityAluminum, which the secondary objective gathers,
        /// tops the table.
        /// </summary>
        private static readonly MissionLootItem[] HARVESTOFTHETITAN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                            new MissionLootItem(ItemType.Aluminum, 240, 4),
                                                                                                            new MissionLootItem(ItemType.Ceramic, 120, 4),
                                                                                                            new MissionLootItem(ItemType.Aramid, 120, 2), 
                                                                                                            new MissionLootItem(ItemType.TitanPlate, 120, 2),
                                                                                                            new MissionLootItem(ItemType.TitanCrankshaft, 120, 2)};

        /// <summary>
        /// Feeds msnTheGuardDog, whose third objective gathers QualityBrass, the 240/4 row here.
        /// RubyRod is at 120/2, and RubyEye and SapphireCore share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THEGUARDDOG_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                     new MissionLootItem(ItemType.QualityBrass, 240, 4),
                                                                                                     new MissionLootItem(ItemType.RegularPin, 120, 4),
                                                                                                     new MissionLootItem(ItemType.RubyRod, 120, 2),
                                                                                                     new MissionLootItem(ItemType.RubyEye, 64, 2),
                                                                                                     new MissionLootItem(ItemType.SapphireCore, 64, 2)};
        /// <summary>
        /// Slot 4 of MISSION_INFO, eleven entries. msnResistanceRescue names msnBridgeFailure from
        /// MISSIONS_PRIVATE, and msnMineshaft names msnResistanceRescue in turn. The jungle links
        /// run from msnBatteryCamp to msnUnderneaththeGreen, which both msnTheJungleHeist and
        /// msnArmoredGuardians name; msnTheTinManRecovery and msnPowerhouseAlpha follow those two.
        /// msnBatteryCamp, msnElectricalShutdown, msnHarvestoftheTitan and msnTheGuardDog pass
        /// LocID.Count. Several objectives pass 2474 or 2115 as their third argument in more than
        /// one entry.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_LIEUTENANT = new MissionInfo[]
        {
            new MissionInfo(LocID.msnBatteryCamp, LocID.msnBatteryCampDescription, Level.JungleArea, @"Levels\jungle\missions\BatteryCamp" ,1200.0f ,225.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Generator,798,1,1400.0f),
                new MissionType[1]{new MissionAssassination(typeof(DogTank),1,562,1000.0f)} , new MissionRendezVous(new Guid("3bcd0871-875a-4b9e-8d91-1dd99620d6b4"),2474,300.0f),
                BATTERYCAMP_LOOTTABLE ,LocID.Count , "01_Jungle") ,
            
            new MissionInfo(LocID.msnUnderneaththeGreen, LocID.msnUnderneaththeGreenDescription, Level.JunglePath, @"Levels\jungle\missions\UnderneathTheGreen", 1200.0f ,225.0f, new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveUnderneathTheGreen,1400.0f),
                new MissionType[1]{new MissionCapture(typeof(WarDroid),1,671,1000.0f)} ,new MissionAssassination(typeof(Miner),3,613,300.0f),
                UNDERNEATHTHEGREEN_LOOTTABLE ,LocID.msnBatteryCamp , "01_Jungle") ,

            new MissionInfo(LocID.msnTheJungleHeist, LocID.msnTheJungleHeistDescription, Level.JungleMaze, @"Levels\jungle\missions\TheJungleHeist", 1800.0f ,465.0f,new MissionGathering(ItemType.QualityAluminum, 10 ,1400.0f),
                new MissionType[2]{new MissionCapture(typeof(Exosuit),2,569, 1000.0f), new MissionGathering(ItemType.Ceramic, 2, 600.0f)} , new MissionGathering(ItemType.Diamond, 2, 2115, 600.0f),
                JUNGLEHEIST_LOOTTABLE ,LocID.msnUnderneaththeGreen , "01_Jungle_Alternate") ,

             new MissionInfo(LocID.msnTheTinManRecovery, LocID.msnTheTinManRecoveryDescription, Level.JungleMaze, @"Levels\jungle\missions\TinManRecovery", 1200.0f ,285.0f,new MissionSabotage(typeof(BreakableObject), BreakableObjectType.BrokenSteelSoldier,799,1,1500.0f) ,
                new MissionType[1]{new MissionAssassination(typeof(Exosuit),1,570,1200.0f)} , new MissionGathering(ItemType.GoldCoin, 1, 300.0f),
                TINMANRECOVERY_LOOTTABLE ,LocID.msnTheJungleHeist , "01_Jungle_Alternate") ,

             new MissionInfo(LocID.msnArmoredGuardians, LocID.msnArmoredGuardiansDescription, Level.JunglePath, @"Levels\jungle\missions\ArmoredGuardians", 1200.0f ,285.0f,new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveArmoredGuardians, 1400.0f) ,
                new MissionType[1]{new MissionAssassination(typeof(Bigtank),4,539,1400.0f)} , new MissionGathering(ItemType.Tusk, 1, 300.0f),
                ARMOREDGUARDIANS_LOOTTABLE ,LocID.msnUnderneaththeGreen , "01_Jungle") ,

             new MissionInfo(LocID.msnPowerhouseAlpha, LocID.msnPowerhouseAlphaDescription, Level.DamMaze, @"Levels\dam\missions\PowerhouseAlpha", 300.0f ,60.0f,new MissionInfiltrate("ExtractionZone", LocID.msnObjectivePowerhouseAlpha, 2600.0f) ,
                null , new MissionGathering(ItemType.Ceramic, 2, 300.0f),
                POWERHOUSEALPHA_LOOTTABLE ,LocID.msnArmoredGuardians , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnResistanceRescue, LocID.msnResistanceRescueDescription, Level.JunglePath, @"Levels\jungle\missions\ResistanceRescue", 120.0f ,80.0f,new MissionRescue(1100.0f,1) ,
                new MissionType[1]{new MissionAssassination(typeof(Pikeman),1,624,1100.0f)} , new MissionGathering(ItemType.TitanPlate, 1, 300.0f),
                RESISTANCERESCUE_LOOTTABLE ,LocID.msnBridgeFailure , "01_Jungle") ,

             new MissionInfo(LocID.msnMineshaft, LocID.msnMineshaftDescription, Level.JungleMaze, @"Levels\jungle\missions\Mineshaft", 1500.0f ,285.0f,new MissionGathering(ItemType.Diamond, 5, 2115, 2200.0f) ,
                null , new MissionAssassination(typeof(AutoCarrier),2,528,300.0f),
                MINESHAFT_LOOTTABLE ,LocID.msnResistanceRescue , "01_Jungle_Alternate") ,

             new MissionInfo(LocID.msnElectricalShutdown, LocID.msnElectricalShutdownDescription, Level.DamPath, @"Levels\dam\missions\ElectricalShutdown", 900.0f ,180.0f,new MissionCapture(typeof(Exosuit),1,572, 1400.0f) ,
                new MissionType[1]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Transceiver,788, 1, 1000.0f)} , new MissionRendezVous(new Guid("302b00ee-c84c-4137-9afb-a29a3d5e701e"), 2474, 300.0f),
                ELECTRICALSHUTDOWN_LOOTTABLE ,LocID.Count , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnHarvestoftheTitan, LocID.msnHarvestoftheTitanDescription, Level.DamArea, @"Levels\dam\missions\HarvestOfTheTitan", 1200.0f ,240.0f,new MissionCapture(typeof(WarDroid),1,671, 1400.0f) ,
                new MissionType[1]{new MissionGathering(ItemType.QualityAluminum, 10, 1000.0f)} , new MissionGathering(ItemType.BladeShard, 2, 2083, 300.0f),
                HARVESTOFTHETITAN_LOOTTABLE ,LocID.Count , "04_Dam") ,

             new MissionInfo(LocID.msnTheGuardDog, LocID.msnTheGuardDogDescription, Level.DamArea, @"Levels\dam\missions\TheGuardDog", 900.0f ,165.0f,
                new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Barricade,786, 1, 1400.0f) , new MissionType[1]{new MissionAssassination(typeof(MunsterLander),1,615, 1400.0f)} , 
                new MissionGathering(ItemType.QualityBrass, 3, 300.0f), THEGUARDDOG_LOOTTABLE ,LocID.Count , "04_Dam") ,
        };


        #endregion

        #region Captain Missions
        /////////////////////////////////////////////////////////////////
        // CAPTAIN                                                      //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] TRIBUTECAVE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                  new MissionLootItem(ItemType.Polymer, 240, 4),
                                                                                                  new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                  new MissionLootItem(ItemType.QualityFabric, 120, 4),
                                                                                                  new MissionLootItem(ItemType.Lithium, 120, 2),
                                                                                                  new MissionLootItem(ItemType.Ceramic, 64, 2)};
        
        /// <summary>
        /// Feeds msnInDaHouse. Captain tables use RegularBolt. Here Lithium is at 120/2, and
        /// Silicon and Ceramic share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] INDAHOUSE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                  new MissionLootItem(ItemType.Polymer, 240, 4),
                                                                                                  new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                  new MissionLootItem(ItemType.Lithium, 120, 2),
                                                                                                  new MissionLootItem(ItemType.Silicon, 64, 2),
                                                                                                  new MissionLootItem(ItemType.Ceramic, 64, 2)};

        /// <summary>
        /// Feeds msnRushnRetrieve. QualityWood and QualityLead fill the 240 rows, Lithium is at
        /// 120/2 and Tungsten ends the table at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] RUSHNRETRIEVE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                     new MissionLootItem(ItemType.QualityLead, 240, 4),
                                                                                                     new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                     new MissionLootItem(ItemType.Lithium, 120, 2),
                                                                                                     new MissionLootItem(ItemType.Tungsten, 64, 2)};

        /// <summary>
        /// Feeds msnTheThinktank, a five-row ladder with QualityFabric on top, Lithium at 120/2 and
        /// Ceramic at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THETHINKTANK_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityFabric, 240, 6), 
                                                                                                     new MissionLootItem(ItemType.Rubber, 240, 4),
                                                                                                     new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                     new MissionLootItem(ItemType.Lithium, 120, 2),
                                                                                                     new MissionLootItem(ItemType.Ceramic, 64, 2)};
        
        /// <summary>
        /// Feeds msnSteelSoldierSmash. It has no RegularBolt row: Polymer takes the 120/4 step
        /// instead, Ceramic is at 120/2, and RoboticClaw ends the table at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] STEELSOLIDERSMASH_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.Rubber, 240, 4),
                                                                                                           new MissionLootItem(ItemType.Polymer, 120, 4),
                                                                                                           new MissionLootItem(ItemType.Ceramic, 120, 2),
                                                                                                           new MissionLootItem(ItemType.RoboticClaw, 64, 2)};

        /// <summary>
        /// Feeds msnExtractionPrime. Its lower three rows (RegularBolt 120/4, Galena 120/2 and
        /// Lithium 64/2) are repeated exactly in DOOMSDAYDOCUMENTS_LOOTTABLE.
        /// </summary>
        private static readonly MissionLootItem[] EXTRACTIONPRIME_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.Fiberglass, 240, 4),
                                                                                                          new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                          new MissionLootItem(ItemType.Galena, 120, 2),
                                                                                                          new MissionLootItem(ItemType.Lithium, 64, 2)};

        /// <summary>
        /// Feeds msnDoomsdayDocuments and differs from EXTRACTIONPRIME_LOOTTABLE only in its two
        /// 240 rows, Copper and QualityFabric. Both consuming entries name msnTheThinktank.
        /// </summary>
        private static readonly MissionLootItem[] DOOMSDAYDOCUMENTS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Copper, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.QualityFabric, 240, 4),
                                                                                                           new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                           new MissionLootItem(ItemType.Galena, 120, 2),
                                                                                                           new MissionLootItem(ItemType.Lithium, 64, 2)};

        /// <summary>
        /// Feeds msnOperationLightsOut. BladeTooth, MegaRotor and FuelCell recur in
        /// TURBOMACHINES_LOOTTABLE; here they step 120/2, 64/2, 64/2, and there 120/4, 120/2,
        /// 120/2. The main objectives of both consuming entries pass typeof(MegaLooper).
        /// </summary>
        private static readonly MissionLootItem[] OPERATIONLIGHTSOUT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                            new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                            new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                            new MissionLootItem(ItemType.BladeTooth, 120, 2),
                                                                                                            new MissionLootItem(ItemType.MegaRotor, 64, 2),
                                                                                                            new MissionLootItem(ItemType.FuelCell, 64, 2)};

        /// <summary>
        /// Feeds msnTheKeroseneCrush. BladeShard is at 120/2, and RoboticClaw and Ceramic share
        /// 64/2.
        /// </summary>
        private static readonly MissionLootItem[] KEROSENECRUSH_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.StainlessSteel, 240, 4),
                                                                                                        new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                        new MissionLootItem(ItemType.BladeShard, 120, 2),
                                                                                                        new MissionLootItem(ItemType.RoboticClaw, 64, 2),
                                                                                                        new MissionLootItem(ItemType.Ceramic, 64, 2)};
        
        /// <summary>
        /// Feeds msnTheWarConvoy, whose secondary objective gathers ten QualityLead, the 240/4 row
        /// here. TitanPlate is at 120/2, and TitanCrankshaft and Phosphorus share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THEWARCONVOY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Copper, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.QualityLead, 240, 4),
                                                                                                      new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                      new MissionLootItem(ItemType.TitanPlate, 120, 2),
                                                                                                      new MissionLootItem(ItemType.TitanCrankshaft, 64, 2),
                                                                                                      new MissionLootItem(ItemType.Phosphorus, 64, 2)};

        /// <summary>
        /// Feeds msnUnitZero. Silicon is at 120/2, and Ceramic and DoomsdayPlate share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] UNITZERO_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                 new MissionLootItem(ItemType.QualityFabric, 240, 4),
                                                                                                 new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                 new MissionLootItem(ItemType.Silicon, 120, 2),
                                                                                                 new MissionLootItem(ItemType.Ceramic, 64, 2),
                                                                                                 new MissionLootItem(ItemType.DoomsdayPlate, 64, 2)};

        /// <summary>
        /// Feeds msnTheBaronBattle. DoomsdayPlate, DoomsdayPod and Afterburner reappear in
        /// HELLISHHARRIER_LOOTTABLE with larger numbers, and the main objectives of both consuming
        /// entries pass typeof(Harrier).
        /// </summary>
        private static readonly MissionLootItem[] BARONBATTLE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.Ceramic, 240, 4),
                                                                                                      new MissionLootItem(ItemType.RegularBolt, 120, 4),
                                                                                                      new MissionLootItem(ItemType.DoomsdayPlate, 120, 2),
                                                                                                      new MissionLootItem(ItemType.DoomsdayPod, 64, 2),
                                                                                                      new MissionLootItem(ItemType.Afterburner, 64, 2)};
        /// <summary>
        /// Slot 5 of MISSION_INFO with twelve entries, so indices here run 0 to 11 where the first
        /// five ranks stop at 10. msnTributeCave names msnMineshaft from MISSIONS_LIEUTENANT.
        /// msnSteelSoldierSmash stands apart: it uses Level.DamSteelSoldier, a content path outside
        /// the missions folder, and a secondary MissionSabotage. msnExtractionPrime and
        /// msnDoomsdayDocuments name msnTheThinktank, three entries name msnDoomsdayDocuments, and
        /// msnUnitZero names msnTheWarConvoy.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_CAPTAIN = new MissionInfo[]
        {
            new MissionInfo(LocID.msnTributeCave, LocID.msnTributeCaveDescription, Level.DamArea, @"Levels\dam\missions\TributeCave", 1800.0f ,600.0f, new MissionGathering(ItemType.RegularBolt, 5, 2242, 1800.0f), 
                        new MissionType[1]{new MissionGathering(ItemType.QualityAluminum, 8, 1200.0f)} , new MissionAssassination(typeof(AutoCarrier),2,530,350.0f),
                        TRIBUTECAVE_LOOTTABLE, LocID.msnMineshaft , "04_Dam") ,
            
            new MissionInfo(LocID.msnInDaHouse, LocID.msnInDaHouseDescription, Level.DamPath, @"Levels\dam\missions\InDaHouse", 1200.0f ,225.0f,
                new MissionExtermination("East Tunnel", 2800.0f) , null, 
                new MissionGathering(ItemType.BlitzhoundFang, 1, 350.0f),
                INDAHOUSE_LOOTTABLE ,LocID.Count, "04_Dam_Alternate") ,

            new MissionInfo(LocID.msnRushnRetrieve, LocID.msnRushnRetrieveDescription, Level.DamPath, @"Levels\dam\missions\RushNRetrieve", 270.0f ,165.0f,
                new MissionRendezVous(new Guid("d60548ba-2c6a-4884-9585-cd94c6d1a0cd"),506, 2800.0f) , null , new MissionAssassination(typeof(Bomber),6,548,350.0f),
                RUSHNRETRIEVE_LOOTTABLE ,LocID.Count , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnTheThinktank, LocID.msnTheThinktankDescription, Level.DamMaze, @"Levels\dam\missions\TheThinktank", 1500.0f ,315.0f,
                new MissionRescue(2800.0f,6) , null ,new MissionGathering(ItemType.TitanCrankshaft, 1, 350.0f),
                THETHINKTANK_LOOTTABLE ,LocID.Count , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnSteelSoldierSmash, LocID.msnSteelSoldierSmashDescription, Level.DamSteelSoldier, @"Levels\dam\DamSpecial", 900.0f ,360.0f,
                 new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Reactor,795,1,2800.0f) , new MissionType[1]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Generator,4039,4,1000.0f)} ,
                new MissionAssassination(typeof(Exosuit),1,571,450.0f), STEELSOLIDERSMASH_LOOTTABLE ,LocID.msnInDaHouse , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnExtractionPrime, LocID.msnExtractionPrimeDescription, Level.DamMaze, @"Levels\dam\missions\ExtractionPrime", 300.0f ,210.0f,
                 new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveExtractionPrime, 3000.0f) , null ,
                 new MissionAssassination(typeof(Actor.Ghost),7,585,350.0f),
                EXTRACTIONPRIME_LOOTTABLE ,LocID.msnTheThinktank , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnDoomsdayDocuments, LocID.msnDoomsdayDocumentsDescription, Level.DamMaze, @"Levels\dam\missions\DoomsdayDocuments", 240.0f ,165.0f,
                 new MissionGathering(ItemType.Blueprint,1,3000.0f) , null ,
                 new MissionAssassination(typeof(Electrocutioneer),2,566,350.0f),
                DOOMSDAYDOCUMENTS_LOOTTABLE , LocID.msnTheThinktank , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnOperationLightsOut, LocID.msnOperationLightsOutDescription, Level.DamArea, @"Levels\dam\missions\OperationLightsOut", 1500.0f ,315.0f,
                new MissionAssassination(typeof(MegaLooper),2,608,3200.0f) , null ,new MissionAssassination(typeof(Snail),6,661,350.0f),
                OPERATIONLIGHTSOUT_LOOTTABLE , LocID.msnDoomsdayDocuments , "04_Dam") ,

             new MissionInfo(LocID.msnTheKeroseneCrush, LocID.msnTheKeroseneCrushDescription, Level.DamMaze, @"Levels\dam\missions\KeroseneCrush", 1200.0f ,240.0f,
                new MissionSabotage(typeof(BreakableObject), BreakableObjectType.FuelTank,800,1,1400.0f) ,
                new MissionType[2]{new MissionAssassination(typeof(Exosuit),1,568,800.0f),new MissionRescue(1000.0f,4)} ,
                new MissionAssassination(typeof(SentryGun),4,647,350.0f), KEROSENECRUSH_LOOTTABLE , LocID.msnDoomsdayDocuments , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnTheWarConvoy, LocID.msnTheWarConvoyDescription, Level.DamArea, @"Levels\dam\missions\TheWarConvoy", 1800.0f ,585.0f,
                new MissionAssassination(typeof(WarDroid),2,672,2000.0f) , new MissionType[1]{new MissionGathering(ItemType.QualityLead, 10, 1200.0f)} ,
                new MissionGathering(ItemType.Ceramic, 5, 350.0f), THEWARCONVOY_LOOTTABLE , LocID.msnDoomsdayDocuments , "04_Dam") ,

             new MissionInfo(LocID.msnUnitZero, LocID.msnUnitZeroDescription, Level.DamMaze, @"Levels\dam\missions\UnitZero", 1200.0f ,255.0f,
                new MissionSabotage(typeof(BreakableObject), BreakableObjectType.DoomsdayPrototype,801,1,2200.0f) , new MissionType[1]{new MissionAssassination(typeof(MunsterLander),1,615,1200.0f)} ,
                new MissionGathering(ItemType.GunCapacitor, 1, 350.0f), UNITZERO_LOOTTABLE , LocID.msnTheWarConvoy , "04_Dam_Alternate") ,

             new MissionInfo(LocID.msnTheBaronBattle, LocID.msnTheBaronBattleDescription, Level.DamArea, @"Levels\dam\missions\TheBaronBattle", 900.0f ,165.0f,
                new MissionAssassination(typeof(Harrier),1,595,3400.0f) , null , new MissionAssassination(typeof(GrenadeGordon),5,590,350.0f),
                BARONBATTLE_LOOTTABLE , LocID.Count , "04_Dam") ,
        };
      

        #endregion
        #region Major Missions
        /////////////////////////////////////////////////////////////////
        // MAJOR                                                       //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] THEHOLYGLADES_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.QualityFabric, 240, 4),
                                                                                                      new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                      new MissionLootItem(ItemType.QualityCopper, 120, 2),
                                                                                                      new MissionLootItem(ItemType.MediumMeat, 64, 2),
                                                                                                      new MissionLootItem(ItemType.Tusk, 64, 2)};

        /// <summary>
        /// Major tables use RegularSpring. Feeds msnTotheOldTemple: QualityCopper and Guano share
        /// 120/2, and DepletedUranium is at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] TOTHEOLDTEMPLE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Bone, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Ceramic, 240, 4),
                                                                                                        new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualityCopper, 120, 2),
                                                                                                        new MissionLootItem(ItemType.Guano, 120, 2),
                                                                                                        new MissionLootItem(ItemType.DepletedUranium, 64, 2)};

        /// <summary>
        /// Feeds msnTheStoneGate. QualityCopper and Titanium share 120/2, and DepletedUranium
        /// closes it at 64/2, as in TOTHEOLDTEMPLE_LOOTTABLE and HIDDENKNOWLEDGE_LOOTTABLE.
        /// </summary>
        private static readonly MissionLootItem[] THESTONEGATE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityBrass, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.Pelt, 240, 4),
                                                                                                      new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                      new MissionLootItem(ItemType.QualityCopper, 120, 2),
                                                                                                      new MissionLootItem(ItemType.Titanium, 120, 2),
                                                                                                      new MissionLootItem(ItemType.DepletedUranium, 64, 2)};

        /// <summary>
        /// Feeds msnTreasureTrove and has no RegularSpring row. QualityCopper heads four coin and
        /// jewellery rows, and SilverCoin, GoldCoin and BronzeCoin all match items gathered by the
        /// entry's main and secondary objectives.
        /// </summary>
        private static readonly MissionLootItem[] TREASURETROVE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityCopper, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.BronzeCoin, 240, 4),
                                                                                                      new MissionLootItem(ItemType.SilverCoin, 120, 4),
                                                                                                      new MissionLootItem(ItemType.GoldCoin, 120, 2),
                                                                                                      new MissionLootItem(ItemType.SilverBracelet, 64, 2)};

        /// <summary>
        /// Feeds msnHiddenKnowledge. Titanium takes the 120/4 step, so RegularSpring and
        /// QualityCopper share 120/2.
        /// </summary>
        private static readonly MissionLootItem[] HIDDENKNOWLEDGE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                         new MissionLootItem(ItemType.Phosphorus, 240, 4),
                                                                                                         new MissionLootItem(ItemType.Titanium, 120, 4),
                                                                                                         new MissionLootItem(ItemType.RegularSpring, 120, 2),
                                                                                                         new MissionLootItem(ItemType.QualityCopper, 120, 2),
                                                                                                         new MissionLootItem(ItemType.DepletedUranium, 64, 2)};

        /// <summary>
        /// Feeds msnCryptKeeper, a five-row ladder with Titanium at 120/2 and Galena at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] CRYPTKEEPER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Fiberglass, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.QualityWood, 240, 4),
                                                                                                      new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                      new MissionLootItem(ItemType.Titanium, 120, 2),
                                                                                                      new MissionLootItem(ItemType.Galena, 64, 2)};

        /// <summary>
        /// Feeds msnTitanTantrum. It has no spring row: Aramid holds 120/4, and the last three rows
        /// (TitanPlate, TitanCrankshaft and RifleCatalyst) all use 120/2.
        /// </summary>
        private static readonly MissionLootItem[] TITANTANTRUM_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                       new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                       new MissionLootItem(ItemType.Aramid, 120, 4),
                                                                                                       new MissionLootItem(ItemType.TitanPlate, 120, 2),
                                                                                                       new MissionLootItem(ItemType.TitanCrankshaft, 120, 2),
                                                                                                       new MissionLootItem(ItemType.RifleCatalyst, 120, 2)};

        /// <summary>
        /// Feeds msnTheHurtLockers, a five-row ladder of Ceramic, Guano, RegularSpring, Phosphorus
        /// and DepletedUranium.
        /// </summary>
        private static readonly MissionLootItem[] THEHURTLOCKERS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Ceramic, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Guano, 240, 4),
                                                                                                        new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                        new MissionLootItem(ItemType.Phosphorus, 120, 2),
                                                                                                        new MissionLootItem(ItemType.DepletedUranium, 64, 2)};

        /// <summary>
        /// Feeds msnTheTribeofTerror. QualityBrass is at 120/2, and QualityCopper and Guano share
        /// 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THETRIBEOFTERROR_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.QualityFabric, 240, 4),
                                                                                                          new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.QualityBrass, 120, 2),
                                                                                                          new MissionLootItem(ItemType.QualityCopper, 64, 2),
                                                                                                          new MissionLootItem(ItemType.Guano, 64, 2)};
        
        /// <summary>
        /// Feeds msnBiologistMIA. Amber tops it at 240/6, QualityCopper is at 120/2 and Titanium
        /// ends it at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] BIOLOGISTMIA_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Amber, 240, 6), 
                                                                                                     new MissionLootItem(ItemType.QualityWood, 240, 4),
                                                                                                     new MissionLootItem(ItemType.RegularSpring, 120, 4),
                                                                                                     new MissionLootItem(ItemType.QualityCopper, 120, 2),
                                                                                                     new MissionLootItem(ItemType.Titanium, 64, 2)};

        /// <summary>
        /// Feeds msnBravoAlphaTango, whose main objective gathers four Guano, the 240/6 row here.
        /// Pelt holds 120/4 and RegularSpring drops to 120/2.
        /// </summary>
        private static readonly MissionLootItem[] BRAVOALPHATANGO_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Guano, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Bone, 240, 4),
                                                                                                        new MissionLootItem(ItemType.Pelt, 120, 4),
                                                                                                        new MissionLootItem(ItemType.RegularSpring, 120, 2),
                                                                                                        new MissionLootItem(ItemType.QualityLead, 64, 2)};

        /// <summary>
        /// Feeds msnKingsofViolence and has no spring row. DepletedUranium holds 120/4,
        /// BurningBlood is at 120/2, and TurtleShell and WickedIdol share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] KINGSOFVIOLENCE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityCopper, 240, 6), 
                                                                                                         new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                         new MissionLootItem(ItemType.DepletedUranium, 120, 4),
                                                                                                         new MissionLootItem(ItemType.BurningBlood, 120, 2),
                                                                                                         new MissionLootItem(ItemType.TurtleShell, 64, 2),
                                                                                                         new MissionLootItem(ItemType.WickedIdol, 64, 2)};
        /// <summary>
        /// Slot 6 of MISSION_INFO, twelve entries. msnTheHolyGlades is the only Infiltrate
        /// objective here whose first argument is "TempleEntrance" rather than "ExtractionZone".
        /// Links run msnTheHolyGlades, msnTotheOldTemple, msnTheStoneGate, msnTreasureTrove,
        /// msnHiddenKnowledge, msnCryptKeeper, and three entries name msnCryptKeeper.
        /// msnTheTribeofTerror names msnTheStoneGate, msnBiologistMIA names msnTheHolyGlades, and
        /// msnBravoAlphaTango names msnBiologistMIA. Only msnTheHolyGlades passes LocID.Count.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_MAJOR = new MissionInfo[]
        {
                new MissionInfo(LocID.msnTheHolyGlades, LocID.msnTheHolyGladesDescription, Level.JungleMaze, @"Levels\jungle\missions\TheHolyGlades", 1500.0f ,345.0f, new MissionInfiltrate("TempleEntrance", LocID.msnObjectiveHolyGlades,3400.0f), 
                      new MissionType[2]{new MissionAssassination(typeof(Patrol),16,618,600.0f),new MissionCapture(typeof(WarDroid),1,671,1000.0f)} , new MissionAssassination(typeof(Exosuit),1,570,400.0f),
                THEHOLYGLADES_LOOTTABLE ,LocID.Count , "01_Jungle_Alternate") ,

                new MissionInfo(LocID.msnTotheOldTemple, LocID.msnTotheOldTempleDescription, Level.TemplePath, @"Levels\temple\missions\ToTheOldTemple", 900.0f ,210.0f, new MissionInfiltrate("ExtractionZone", LocID.msnObjectiveToTheOldTemple,3400.0f), 
                        null ,new MissionGathering(ItemType.RegularSpring, 2, 2247, 400.0f),
                TOTHEOLDTEMPLE_LOOTTABLE ,LocID.msnTheHolyGlades , "02_Temple_Alternate") ,

                new MissionInfo(LocID.msnTheStoneGate, LocID.msnTheStoneGateDescription, Level.TempleMaze, @"Levels\temple\missions\TheStoneGate", 1200.0f ,270.0f, new MissionSabotage(typeof(BreakableObject), BreakableObjectType.StoneGate,802,1,3400.0f), 
                        null , new MissionGathering(ItemType.SilverCoin, 4, 2280, 400.0f),
                THESTONEGATE_LOOTTABLE ,LocID.msnTotheOldTemple , "02_Temple") ,

                new MissionInfo(LocID.msnTreasureTrove, LocID.msnTreasureTroveDescription, Level.TempleMaze, @"Levels\temple\missions\TreasureTrove", 1800.0f ,615.0f,
                new MissionGathering(ItemType.GoldCoin,8,2143,3500.0f) , 
                new MissionType[2]{new MissionGathering(ItemType.SilverCoin,5,2280,1000.0f),new MissionGathering(ItemType.BronzeCoin,5,2098,1000.0f)} , new MissionGathering(ItemType.JewelCrown,1,400.0f),
                TREASURETROVE_LOOTTABLE ,LocID.msnTheStoneGate , "02_Temple") ,

                new MissionInfo(LocID.msnHiddenKnowledge, LocID.msnHiddenKnowledgeDescription, Level.TempleMaze, @"Levels\temple\missions\HiddenKnowledge", 1200.0f ,270.0f,
                new MissionGathering(ItemType.StoneTablet,1,3600.0f) , null , new MissionGathering(ItemType.GoldCup,1,400.0f),
                HIDDENKNOWLEDGE_LOOTTABLE ,LocID.msnTreasureTrove , "02_Temple") ,

                new MissionInfo(LocID.msnCryptKeeper, LocID.msnCryptKeeperDescription, Level.TemplePath, @"Levels\temple\missions\CryptKeeper", 1500.0f ,270.0f,
                new MissionExtermination("Crypt Entrance",3800.0f) , null , new MissionRescue(400.0f,4),
                CRYPTKEEPER_LOOTTABLE ,LocID.msnHiddenKnowledge , "02_Temple_Alternate") ,
                
                new MissionInfo(LocID.msnTitanTantrum, LocID.msnTitanTantrumDescription, Level.TempleArea, @"Levels\temple\missions\TitanTantrum", 600.0f ,90.0f,
                new MissionCapture(typeof(WarDroid),1,673,4500.0f) , null ,new MissionAssassination(typeof(Pikeman),8,556,400.0f),
                TITANTANTRUM_LOOTTABLE ,LocID.msnCryptKeeper , "02_Temple_Alternate") ,

                new MissionInfo(LocID.msnTheHurtLockers, LocID.msnTheHurtLockersDescription, Level.TempleArea, @"Levels\temple\missions\TheHurtLockers", 1200.0f ,270.0f,
                new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Bomb,804,5,3500.0f) , new MissionType[1]{new MissionAssassination(typeof(WarDroid),2,674,2000.0f)}  ,
                new MissionGathering(ItemType.PlatinumCoin,2,2198,400.0f), THEHURTLOCKERS_LOOTTABLE ,LocID.msnCryptKeeper , "02_Temple_Alternate") ,
            
                new MissionInfo(LocID.msnTheTribeofTerror, LocID.msnTheTribeofTerrorDescription, Level.TempleMaze, @"Levels\temple\missions\TheTribeOfTerror", 1500.0f ,345.0f,
                new MissionRescue(3500.0f,8) , null , new MissionGathering(ItemType.DoomsdayPlate,1,400.0f),
                THETRIBEOFTERROR_LOOTTABLE ,LocID.msnTheStoneGate , "02_Temple") ,

                new MissionInfo(LocID.msnBiologistMIA, LocID.msnBiologistMIADescription, Level.TemplePath, @"Levels\temple\missions\BiologistMIA", 900.0f ,165.0f,
                new MissionInfiltrate("ExtractionZone",LocID.msnObjectiveBiologistMIA,3400.0f) ,null ,new MissionRendezVous(new Guid("a7a76147-5075-4907-becc-ccad46df79d7"),2474,400.0f), 
                BIOLOGISTMIA_LOOTTABLE ,LocID.msnTheHolyGlades , "02_Temple_Alternate") ,
                
                new MissionInfo(LocID.msnBravoAlphaTango, LocID.msnBravoAlphaTangoDescription, Level.TemplePath, @"Levels\temple\missions\BravoAlphaTango", 300.0f ,60.0f,
                new MissionGathering(ItemType.Guano,4,3600.0f) , new MissionType[1]{new MissionAssassination(typeof(Bat),12,537,1200.0f)} , new MissionAssassination(typeof(Turnip),6,668,400.0f),
                BRAVOALPHATANGO_LOOTTABLE ,LocID.msnBiologistMIA , "02_Temple_Alternate") ,

                new MissionInfo(LocID.msnKingsofViolence, LocID.msnKingsofViolenceDescription, Level.TempleArea, @"Levels\temple\missions\KingsOfViolence", 720.0f ,120.0f,
                new MissionAssassination(typeof(ViolenceKing),2,522,5500.0f) , null ,new MissionGathering(ItemType.SilverBracelet,1,400.0f),
                KINGSOFVIOLENCE_LOOTTABLE ,LocID.msnCryptKeeper , "02_Temple_Alternate") ,
        };

        #endregion
        #region Lieutenant Colonel Missions
        /////////////////////////////////////////////////////////////////
        // LIEUTENANT COLONEL                                          //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] THECODEBREAKERS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualitySteel, 120, 2),
                                                                                                        new MissionLootItem(ItemType.BladeCatalyst, 64, 2),
                                                                                                        new MissionLootItem(ItemType.BladeShard, 64, 2)};

        /// <summary>
        /// Lieutenant-colonel tables use QualityPin. Feeds msnStreetsOfFire: QualityLeather holds
        /// 120/4, QualityPin is at 120/2, and Phosphorus and NapalmTank share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] STREETSOFFIRE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Aramid, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityLeather, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualityPin, 120, 2),
                                                                                                        new MissionLootItem(ItemType.Phosphorus, 64, 2),
                                                                                                        new MissionLootItem(ItemType.NapalmTank, 64, 2)};

        /// <summary>
        /// Feeds msnThunderRoad. QualityPin is at 120/4 and QualitySteel at 120/2, and Lithium and
        /// ElectronTank share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THUNDERROAD_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Galena, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.Ceramic, 240, 4),
                                                                                                      new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                      new MissionLootItem(ItemType.QualitySteel, 120, 2),
                                                                                                      new MissionLootItem(ItemType.Lithium, 64, 2),
                                                                                                      new MissionLootItem(ItemType.ElectronTank, 64, 2)};

        /// <summary>
        /// Feeds msnChemicalJungle. QualityLeather takes 120/4, QualityPin 120/2, and SulfuricAcid
        /// and AcidTank share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] CHEMICALJUNGLE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Fiberglass, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityLeather, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualityPin, 120, 2),
                                                                                                        new MissionLootItem(ItemType.SulfuricAcid, 64, 2),
                                                                                                        new MissionLootItem(ItemType.AcidTank, 64, 2)};

        /// <summary>
        /// Feeds msnBlitzBattle, whose third objective gathers three QualitySteel, the 120/2 row
        /// here. BlitzhoundPaw and IronMuzzle share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] BLITZBATTLE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityBrass, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                      new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                      new MissionLootItem(ItemType.QualitySteel, 120, 2),
                                                                                                      new MissionLootItem(ItemType.BlitzhoundPaw, 64, 2),
                                                                                                      new MissionLootItem(ItemType.IronMuzzle, 64, 2)};
        
        /// <summary>
        /// Feeds msnIntotheFacility. Two rows use 120/4 (QualityPin and QualitySteel), followed by
        /// QualityGlass at 120/2 and QualityLeather at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] INTOTHEFACILITY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.SulfuricAcid, 240, 6), 
                                                                                                       new MissionLootItem(ItemType.Rubber, 240, 4),
                                                                                                       new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                       new MissionLootItem(ItemType.QualitySteel, 120, 4),
                                                                                                       new MissionLootItem(ItemType.QualityGlass, 120, 2),
                                                                                                       new MissionLootItem(ItemType.QualityLeather, 64, 2)};

        /// <summary>
        /// Feeds msnTerminalTermination, a five-row ladder ending with QualityGlass at 120/2 and
        /// Lithium at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] TERMINALTERMINATION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySteel, 240, 6), 
                                                                                                                new MissionLootItem(ItemType.Silicon, 240, 4),
                                                                                                                new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                                new MissionLootItem(ItemType.QualityGlass, 120, 2),
                                                                                                                new MissionLootItem(ItemType.Lithium, 64, 2)};
        
        /// <summary>
        /// Feeds msnMetalDoorMen. It has no pin row: Titanium takes 120/4 and three Cryocooler
        /// items fill the last three rows.
        /// </summary>
        private static readonly MissionLootItem[] METALDOORMEN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySteel, 240, 6), 
                                                                                                                new MissionLootItem(ItemType.Nitrogen, 240, 4),
                                                                                                                new MissionLootItem(ItemType.Titanium, 120, 4),
                                                                                                                new MissionLootItem(ItemType.RifleCryocooler, 120, 2),
                                                                                                                new MissionLootItem(ItemType.BladeCryocooler, 64, 2),
                                                                                                                new MissionLootItem(ItemType.GunCryocooler, 64, 2)};

        /// <summary>
        /// Feeds msnFactoryBlackout. QualitySteel is at 120/2, and RubyRod and SapphireCore share
        /// 64/2; both items also appear in THEGUARDDOG_LOOTTABLE.
        /// </summary>
        private static readonly MissionLootItem[] FACTORYBLACKOUT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityCopper, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.QualityAluminum, 240, 4),
                                                                                                           new MissionLootItem(ItemType.QualityPin, 120, 4),
                                                                                                           new MissionLootItem(ItemType.QualitySteel, 120, 2),
                                                                                                           new MissionLootItem(ItemType.RubyRod, 64, 2),
                                                                                                           new MissionLootItem(ItemType.SapphireCore, 64, 2)};
        
        /// <summary>
        /// Feeds msnRobopocalypse. QualitySteel moves up to 120/4 and QualityPin drops to 120/2,
        /// with Lithium alone at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] ROBOPOCALYPSE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.Silicon, 240, 4),
                                                                                                           new MissionLootItem(ItemType.QualitySteel, 120, 4),
                                                                                                           new MissionLootItem(ItemType.QualityPin, 120, 2),
                                                                                                           new MissionLootItem(ItemType.Lithium, 64, 2)};

        /// <summary>
        /// Feeds msnBattleForTheArk. It skips the 240/4 step: QualitySteel at 240/6 is followed
        /// directly by three tanks at 120/2, then ImperialAlloy and KinglyStone at 64/2.
        /// THEFALLENKINGS_LOOTTABLE reuses these five lower items with all of them at 120/2.
        /// </summary>
        private static readonly MissionLootItem[] BATTLEFORTHEARK_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySteel, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.AcidTank, 120, 2),
                                                                                                           new MissionLootItem(ItemType.NapalmTank, 120, 2),
                                                                                                           new MissionLootItem(ItemType.ElectronTank, 120, 2),
                                                                                                           new MissionLootItem(ItemType.ImperialAlloy, 64, 2),
                                                                                                           new MissionLootItem(ItemType.KinglyStone, 64, 2)};
    
        /// <summary>
        /// Slot 7 of MISSION_INFO, eleven entries. msnStreetsOfFire, msnThunderRoad,
        /// msnChemicalJungle and msnBlitzBattle name msnTheCodeBreakers. msnTerminalTermination
        /// names msnIntotheFacility, and msnMetalDoorMen, msnFactoryBlackout and msnRobopocalypse
        /// name msnTerminalTermination. msnTheCodeBreakers, msnIntotheFacility and
        /// msnBattleForTheArk pass LocID.Count. msnChemicalJungle's secondary array pairs a
        /// MissionAssassination with a MissionRendezVous.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_LIEUTENANTCOLONEL = new MissionInfo[]
        {
            new MissionInfo(LocID.msnTheCodeBreakers, LocID.msnTheCodeBreakersDescription, Level.TempleArea, @"Levels\temple\missions\TheCodeBreakers", 1800.0f ,570.0f,
                new MissionGathering(ItemType.ResearchReport,1,5500.0f) , new MissionType[1]{new MissionAssassination(typeof(Exosuit),1,570,2500.0f)} ,
                new MissionAssassination(typeof(Actor.Ghost),20,552,450.0f), THECODEBREAKERS_LOOTTABLE ,LocID.Count , "02_Temple_Alternate") ,
            
            new MissionInfo(LocID.msnStreetsOfFire, LocID.msnStreetsOfFireDescription, Level.CityPath, @"Levels\city\missions\StreetsOfFire", 900.0f ,195.0f,
                new MissionAssassination(typeof(PrimeSoldier),1,627,5500.0f), new MissionType[1]{new MissionAssassination(typeof(Bigtank),1,543,1000.0f)}  ,
                new MissionGathering(ItemType.Phosphorus,5,450.0f), STREETSOFFIRE_LOOTTABLE ,LocID.msnTheCodeBreakers , "03_Tropical_City_Alternate") ,

             new MissionInfo(LocID.msnThunderRoad, LocID.msnThunderRoadDescription, Level.DamPath, @"Levels\dam\missions\ThunderRoad", 900.0f ,210.0f,
                new MissionAssassination(typeof(PrimeSoldier),1,626,5500.0f), new MissionType[1]{new MissionAssassination(typeof(Exosuit),1,572,1000.0f)}  ,
                new MissionGathering(ItemType.FuelCell,1,450.0f), THUNDERROAD_LOOTTABLE ,LocID.msnTheCodeBreakers , "04_Dam_Alternate") ,
             
            new MissionInfo(LocID.msnChemicalJungle, LocID.msnChemicalJungleDescription, Level.JunglePath, @"Levels\jungle\missions\ChemicalJungle", 1200.0f ,240.0f,
                new MissionAssassination(typeof(PrimeSoldier),1,625,5500.0f),
                new MissionType[2]{new MissionAssassination(typeof(WarDroid),1,673,1000.0f),new MissionRendezVous(new Guid("9d7e0eb4-42d7-40f2-a37b-a1ba2c33f2a0"),517, 500.0f)} ,
                new MissionGathering(ItemType.RifleCatalyst,1,450.0f), CHEMICALJUNGLE_LOOTTABLE ,LocID.msnTheCodeBreakers , "01_Jungle") ,

             new MissionInfo(LocID.msnBlitzBattle, LocID.msnBlitzBattleDescription, Level.TempleArea, @"Levels\temple\missions\BlitzBattle", 1500.0f ,330.0f,
                new MissionRescue(5500.0f, 5) , new MissionType[1]{new MissionCapture(typeof(DogTank),1,562, 2000.0f)}  ,
                new MissionGathering(ItemType.QualitySteel,3,450.0f), BLITZBATTLE_LOOTTABLE ,LocID.msnTheCodeBreakers , "02_Temple_Alternate") ,

             new MissionInfo(LocID.msnIntotheFacility, LocID.msnIntotheFacilityDescription, Level.FacilityPath, @"Levels\facility\missions\IntoTheFacility", 1500.0f ,345.0f,
                 new MissionInfiltrate("ExtractionZone",LocID.msnObjectiveIntoTheFacility,5500.0f) , null  ,
                 new MissionAssassination(typeof(BombDispenser),6,546,450.0f),
                INTOTHEFACILITY_LOOTTABLE ,LocID.Count , "05_Assembly_Line_Alternate") ,

             new MissionInfo(LocID.msnTerminalTermination, LocID.msnTerminalTerminationDescription, Level.FacilityArea, @"Levels\facility\missions\TerminalTermination", 900.0f ,165.0f,
                 new MissionSabotage(typeof(BreakableObject), BreakableObjectType.SecurityTerminal, 805, 1, 6000.0f) , null ,
                 new MissionAssassination(typeof(Fatso),5,580,450.0f),
                TERMINALTERMINATION_LOOTTABLE ,LocID.msnIntotheFacility , "05_Assembly_Line") ,

             new MissionInfo(LocID.msnMetalDoorMen, LocID.msnMetalDoorMenDescription, Level.FacilityArea, @"Levels\facility\missions\MetalDoorMen", 1800.0f ,405.0f,
                 new MissionAssassination(typeof(WarDroid),2,676,6000.0f) , 
                new MissionType[2]{new MissionAssassination(typeof(Exosuit),1,571,1400.0f),new MissionAssassination(typeof(Bigtank),1,541,1400.0f)} ,
                new MissionGathering(ItemType.QualityBolt, 4, 2209, 450.0f),
                METALDOORMEN_LOOTTABLE ,LocID.msnTerminalTermination , "05_Assembly_Line") ,

             new MissionInfo(LocID.msnFactoryBlackout, LocID.msnFactoryBlackoutDescription, Level.FacilityArea, @"Levels\facility\missions\FactoryBlackout", 1200.0f ,210.0f,
                 new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Reactor,796,2,6000.0f) , new MissionType[1]{new MissionAssassination(typeof(MunsterLander),2,616, 2800.0f)}  ,
                new MissionRendezVous(new Guid("95b74662-72f4-48db-959e-aa45b5b80192"), 3618, 450.0f), FACTORYBLACKOUT_LOOTTABLE ,LocID.msnTerminalTermination , "05_Assembly_Line") ,

             new MissionInfo(LocID.msnRobopocalypse, LocID.msnRobopocalypseDescription, Level.FacilityArea, @"Levels\facility\missions\Robopocalypse", 900.0f ,180.0f,
                 new MissionExtermination("West Block", 6000.0f) , null ,
                 new MissionAssassination(typeof(AutoCarrier),2,532,450.0f),
                ROBOPOCALYPSE_LOOTTABLE ,LocID.msnTerminalTermination , "05_Assembly_Line") ,

             new MissionInfo(LocID.msnBattleForTheArk, LocID.msnBattleForTheArkDescription, Level.FacilityArea, @"Levels\facility\missions\BattleForTheArk", 1200.0f ,225.0f,
                 new MissionAssassination(typeof(PrimeSoldier),3,521, 8800.0f) , null ,
                 new MissionAssassination(typeof(Actor.Ghost),4,587,450.0f),
                BATTLEFORTHEARK_LOOTTABLE ,LocID.Count , "05_Assembly_Line") ,
            
        };

        #endregion
        #region Colonel Missions
        /////////////////////////////////////////////////////////////////
        // COLONEL                                                     //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] DEADALIVE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                      new MissionLootItem(ItemType.Amber, 240, 4),
                                                                                                      new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                      new MissionLootItem(ItemType.BulwarkSkin, 120, 2),
                                                                                                      new MissionLootItem(ItemType.FetidPulp, 64, 2),
                                                                                                      new MissionLootItem(ItemType.IncisorThorn, 64, 2)};

        /// <summary>
        /// Colonel tables use QualityBolt. Feeds msnSystemShutdown: QualityPolymer is at 120/2 and
        /// QualitySilicon at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SYSTEMSHUTDOWN_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityCopper, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.QualityGlass, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualityPolymer, 120, 2),
                                                                                                        new MissionLootItem(ItemType.QualitySilicon, 64, 2)};

        /// <summary>
        /// Feeds msnLabofHorrors. QualitySteel is at 120/2, and QualitySilicon and FetidPulp share
        /// 64/2. FetidPulp also appears in the DeadAlive and MandrakeInfestation tables.
        /// </summary>
        private static readonly MissionLootItem[] LABOFHORRORS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLead, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.QualityFabric, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualitySteel, 120, 2),
                                                                                                        new MissionLootItem(ItemType.QualitySilicon, 64, 2),
                                                                                                        new MissionLootItem(ItemType.FetidPulp, 64, 2)};

        /// <summary>
        /// Feeds msnMultiplicity. TitaniumBone is at 120/2, and MoleculePhaser and FusionCore share
        /// 64/2; OPERATIONWOOF_LOOTTABLE lists the same three items with larger numbers.
        /// </summary>
        private static readonly MissionLootItem[] MULTIPLICITY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityGlass, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                        new MissionLootItem(ItemType.TitaniumBone, 120, 2),
                                                                                                        new MissionLootItem(ItemType.MoleculePhaser, 64, 2),
                                                                                                        new MissionLootItem(ItemType.FusionCore, 64, 2)};

        /// <summary>
        /// Feeds msnMaterialRecovery, whose main objective gathers two Adamantite, one of the two
        /// 64/2 rows here beside QualitySilicon. QualityAramid, a secondary gathering target, sits
        /// at 120/2.
        /// </summary>
        private static readonly MissionLootItem[] MATERIALRECOVERY_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityPolymer, 240, 6), 
                                                                                                              new MissionLootItem(ItemType.QualityGlass, 240, 4),
                                                                                                              new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                              new MissionLootItem(ItemType.QualityAramid, 120, 2),
                                                                                                              new MissionLootItem(ItemType.QualitySilicon, 64, 2),
                                                                                                              new MissionLootItem(ItemType.Adamantite, 64, 2)};
        
        /// <summary>
        /// Feeds msnOperationWoof. TitaniumBone holds 120/4 next to QualityBolt, and the last two
        /// rows use 120/2, so no row uses 64.
        /// </summary>
        private static readonly MissionLootItem[] OPERATIONWOOF_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySteel, 240, 6), 
                                                                                                           new MissionLootItem(ItemType.QualityAramid, 240, 4),
                                                                                                           new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                           new MissionLootItem(ItemType.TitaniumBone, 120, 4),
                                                                                                           new MissionLootItem(ItemType.MoleculePhaser, 120, 2),
                                                                                                           new MissionLootItem(ItemType.FusionCore, 120, 2)};
        
        /// <summary>
        /// Feeds msnDogPack. It has no QualityBolt row: TitaniumBone takes 120/4, MoleculePhaser
        /// 120/2, and BlitzhoundFang and RubyEye share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] DOGPACK_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityAluminum, 240, 6), 
                                                                                                    new MissionLootItem(ItemType.Titanium, 240, 4),
                                                                                                    new MissionLootItem(ItemType.TitaniumBone, 120, 4),
                                                                                                    new MissionLootItem(ItemType.MoleculePhaser, 120, 2),
                                                                                                    new MissionLootItem(ItemType.BlitzhoundFang, 64, 2),
                                                                                                    new MissionLootItem(ItemType.RubyEye, 64, 2)};
    

        /// <summary>
        /// Feeds msnHumanSubjects. QualityLeather and QualityPolymer share 120/2, and QualityAramid
        /// alone uses 64/2.
        /// </summary>
        private static readonly MissionLootItem[] HUMANSUBJECTS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityFabric, 240, 6), 
                                                                                                       new MissionLootItem(ItemType.QualityLead, 240, 4),
                                                                                                       new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                       new MissionLootItem(ItemType.QualityLeather, 120, 2),
                                                                                                       new MissionLootItem(ItemType.QualityPolymer, 120, 2),
                                                                                                       new MissionLootItem(ItemType.QualityAramid, 64, 2)};

        /// <summary>
        /// Feeds msnTheFullHouseFight. QualityAramid is at 120/2, and TitanPlate and
        /// RifleCryocooler share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] THEFULLHOUSEFIGHT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityLeather, 240, 6), 
                                                                                                             new MissionLootItem(ItemType.QualityPolymer, 240, 4),
                                                                                                             new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                             new MissionLootItem(ItemType.QualityAramid, 120, 2),
                                                                                                             new MissionLootItem(ItemType.TitanPlate, 64, 2),
                                                                                                             new MissionLootItem(ItemType.RifleCryocooler, 64, 2)};

        /// <summary>
        /// Feeds msnTurbomachines. BladeTooth holds 120/4 beside QualityBolt, and MegaRotor and
        /// FuelCell use 120/2, so no row uses 64.
        /// </summary>
        private static readonly MissionLootItem[] TURBOMACHINES_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Titanium, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.DepletedUranium, 240, 4),
                                                                                                          new MissionLootItem(ItemType.QualityBolt, 120, 4),
                                                                                                          new MissionLootItem(ItemType.BladeTooth, 120, 4),
                                                                                                          new MissionLootItem(ItemType.MegaRotor, 120, 2),
                                                                                                          new MissionLootItem(ItemType.FuelCell, 120, 2)};
        
        /// <summary>
        /// Feeds msnComputerCrash. It has no bolt row: QualityPolymer takes 120/4, CPUCooler 120/2,
        /// and PowerSupply and QuantumChip share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] COMPUTERCRASH_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityGlass, 240, 6), 
                                                                                                       new MissionLootItem(ItemType.QualitySilicon, 240, 4),
                                                                                                       new MissionLootItem(ItemType.QualityPolymer, 120, 4),
                                                                                                       new MissionLootItem(ItemType.CPUCooler, 120, 2),
                                                                                                       new MissionLootItem(ItemType.PowerSupply, 64, 2),
                                                                                                       new MissionLootItem(ItemType.QuantumChip, 64, 2)};

        /// <summary>
        /// Slot 8 of MISSION_INFO. Index 0 must stay msnDeadAlive, because GoToHQ's special case
        /// sets rank 8 and mission 0 before loading the DeadAlive scene. That entry passes only ten
        /// arguments, omitting the trailing LocID and string, and uses Level.HQ with a content path
        /// outside the missions folders. msnLabofHorrors names msnSystemShutdown, and
        /// msnMultiplicity and msnHumanSubjects name msnLabofHorrors. msnComputerCrash passes two
        /// MissionRendezVous objectives with different Guids.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_COLONEL = new MissionInfo[]
        {
            new MissionInfo(LocID.msnDeadAlive, LocID.msnDeadAliveDescription, Level.HQ, @"Levels\DeadAlive", 480.0f ,75.0f,
                 new MissionExtermination("Camp", 8800.0f) , null , new MissionAssassination(typeof(Mandrake),16,605,500.0f),
                DEADALIVE_LOOTTABLE) ,

            new MissionInfo(LocID.msnSystemShutdown, LocID.msnSystemShutdownDescription, Level.FacilityArea, @"Levels\facility\missions\SystemShutdown", 900.0f ,150.0f,
                    new MissionInfiltrate("ExtractionZone",LocID.msnObjectiveSystemShutdown,8800.0f) , null , new MissionAssassination(typeof(AutoCarrier),2,532,500.0f),
                    SYSTEMSHUTDOWN_LOOTTABLE, LocID.Count, "05_Assembly_Line")  ,

            new MissionInfo(LocID.msnLabofHorrors, LocID.msnLabofHorrorsDescription, Level.FacilityMaze, @"Levels\facility\missions\LabOfHorrors", 480.0f ,75.0f,
                    new MissionExtermination("Lab of Horrors",8800.0f) , null ,
                    new MissionRendezVous(new Guid("75715b0f-9688-4524-9ae7-acede0fd7841"),2474,500.0f), LABOFHORRORS_LOOTTABLE, LocID.msnSystemShutdown, "05_Assembly_Line_Alternate")  ,

            new MissionInfo(LocID.msnMultiplicity, LocID.msnMultiplicityDescription, Level.FacilityMaze, @"Levels\facility\missions\Multiplicity", 1500.0f ,285.0f,
                    new MissionExtermination("Tubes",8000.0f) , new MissionType[2]{new MissionAssassination(typeof(Actor.MetalWolf),1,611, 2000.0f),  new MissionSabotage(typeof(BreakableObject), BreakableObjectType.CloningTube,807,12,1000.0f)} ,
                    new MissionAssassination(typeof(SentryGunCopter),8,643,500.0f), MULTIPLICITY_LOOTTABLE, LocID.msnLabofHorrors, "05_Assembly_Line_Alternate")  ,

            new MissionInfo(LocID.msnMaterialRecovery, LocID.msnMaterialRecoveryDescription, Level.FacilityMaze, @"Levels\facility\missions\MaterialRecovery", 900.0f ,165.0f,
                    new MissionGathering(ItemType.Adamantite,2,8800.0f) , new MissionType[2]{new MissionGathering(ItemType.QualityAramid,4,1000.0f),  new MissionGathering(ItemType.QualityCeramic,4,1000.0f)} ,
                    new MissionGathering(ItemType.QualityTitanium, 6, 500.0f), MATERIALRECOVERY_LOOTTABLE, LocID.msnMultiplicity, "05_Assembly_Line_Alternate")   ,

            new MissionInfo(LocID.msnOperationWoof, LocID.msnOperationWoofDescription, Level.FacilityArea, @"Levels\facility\missions\OperationWoof", 900.0f ,165.0f,
                    new MissionCapture(typeof(Actor.MetalWolf),1,611,9000.0f) , null ,
                    new MissionGathering(ItemType.BladeCatalyst, 1, 500.0f), OPERATIONWOOF_LOOTTABLE, LocID.msnMultiplicity, "05_Assembly_Line")   ,

            new MissionInfo(LocID.msnDogPack, LocID.msnDogPackDescription, Level.FacilityArea, @"Levels\facility\missions\DogPack", 1800.0f ,585.0f,
                    new MissionAssassination(typeof(Actor.MetalWolf),1,611,9000.0f), 
                    new MissionType[2]{new MissionAssassination(typeof(DogTank),1,562, 1300.0f),  new MissionAssassination(typeof(MunsterLander),1,615,1300.0f)} ,
                    new MissionGathering(ItemType.GunCatalyst, 1, 500.0f), DOGPACK_LOOTTABLE, LocID.msnOperationWoof, "05_Assembly_Line")   ,

            new MissionInfo(LocID.msnHumanSubjects, LocID.msnHumanSubjectsDescription, Level.FacilityMaze, @"Levels\facility\missions\HumanSubjects", 1500.0f ,330.0f,
                    new MissionRescue(8800.0f,16), null, new MissionGathering(ItemType.ImperialAlloy, 1, 500.0f), HUMANSUBJECTS_LOOTTABLE, 
                    LocID.msnLabofHorrors, "05_Assembly_Line_Alternate")   ,

            new MissionInfo(LocID.msnTheFullHouseFight, LocID.msnTheFullHouseFightDescription, Level.FacilityMaze, @"Levels\facility\missions\TheFullHouseFight", 1800.0f ,450.0f,
                    new MissionAssassination(typeof(CloneRunner),20,520,9000.0f), new MissionType[1] {new MissionAssassination(typeof(WarDroid),1,675, 2000.0f)}, 
                    new MissionGathering(ItemType.QualityTitanium, 4, 500.0f), THEFULLHOUSEFIGHT_LOOTTABLE, LocID.msnHumanSubjects, "05_Assembly_Line_Alternate")   ,

            new MissionInfo(LocID.msnTurbomachines, LocID.msnTurbomachinesDescription, Level.FacilityArea, @"Levels\facility\missions\Turbomachines", 1500.0f ,315.0f,
                    new MissionAssassination(typeof(MegaLooper),2,608,8800.0f), null, 
                    new MissionGathering(ItemType.RifleCatalyst, 1, 500.0f), TURBOMACHINES_LOOTTABLE, LocID.Count, "05_Assembly_Line")   ,

            new MissionInfo(LocID.msnComputerCrash, LocID.msnComputerCrashDescription, Level.FacilityMaze, @"Levels\facility\missions\ComputerCrash", 1800.0f ,600.0f,
                    new MissionAssassination(typeof(TinyCom),1,666,11500.0f), new MissionType[1]{new MissionRendezVous(new Guid("e2429b41-a21f-4355-a6e0-1c5b57815adf"),516,1000.0f)} ,
                    new MissionRendezVous(new Guid("e2921391-c01f-4201-a7ac-a1b879dff177"),2474,500.0f), COMPUTERCRASH_LOOTTABLE ,LocID.Count, "05_Assembly_Line_Alternate")   ,
        };
        #endregion
        #region General Missions
        /////////////////////////////////////////////////////////////////
        // GENERAL                                                   //
        /////////////////////////////////////////////////////////////////

        private static readonly MissionLootItem[] STEELSOLDIERSQUAD_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Steel, 240, 6), 
                                                                                                            new MissionLootItem(ItemType.StainlessSteel, 240, 6),
                                                                                                            new MissionLootItem(ItemType.QualitySteel, 240, 4),
                                                                                                            new MissionLootItem(ItemType.BladeShard, 120, 4),
                                                                                                            new MissionLootItem(ItemType.RoboticClaw, 120, 2),
                                                                                                            new MissionLootItem(ItemType.QualitySpring, 120, 2)};

        /// <summary>
        /// General tables use QualitySpring. Feeds msnSavingMissZero: QualityTitanium is at 120/2,
        /// and TitaniumBone and MoleculePhaser share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SAVINGMISSZERO_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Galena, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.QualitySilicon, 240, 4),
                                                                                                          new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.QualityTitanium, 120, 2),
                                                                                                          new MissionLootItem(ItemType.TitaniumBone, 64, 2),
                                                                                                          new MissionLootItem(ItemType.MoleculePhaser, 64, 2)};

        /// <summary>
        /// Feeds msnMandrakeInfestation. It matches DEADALIVE_LOOTTABLE row for row except that
        /// QualitySpring replaces QualityBolt on the 120/4 step. Both consuming entries have an
        /// objective passing typeof(Mandrake).
        /// </summary>
        private static readonly MissionLootItem[] MANDRAKEINFESTATION_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityWood, 240, 6), 
                                                                                                                new MissionLootItem(ItemType.Amber, 240, 4),
                                                                                                                new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                                new MissionLootItem(ItemType.BulwarkSkin, 120, 2), 
                                                                                                                new MissionLootItem(ItemType.FetidPulp, 64, 2),
                                                                                                                new MissionLootItem(ItemType.IncisorThorn, 64, 2)};

        /// <summary>
        /// Feeds msnHellishHarrier. DoomsdayPlate is raised to 120/4, and DoomsdayPod and
        /// Afterburner to 120/2, against BARONBATTLE_LOOTTABLE's 120/2 and 64/2. Afterburner is
        /// also what the third objective gathers.
        /// </summary>
        private static readonly MissionLootItem[] HELLISHHARRIER_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityPolymer, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.QualityCeramic, 240, 4),
                                                                                                          new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.DoomsdayPlate, 120, 4),
                                                                                                          new MissionLootItem(ItemType.DoomsdayPod, 120, 2),
                                                                                                          new MissionLootItem(ItemType.Afterburner, 120, 2)};

        /// <summary>
        /// Feeds msnOccupyOldTemple. QualityCeramic is at 120/2, and RifleCatalyst and
        /// BladeCatalyst share 64/2.
        /// </summary>
        private static readonly MissionLootItem[] OCCUPYOLDTEMPLE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.DepletedUranium, 240, 6), 
                                                                                                            new MissionLootItem(ItemType.QualityTitanium, 240, 4),
                                                                                                            new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                            new MissionLootItem(ItemType.QualityCeramic, 120, 2),
                                                                                                            new MissionLootItem(ItemType.RifleCatalyst, 64, 2),
                                                                                                            new MissionLootItem(ItemType.BladeCatalyst, 64, 2)};

        /// <summary>
        /// Feeds msnTheFallenKings. Like BATTLEFORTHEARK_LOOTTABLE, it has no 240/4 row, and all
        /// five of its lower rows use 120/2. The main objectives of both consuming entries pass
        /// typeof(PrimeSoldier) with a second argument of 3.
        /// </summary>
        private static readonly MissionLootItem[] THEFALLENKINGS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityTitanium, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.AcidTank, 120, 2),
                                                                                                          new MissionLootItem(ItemType.NapalmTank, 120, 2),
                                                                                                          new MissionLootItem(ItemType.ElectronTank, 120, 2),
                                                                                                          new MissionLootItem(ItemType.ImperialAlloy, 120, 2),
                                                                                                          new MissionLootItem(ItemType.KinglyStone, 120, 2)};

        /// <summary>
        /// Feeds msnSpeedPursuit. Guano heads it, QualityCeramic is at 120/2, and Adamantite ends
        /// it at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SPEEDPURSUIT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.Guano, 240, 6), 
                                                                                                        new MissionLootItem(ItemType.QualityLeather, 240, 4),
                                                                                                        new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                        new MissionLootItem(ItemType.QualityCeramic, 120, 2),
                                                                                                        new MissionLootItem(ItemType.Adamantite, 64, 2)};

        /// <summary>
        /// Feeds msnWeatherManagament, spelled as that entry's LocIDs spell it. QualityTitanium is
        /// at 120/2 and Adamantite at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] WEATHERMANAGEMENT_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySilicon, 240, 6), 
                                                                                                              new MissionLootItem(ItemType.QualityPolymer, 240, 4),
                                                                                                              new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                              new MissionLootItem(ItemType.QualityTitanium, 120, 2),
                                                                                                              new MissionLootItem(ItemType.Adamantite, 64, 2)};

        /// <summary>
        /// Feeds msnSupplyRaiders. QualityTitanium is at 120/2 and QualityCeramic at 64/2.
        /// </summary>
        private static readonly MissionLootItem[] SUPPLYRAIDERS_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualitySteel, 240, 6),
                                                                                                          new MissionLootItem(ItemType.QualityAramid, 240, 4),
                                                                                                          new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                          new MissionLootItem(ItemType.QualityTitanium, 120, 2),
                                                                                                          new MissionLootItem(ItemType.QualityCeramic, 64, 2)};

        /// <summary>
        /// Feeds msnCloneWar. QualityCeramic is at 120/2, and QualityAramid and Adamantite share
        /// 64/2.
        /// </summary>
        private static readonly MissionLootItem[] CLONEWAR_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityGlass, 240, 6), 
                                                                                                    new MissionLootItem(ItemType.QualityTitanium, 240, 4),
                                                                                                    new MissionLootItem(ItemType.QualitySpring, 120, 4),
                                                                                                    new MissionLootItem(ItemType.QualityCeramic, 120, 2),
                                                                                                    new MissionLootItem(ItemType.QualityAramid, 64, 2),
                                                                                                    new MissionLootItem(ItemType.Adamantite, 64, 2)};
        
        /// <summary>
        /// Feeds msnLiveandLetDie and has no spring row. Adamantite holds 120/4 and TaintedBlood
        /// 120/2, and IneffableOrgan and VoltaicNeuron share 64/2; none of these last three appears
        /// in any other table.
        /// </summary>
        private static readonly MissionLootItem[] LIVEANDLETDIE_LOOTTABLE = new MissionLootItem[] {new MissionLootItem(ItemType.QualityTitanium, 240, 6), 
                                                                                                          new MissionLootItem(ItemType.QualityCeramic, 240, 4),
                                                                                                          new MissionLootItem(ItemType.Adamantite, 120, 4),
                                                                                                          new MissionLootItem(ItemType.TaintedBlood, 120, 2),
                                                                                                          new MissionLootItem(ItemType.IneffableOrgan, 64, 2),
                                                                                                          new MissionLootItem(ItemType.VoltaicNeuron, 64, 2)};

        /// <summary>
        /// Slot 9 of MISSION_INFO, the last populated slot; GetMissionCount checks it specifically.
        /// It has twelve entries, all passing LocID.Count except msnMetalMayhem, which names
        /// msnSteelSoldierSquad and reuses its loot table. msnSavingMissZero is the only
        /// MissionSabotage passing typeof(SatteliteRocket) instead of typeof(BreakableObject).
        /// msnLiveandLetDie passes null for its third objective and omits the trailing LocID and
        /// string.
        /// </summary>
        public static readonly MissionInfo[] MISSIONS_GENERAL = new MissionInfo[]
        {
            new MissionInfo(LocID.msnSteelSoldierSquad, LocID.msnSteelSoldierSquadDescription, Level.CityArea, @"Levels\city\missions\SteelSoldierSquad", 1500.0f ,360.0f,
                new MissionAssassination(typeof(Exosuit), 8, 569, 12000.0f), null,
                new MissionGathering(ItemType.Adamantite, 2, 550.0f),
                STEELSOLDIERSQUAD_LOOTTABLE,LocID.Count, "03_Tropical_City"), 
            
             new MissionInfo(LocID.msnMetalMayhem, LocID.msnMetalMayhemDescription, Level.CityArea, @"Levels\city\CitySteelSoldier", 600.0f ,300.0f,
                new MissionExtermination("Main Street",10000.0f),
                new MissionType[2]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.HEATMissile,793, 5, 2000.0f), new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Barricade,787, 3, 2000.0f)}, new MissionAssassination(typeof(Exosuit), 1, 568, 550.0f),
                STEELSOLDIERSQUAD_LOOTTABLE,LocID.msnSteelSoldierSquad, "03_Tropical_City"), 

             new MissionInfo(LocID.msnSavingMissZero, LocID.msnSavingMissZeroDescription, Level.JungleArea, @"Levels\jungle\missions\SavingMissZero", 900.0f ,180.0f,
                new MissionSabotage(typeof(SatteliteRocket), BreakableObjectType.Rocket,808, 1, 11000.0f),
                new MissionType[2]{new MissionAssassination(typeof(Actor.MetalWolf),1,611,2000.0f), new MissionAssassination(typeof(MegaMandrake),1,609,1000.0f)},
                new MissionAssassination(typeof(AutoCarrier), 1, 531, 550.0f),
                SAVINGMISSZERO_LOOTTABLE,LocID.Count, "01_Jungle"), 

             new MissionInfo(LocID.msnMandrakeInfestation, LocID.msnMandrakeInfestationDescription, Level.JungleArea, @"Levels\jungle\missions\MandrakeInfestation", 1500.0f ,360.0f,
                new MissionAssassination(typeof(MegaMandrake), 6, 610, 11000.0f),
                new MissionType[2]{new MissionAssassination(typeof(Mandrake),36,605,1250.0f), new MissionAssassination(typeof(SentryGunShield),4, 651, 1250.0f)},
                new MissionGathering(ItemType.Adamantite, 2, 550.0f),
                MANDRAKEINFESTATION_LOOTTABLE,LocID.Count, "01_Jungle"), 

             new MissionInfo(LocID.msnHellishHarrier, LocID.msnHellishHarrierDescription, Level.DamArea, @"Levels\dam\missions\HellishHarrier", 720.0f ,135.0f,
                new MissionCapture(typeof(Harrier), 1, 596, 12000.0f), null,
                new MissionGathering(ItemType.Afterburner, 1, 550.0f),
                HELLISHHARRIER_LOOTTABLE,LocID.Count, "04_Dam"), 

             new MissionInfo(LocID.msnOccupyOldTemple, LocID.msnOccupyOldTempleDescription, Level.TempleMaze, @"Levels\temple\missions\OccupyOldTemple", 1800.0f ,600.0f,
                new MissionExtermination("Temple Galleries",12000.0f), null,
                new MissionRescue(2000.0f,1),
                OCCUPYOLDTEMPLE_LOOTTABLE,LocID.Count, "02_Temple"), 
            
             new MissionInfo(LocID.msnTheFallenKings, LocID.msnTheFallenKingsDescription, Level.TempleArea, @"Levels\temple\missions\TheFallenKings", 1500.0f ,360.0f,
                new MissionCapture(typeof(PrimeSoldier), 3, 521, 12000.0f), null,
                new MissionAssassination(typeof(AutoCarrier),3,526,550.0f),
                THEFALLENKINGS_LOOTTABLE,LocID.Count, "02_Temple_Alternate"), 

               new MissionInfo(LocID.msnSpeedPursuit, LocID.msnSpeedPursuitDescription, Level.TemplePath, @"Levels\temple\missions\SpeedPursuit", 420.0f ,165.0f,
                new MissionAssassination(typeof(ReconSoldier), 1, 631, 12000.0f), 
                new MissionType[1]{new MissionSabotage(typeof(BreakableObject), BreakableObjectType.Transceiver,789, 2, 2000.0f)},
                new MissionAssassination(typeof(Animal),3,554,550.0f),
                SPEEDPURSUIT_LOOTTABLE,LocID.Count, "02_Temple_Alternate"), 
            
             new MissionInfo(LocID.msnWeatherManagament, LocID.msnWeatherManagamentDescription, Level.FacilityMaze, @"Levels\facility\missions\WeatherManagament", 1800.0f ,600.0f,
                new MissionSabotage(typeof(BreakableObject), BreakableObjectType.WeatherControlUnit,809, 4, 12000.0f), null,
                new MissionAssassination(typeof(Exosuit),4,569,2000.0f),
                WEATHERMANAGEMENT_LOOTTABLE,LocID.Count, "05_Assembly_Line_Alternate"), 
            
             new MissionInfo(LocID.msnSupplyRaiders, LocID.msnSupplyRaidersDescription, Level.FacilityArea, @"Levels\facility\missions\SupplyRaiders", 1200.0f ,270.0f,
                new MissionGathering(ItemType.Supplies,2,12000.0f), null,
                new MissionAssassination(typeof(AutoCarrier),2,534,550.0f),
                SUPPLYRAIDERS_LOOTTABLE,LocID.Count, "05_Assembly_Line"), 
            
             new MissionInfo(LocID.msnCloneWar, LocID.msnCloneWarDescription, Level.FacilityMaze, @"Levels\facility\missions\CloneWar", 1800.0f ,540.0f,
                new MissionExtermination("Cloning Labs",11000.0f),
                new MissionType[1]{new MissionRendezVous(new Guid("bd94dc8a-e7ad-49d8-9d32-5dbe24f88c24"),514,3000.0f)},
                new MissionRescue(3000.0f,6),
                CLONEWAR_LOOTTABLE,LocID.Count, "05_Assembly_Line_Alternate") ,

              new MissionInfo(LocID.msnLiveandLetDie, LocID.msnLiveandLetDieDescription, Level.NeilSanctuary, @"Levels\Sanctuary" ,900.0f ,165.0f,
                new MissionAssassination(typeof(Neil), 1, 563, 15000.0f), null, null,
                LIVEANDLETDIE_LOOTTABLE) ,
        };


        #endregion

        #region Pre-Post Mission Data and methods
        
        /// <summary>
        /// Same value as the LocID.Count arguments written throughout the tables above. Those spell
        /// out the enum member rather than this name, so changing this constant alone would not
        /// change any table entry.
        /// </summary>
        public const LocID NO_REQUIREMENT_ID = LocID.Count;

        /// <summary>
        /// Rank-indexed grid: slots 0 to 9 hold the ten rank arrays from MISSIONS_RECRUIT to
        /// MISSIONS_GENERAL, and slot 10 is null. Because static initializers run in textual order,
        /// this field must stay below every rank array; placed above them, it would capture ten
        /// nulls. The null slot is why GetMissionInfo, GetMissionCount and
        /// GetMissionsCompletedCount test each slot before reading it.
        /// </summary>
        public static readonly MissionInfo[][] MISSION_INFO = new MissionInfo[11][]{MISSIONS_RECRUIT,
                                                                                    MISSIONS_PRIVATE,
                                                                                    MISSIONS_CORPORAL,    
                                                                                    MISSIONS_SERGEANT,   
                                                                                    MISSIONS_LIEUTENANT,   
                                                                                    MISSIONS_CAPTAIN,       
                                                                                    MISSIONS_MAJOR,     
                                                                                    MISSIONS_LIEUTENANTCOLONEL,
                                                                                    MISSIONS_COLONEL,       
                                                                                    MISSIONS_GENERAL,
                                                                                    null};

        /// <summary>
        /// One value per MISSION_INFO slot, each double the one before, from 2 to 2048, that is, 2
        /// raised to the slot index plus one. Slot 10, the null rank, still has a value, 2048.
        /// </summary>
        public static readonly int[] MISSION_RP_REWARD = new int[11] {2,4,8,16,32,64,128,256,512,1024,2048};

        /// <summary>
        /// Twelve entries, one more than MISSION_INFO has slots. Up to 5110, each step equals five
        /// times the MISSION_RP_REWARD value of the previous slot; for example, 30 - 10 = 20 = 5 *
        /// 4. The step to 46070 is 40960, twenty times 2048, and 999999 closes the array.
        /// </summary>
        public static readonly int[] RANK_RP_REQUIREMENT = new int[12] {0,10,30,70,150,310,630,1270,2550,5110,46070,999999};

        /// <summary>
        /// 10230 equals 5110 plus 5 * 1024, which continues RANK_RP_REQUIREMENT's step pattern one
        /// slot past its 5110 entry. Unlike its neighbours, it is neither const nor readonly, so
        /// any assignment changes the value every reader sees for the rest of the process.
        /// </summary>
        public static int GENERAL_PRIMARY_UNLOCK     = 10230;
        /// <summary>
        /// Nineteen integer IDs indexed 0 to 18; any index outside that range throws
        /// IndexOutOfRangeException. The readonly modifier fixes only the array reference, so
        /// individual elements can still be reassigned.
        /// </summary>
        public static readonly int[] LEVEL_NAME_LOC_ID  = new int[] {895, 878, 879, 880, 881, 882, 883, 884, 885, 886, 887, 4040, 888, 889, 890, 891, 892, 893, 894};
        /// <summary>
        /// Brings back the mission info.
        /// </summary>
        /// <param name="rank">The rank the mission is on.</param>
        /// <param name="level">The level index the mission is on.</param>
        /// <returns></returns>
        public static MissionInfo GetMissionInfo(int rank, int level)
        {
            // Checks the rank first. Rank 10 passes this test because MISSION_INFO has 11 slots,
            // and the null check below then stops it.
            if ( rank < 0 || rank >= MISSION_INFO.Length )
            {
                return null;
            }
            // The null test must stay ahead of the Length read, which short-circuit evaluation
            // guarantees. Examples: (10, 0) returns null from the null slot, (0, 11) returns null
            // because MISSIONS_RECRUIT ends at index 10, and (5, 11) is allowed because
            // MISSIONS_CAPTAIN has twelve entries.
            if ( MISSION_INFO[rank] == null || level < 0 || level >= MISSION_INFO[rank].Length )
            {
                return null;
            }
            // Both indices are proven in range here. (5, 11) returns the msnTheBaronBattle entry
            // and (0, 0) the msnGunsNBlades entry.
            return MISSION_INFO[rank][level];
        }


        /// <summary>
        /// Maps the active scene to a name: the two area constants for camp and hunting-ground
        /// scenes, the current mission's Title rendered as a LocID member name for ordinary levels,
        /// and the literal "AREA_UNKNOWN" otherwise. The mission case gives an enum identifier, not
        /// localised text, because it goes through ToString.
        /// </summary>
        public static string CurrentAreaName()
        {
            // With no active scene the switch is skipped entirely and the fallback string is
            // returned.
            if (Scene2d.Active != null)
            {
                // Any TypeOfLevel other than the three cases handled leaves the switch without
                // returning and reaches the fallback.
                switch(Scene2d.Active.TypeOfLevel)
                {
                    case(Scene2d.LevelType.HQ):
                        return MissionData.AREA_CAMP;

                    case(Scene2d.LevelType.HuntingGrounds):
                        return MissionData.AREA_HUNTINGGROUNDS;

                    case (Scene2d.LevelType.Level):
                        // CurrentMission is null only when OnIntro is false and GameInfo's mission
                        // index is -1. During the intro it yields INTRO_LEVEL, so an intro scene
                        // of type Level still gets a name.
                        if (MissionData.CurrentMission != null)
                        {
                            // Enum ToString gives the member name when Title's value matches a
                            // defined LocID; a Title holding LocID.msnSpelunker's value yields
                            // "msnSpelunker". A value matching no member comes back as decimal
                            // digits.
                            return ((LocID)MissionData.CurrentMission.Title).ToString();
                        }
                        // Uses break rather than returning here, so a Level scene with no mission
                        // reaches the shared fallback below.
                        break;
                }
            }

            // Shared fallback for no active scene, an unhandled level type, or a Level scene
            // without a current mission.
            return "AREA_UNKNOWN";
        }

        /// <summary>
        /// Returns play to the camp, or to the DeadAlive or PreEnding scene when the mission just
        /// left has its main objective completed and a Title of 447 or 491. i_bPressAToContinue
        /// decides whether the loading screen settings are reset and whether the switch may start
        /// as single player. The steps run in a fixed order: minimap override, special cases,
        /// GameExit, mission info refresh, context switch, and finally clearing OnIntro. Every
        /// CurrentMission read here therefore still sees INTRO_LEVEL if the intro was active.
        /// </summary>
        public static void GoToHQ(bool i_bPressAToContinue)
        {
            // Fetched once; every later step configures or calls this same manager.
            Engine.Context.ContextManager manager = Engine.Context.ContextManager.Singleton;

            // Only the path without press-A to continue sets these. With press-A, LoadingType and
            // LoadingText keep whatever an earlier caller left in them.
            if(!i_bPressAToContinue)
            {
                manager.LoadingType = Engine.Context.ContextManager.LoadingAnimType.Normal;
                // A numeric text ID passed as it stands; GoToHuntingGrounds sets the same value.
                manager.LoadingText = 3467;
            }
            // Only a connected host reopens joining. GoToHuntingGrounds sets this flag back to
            // false, so each trip between the two toggles it.
            if(((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected && ((NetworkManagerBase)NetworkManagerBase.Singleton).IsHost)
            {
                ((NetworkManagerBase)NetworkManagerBase.Singleton).AllowPlayersToJoin = true;
            }
            
            // Music is stopped before any scene switch is requested, as GoToHuntingGrounds also
            // does; the false argument is passed through unchanged.
            AudioManager.Singleton.StopMusic(false); 
            // A single-player start needs both press-A to continue and a controller other than the
            // keyboard on player slot 0. The && short-circuits, so Players[0] is read only when
            // press-A is true, and that slot must then be populated. The DeadAlive branch keeps
            // this value, while the Title 491 branch forces it to false.
            bool bStartAsSinglePlayer = i_bPressAToContinue && PlayerManager.Singleton.Players[0].Controller.GetControllerType() != Paris.System.Input.ParisInputType.Keyboard;

            // Starts at the camp; only the two special cases below replace it.
            string c_contextAddress = HQ_SCENE;
            // A one-second fade unless the Title 491 branch sets it to zero.
            float fadeTime = 1.0f;
            // Both the host player and its save are null-checked before IsMissionCompleted(307).
            // The cast to SaveGame throws InvalidCastException if Save holds some other type.
            if (PlayerManager.Singleton.HostPlayer != null && (SaveGame)PlayerManager.Singleton.HostPlayer.Save != null && 
                ((SaveGame)PlayerManager.Singleton.HostPlayer.Save).IsMissionCompleted(307))
            {
                // Added on every qualifying call. Nothing in this method removes earlier entries,
                // so repeated visits append the same override again.
                Engine.Scene.Scene2d.MinimapOverride.Add(new Engine.Scene.MinimapOverride(MissionData.AREA_CAMP, "Complete"));
            }
            // Can also be true during the intro if INTRO_LEVEL's main objective is completed,
            // because CurrentMission returns INTRO_LEVEL while OnIntro is set.
            if(MissionData.CurrentMission != null && MissionData.CurrentMission.MainMission.Completed)
            {
                //Special case for Dead Alive
                if(MissionData.CurrentMission.Title == 447)
                {
                    // Rank 8 with mission 0 is MISSIONS_COLONEL[0], the msnDeadAlive entry, so
                    // after these two writes CurrentMission resolves to that mission for the scene
                    // being loaded.
                    GameInfo.Singleton.CurrentMissionRank = 8;
                    GameInfo.Singleton.CurrentMission = 0;
                    // Loaded in place of HQ_SCENE; the fade time and single-player flag keep the
                    // values computed above.
                    c_contextAddress = @"2d\Level\Scene2d\Levels\DeadAlive";
                }
                else if(MissionData.CurrentMission.Title == 491)
                {
                    ((NetworkManagerBase)NetworkManagerBase.Singleton).Disconnect();
                    // Forced to false, so the last SwitchToContext argument also becomes null,
                    // whatever controller player 0 has.
                    bStartAsSinglePlayer = false;
                    // A zero fade makes the switch happen without the one-second transition.
                    fadeTime = 0.0f;
                    // Replaces HQ_SCENE for the switch at the end of the method.
                    c_contextAddress = @"2d\Level\Scene2d\PreEnding";
                    // clear save 
                    GameInfo.Singleton.ResetLevel();
                    // Requests a PlayerSave write after GameInfo.ResetLevel has run. The request
                    // goes out before the GameExit broadcast and the context switch.
                    Engine.Save.SaveSystemBase.Singleton.RequestSave(typeof (Engine.Save.PlayerSave));
                    // end clear save
                }
            }

            // Broadcast with a null sender once every path has chosen its destination, and before
            // the switch is requested.
            MessageSystem.Singleton.SendMessage(null, (int)MessageType.GameExit);
            // The as cast yields null for a manager that is not a GameContextManager, so
            // UpdateMissionInfo runs only on that type. It runs after any rank and mission changes
            // made above.
            if (manager as GameContextManager != null)
                ((GameContextManager)manager).UpdateMissionInfo();
            // & binds tighter than ?:, so player 0's controller is passed only when not connected
            // and starting single player, and null otherwise. Example: offline, press-A and a
            // gamepad pass Players[0].Controller, while the same input while connected passes
            // null.
            manager.SwitchToContext(c_contextAddress, fadeTime, Color.Black, false, bStartAsSinglePlayer, !((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected & bStartAsSinglePlayer ? PlayerManager.Singleton.Players[0].Controller : null);
            // Cleared after the switch is requested, so the CurrentMission reads above still saw
            // INTRO_LEVEL. From here on, CurrentMission reads GameInfo's indices again.
            OnIntro = false;
        }

        /// <summary>
        /// Switches to the hunting-ground scene selected by
        /// GameInfo.Singleton.CurrentHuntingGround, always with the normal loading screen, a
        /// one-second black fade and no single-player start or controller. It does not recompute
        /// the index, so the last value written to that field decides the scene.
        /// UpdateCurrentHuntingGround writes it. A value outside 0 to 4 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void GoToHuntingGrounds()
        {
            Engine.Context.ContextManager manager = Engine.Context.ContextManager.Singleton;
            // Set unconditionally here, unlike GoToHQ, where press-A to continue leaves them
            // untouched.
            manager.LoadingType = Engine.Context.ContextManager.LoadingAnimType.Normal;
            manager.LoadingText = 3467;
            
            // Music stops and GameExit is sent before the join flag changes, the reverse of
            // GoToHQ, which sets the join flag first.
            AudioManager.Singleton.StopMusic(false);            
            MessageSystem.Singleton.SendMessage(null, (int)MessageType.GameExit);
            // A connected host closes joining while the hunting grounds load; GoToHQ opens it
            // again.
            if(((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected && ((NetworkManagerBase)NetworkManagerBase.Singleton).IsHost)
            {
                ((NetworkManagerBase)NetworkManagerBase.Singleton).AllowPlayersToJoin = false;
            }
            // Example: CurrentHuntingGround 3 (BridgeTunnel) loads HuntingGroundsBridgeTunnel.
            manager.SwitchToContext(JUNGLE_LEVELS[GameInfo.Singleton.CurrentHuntingGround],1.0f,Color.Black,false,false,null);
        }

        /// <summary>
        /// Derives the hunting-ground state from the host's save. It checks IDs 381, 373, 371 and
        /// 309 in that order, stops at the first one completed, and registers the matching
        /// hunting-ground minimap override. Because of that order, a save with both 309 and 381
        /// completed lands on Complete, not Bridge.
        /// </summary>
        public static void UpdateCurrentHuntingGround()
        {
            // Reset to Start first, so a save with none of the four IDs completed ends at 0 with
            // no override added.
            GameInfo.Singleton.CurrentHuntingGround = (int)HuntingGroundState.Start;

            // HostPlayer and its Save are used without null checks, unlike in GoToHQ. A host with
            // a SaveGame must exist, and a Save of another type throws InvalidCastException.
            SaveGame save = (SaveGame)PlayerManager.Singleton.HostPlayer.Save;

            // The most advanced state is checked first, and the else-if chain lets exactly one
            // branch run.
            if (save.IsMissionCompleted(381))
            {
                // Appended on each call, like the camp override in GoToHQ; earlier entries are not
                // removed here.
                Scene2d.MinimapOverride.Add(new MinimapOverride(AREA_HUNTINGGROUNDS, "Complete"));
                GameInfo.Singleton.CurrentHuntingGround = (int)HuntingGroundState.Complete;
            }
            else if (save.IsMissionCompleted(373))
            {
                Scene2d.MinimapOverride.Add(new MinimapOverride(AREA_HUNTINGGROUNDS, "BridgeTunnel"));
                // Example: with IDs 309, 371 and 373 completed but not 381, the stored value is 3
                // and GoToHuntingGrounds loads HuntingGroundsBridgeTunnel.
                GameInfo.Singleton.CurrentHuntingGround = (int)HuntingGroundState.BridgeTunnel;
            }
            else if (save.IsMissionCompleted(371))
            {
                // Uses the "Bridge" key although the state stored is BridgeMiner, so this branch
                // and the 309 branch register the same key and differ only in the JUNGLE_LEVELS
                // entry they select.
                Scene2d.MinimapOverride.Add(new MinimapOverride(AREA_HUNTINGGROUNDS, "Bridge"));
                GameInfo.Singleton.CurrentHuntingGround = (int)HuntingGroundState.BridgeMiner;
            }
            else if (save.IsMissionCompleted(309))
            {
                Scene2d.MinimapOverride.Add(new MinimapOverride(AREA_HUNTINGGROUNDS, "Bridge"));
                // Reached only when 309 is completed and none of the later IDs is; it stores 1,
                // which selects HuntingGroundsBridge.
                GameInfo.Singleton.CurrentHuntingGround = (int)HuntingGroundState.Bridge;
            }
        }

        #endregion
        /// <summary>
        /// Totals the entries across all non-null rank slots. With the tables here, that is seven
        /// ranks of 11 plus three ranks of 12, which gives 113. INTRO_LEVEL lies outside the grid
        /// and is not counted.
        /// </summary>
        public static int GetMissionCount()
        {
            int count = 0;
            // Walks all 11 slots, including the null slot 10.
            for(int i = 0;i<MissionData.MISSION_INFO.Length;++i)
            {
                // Skips the null slot instead of throwing on its Length.
                if(MissionData.MISSION_INFO[i] != null)
                {
                    count += MissionData.MISSION_INFO[i].Length;
                }
            }
            // Adds one only when slot 9 is null or empty. MISSIONS_GENERAL holds twelve entries,
            // so nothing is added and the total stays 113.
            if (MISSION_INFO[9] == null 
                || MISSION_INFO[9].Length == 0) count++;

            return count;
        }
        /// <summary>
        /// Counts missions whose completion count in the save is above zero, walking the same
        /// rank-by-index grid as GetMissionCount, so each mission counts once however often it was
        /// completed. A null save gives 0. The save's MissionCompletionCount must have a row for
        /// every non-null slot, with at least as many entries as that rank's array, or the indexing
        /// throws.
        /// </summary>
        public static int GetMissionsCompletedCount(SaveGame i_save)
        {
            int count = 0;
            // A null save returns 0 instead of throwing.
            if(i_save != null)
            {
                for(int i = 0; i<MissionData.MISSION_INFO.Length; ++i)
                {
                    // Slot 10 is null and is skipped, so the save is never asked for its row 10.
                    if(MissionData.MISSION_INFO[i] != null)
                    {
                        for(int j = 0; j < MissionData.MISSION_INFO[i].Length; ++j)
                        {
                            // A count of 2 or 5 adds one, just like 1; only zero and negative
                            // values are skipped.
                            if(i_save.MissionCompletionCount[i][j]>0)
                                count++;
                        }
                    }
                }
            
            }
            // At most 113 with the tables here, reached when every mission's count is above zero.
            return count;
        }
    }
}
