/*
 * Defines the barrel slot of a gun. The abstract BarrelPartInfo sets the part type to Barrel, uses
 * the default priority and a shared stat-availability constant, caches a muzzle offset on first
 * read, and builds its own eight-slot stat array from the owning gun's stats. Every concrete
 * subclass after it supplies an AnimationID, and the IDs do not follow the order of the classes. A
 * few subclasses also return a fixed muzzle offset, supply their own stat array, or list crafting
 * materials.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
    /// <summary>
    /// Base for every barrel type below. Subclasses inherit the stat computation and the
    /// muzzle-offset caching, and most override only AnimationID.
    /// </summary>
    public abstract class BarrelPartInfo : GunPartInfo
    {
        /// <summary>
        /// Static, so one value is shared by all barrel subclasses and reported through
        /// AvailableStats.
        /// </summary>
        private static readonly int m_availableStats = 199;

        public override WeaponParts PartType { get { return WeaponParts.Barrel; } }
        /// <summary>
        /// Every barrel reports the Default priority value. No subclass in this file overrides it.
        /// </summary>
        public override float Priority { get { return GunPartPriority.Default.GetValue(); } }
        public override int AvailableStats { get { return m_availableStats; } }

        /// <summary>
        /// Backing cache for MuzzleOffset. Vector2.Zero doubles as the "not yet computed" marker,
        /// so the field starts unset and is filled on the first read.
        /// </summary>
        private Vector2 mCachedMuzzleOffset;
        /// <summary>
        /// Virtual so a subclass can return a fixed offset instead. FACommandoBarrel and
        /// TerminationBarrel do this, which skips this getter and its cache entirely.
        /// </summary>
        public virtual Vector2 MuzzleOffset
        {
            get
            {
                // If ComputeMuzzleOffset itself returns (0, 0), the cache stays equal to the
                // marker value and the computation runs again on every read.
                if (mCachedMuzzleOffset == Vector2.Zero)
                    mCachedMuzzleOffset = ComputeMuzzleOffset();
                return mCachedMuzzleOffset;
            }
        }

        /// <summary>
        /// Derives the barrel's share of the gun's stats. It dereferences Gun.Stats, so Gun must be
        /// assigned before this runs. Indices 0, 1 and 7 are scaled by the part ratios for POW, ELM
        /// and WT, index 2 is copied unchanged, and indices 3 to 5 are zeroed. Index 6 is then
        /// derived from the first three results.
        /// </summary>
        protected override void ComputeStats()
        {
            // A new array on each call, so values from an earlier computation never carry over.
            mComputedStats = new float[8];
            mComputedStats[0] = Gun.Stats[0] * GetPartRatio(PartStats.POW);
            mComputedStats[1] = Gun.Stats[1] * GetPartRatio(PartStats.ELM);
            // Index 2 is taken whole rather than scaled by a part ratio. It feeds the index 6
            // formula with a weight of -5.
            mComputedStats[2] = Gun.Stats[2];
            mComputedStats[3] = 0;
            mComputedStats[4] = 0;
            mComputedStats[5] = 0;
            // Index 6 is filled last because its formula reads the values already stored in slots
            // 0, 1 and 2.
            mComputedStats[7] = Gun.Stats[7] * GetPartRatio(PartStats.WT);
            float endDmg = mComputedStats[0];
            float endEle = mComputedStats[1];
            float endRC = mComputedStats[2];
            // Index 6 falls as damage, element and index 2 grow, rises by 3 per rank step, and
            // carries a fixed -5. For example, with index 0 at 50, index 1 at 0, index 2 at 1 and
            // RequiredRank casting to 2, the terms are (50 + 0) * -0.02 = -1, then 1 * -5 = -5,
            // then 2 * 3 = 6, giving -1 - 5 + 6 - 5 = -5. The cast uses the Ranks enum's
            // underlying integer, so renumbering that enum changes this result.
            mComputedStats[6] = (endDmg + endEle) * -0.02f
                              + endRC * -5
                              + (int)RequiredRank * 3 - 5;
        }
    }

    /// <summary>
    /// Each class from here to the end returns a different AnimationID, together covering 0 to 114
    /// with no gaps. IDs are not given out in file order (BoltSixShooterBarrel is 95), so a new
    /// barrel's ID cannot be inferred from its position.
    /// </summary>
    public class ApocalypseBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 0; } }
    }

    public class ArmadilloShotBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 1; } }
    }

    public class ArmyLeaderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 2; } }
    }

    public class ArtilleryJagerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 3; } }
    }

    public class AtomColliderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 4; } }
    }

    public class AvalancheBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 5; } }
    }

    public class BerserkerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 6; } }
    }

    public class BioHazardBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 7; } }
    }

    public class BlackThorneBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 8; } }
    }

    public class BlizzardBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 9; } }
    }

    public class BoltSixShooterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 95; } }
    }

    public class Clint500Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 10; } }
    }

    public class CobrettiBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 11; } }
    }

    public class CrimsonDragonBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 12; } }
    }

    public class CrusherCannonBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 13; } }
    }

    public class Destructor9Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 101; } }
    }

    public class DetroitEnforcerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 96; } }
    }

    public class DreadBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 98; } }
    }

    public class DunaliBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 14; } }
    }

    public class FACommandoBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 15; } }
        /// <summary>
        /// Builds a new fixed vector on every read. This bypasses ComputeMuzzleOffset and the base
        /// cache, so any change to the base computation has no effect on this barrel.
        /// </summary>
        public override Vector2 MuzzleOffset { get { return new Vector2(61, 22); } }
    }

    public class FinalJusticeBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 114; } }
    }

    public class FirestarterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 16; } }
    }

    public class FlamethrowerBarrel : BarrelPartInfo
    {
        /// <summary>
        /// Eight entries, matching the length ComputeStats builds. Using the slot mapping in
        /// ComputeStats, 0 sits in the POW slot, 90 in the ELM slot, 20 in slot 6 and 1.2 in the WT
        /// slot.
        /// </summary>
        private static readonly float[] m_stats = new float[] { 0, 90, 0, 0, 0, 0, 20, 1.2f };

        public override int AnimationID { get { return 17; } }
        /// <summary>
        /// Hands the same static array to every caller rather than a copy, so all
        /// FlamethrowerBarrel instances see one shared array.
        /// </summary>
        public override float[] Stats { get { return m_stats; } }
    }

    public class FlusherBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 18; } }
    }

    public class FoamisherBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 100; } }
    }

    public class Frazetta93SBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 99; } }
    }

    public class FreedomFighterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 19; } }
    }

    public class GhostBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 20; } }
    }

    public class GriffonVultureBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 21; } }
    }

    public class GrinderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 22; } }
    }

    public class HappyBirthdayBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 23; } }
    }

    public class HeavenlySpearBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 24; } }
    }

    public class HorseBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 25; } }
    }

    public class IroncladBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 26; } }
    }

    public class IronhornBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 107; } }
    }

    public class JackalBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 27; } }
    }

    public class JokerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 102; } }
    }

    public class K9InterceptorBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 28; } }
    }

    public class K9PistolBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 103; } }
    }

    public class KarabinerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 29; } }
    }

    public class LifetakerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 104; } }
    }

    public class LiveWireBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 30; } }
    }

    public class M16Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 31; } }
    }

    public class M40RifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 32; } }
    }

    public class MagmastormBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 33; } }
    }

    public class MetalWolfBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 34; } }
    }

    public class MignolaBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 105; } }
    }

    public class MinigunBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 35; } }
    }

    public class MobileSGunBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 36; } }
    }

    public class MunsterShotBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 37; } }
    }

    public class NovusMortemBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 110; } }
    }

    public class OCP90Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 38; } }
    }

    public class PatrolRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 39; } }
    }

    public class PaybackBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 40; } }
    }

    public class PolarBrigadeBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 41; } }
    }

    public class PrestigeBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 106; } }
    }

    public class PulsarBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 42; } }
    }

    public class PythonBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 43; } }
    }

    public class RaidShotBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 44; } }
    }

    public class RazorbackBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 45; } }
    }

    public class ReconRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 46; } }
    }

    public class RegulatorBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 97; } }
    }

    public class RevolterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 47; } }
    }

    public class Reyder47Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 48; } }
    }

    public class SabotageBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 49; } }
    }

    public class ScanRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 50; } }
    }

    public class SentinelBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 51; } }
    }

    public class ShadowBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 52; } }
    }

    public class ShockwaveBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 53; } }
    }

    public class SlimerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 54; } }
    }

    public class SOCOMBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 108; } }
    }

    public class SparkBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 109; } }
    }

    public class SpartanBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 55; } }
    }

    public class SpecOpsRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 56; } }
    }

    public class SpiralRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 57; } }
    }

    public class SpitfireBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 58; } }
    }

    public class SteelAssaultBarrel : BarrelPartInfo
    {
        /// <summary>
        /// Static, so every SteelAssaultBarrel reports the same requirement list. It is the only
        /// class in this file that overrides MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Steel, 2),
            new MaterialRequirement(ItemType.BladeShard, 1),
        };

        public override int AnimationID { get { return 59; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }

    public class StrikerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 60; } }
    }

    public class SturmRifleBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 61; } }
    }

    public class SWAT12Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 62; } }
    }

    public class TerminationBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 63; } }
        /// <summary>
        /// Same pattern as FACommandoBarrel: a fixed offset that bypasses the cached computation.
        /// It sits 16 units further along X (77 versus 61) at the same Y of 22.
        /// </summary>
        public override Vector2 MuzzleOffset { get { return new Vector2(77, 22); } }
    }

    public class TommyGunBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 64; } }
    }

    public class ToxicTempestBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 65; } }
    }

    public class TrencherBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 66; } }
    }

    public class TributeBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 67; } }
    }

    public class TromboneBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 68; } }
    }

    public class TrooperShotBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 69; } }
    }

    public class ViolencePistolBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 111; } }
    }

    public class ViolentImpactBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 70; } }
    }

    public class VolcannonBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 71; } }
    }

    public class WarHammerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 72; } }
    }

    public class WhirlybirdBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 112; } }
    }

    public class ZF_1Barrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 113; } }
    }

    /// <summary>
    /// From here the classes are no longer alphabetical. IDs 73 to 94 are assigned in a mixed order
    /// (ChoppyBarrel is 76, KickMasterBarrel is 86).
    /// </summary>
    public class AbsoluteZeroBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 73; } }
    }

    public class ArcBlasterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 74; } }
    }

    public class CausticAvengerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 75; } }
    }

    public class CrystalizerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 77; } }
    }

    public class GrimReaperBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 78; } }
    }

    public class HawkEyeBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 79; } }
    }

    public class JudgementDayBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 80; } }
    }

    public class KickMasterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 86; } }
    }

    public class KingCobraBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 81; } }
    }

    public class MissileFuryBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 82; } }
    }

    public class QuantumRaiderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 83; } }
    }

    public class SidewinderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 84; } }
    }

    public class SpreaderBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 85; } }
    }

    public class BeehiveBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 87; } }
    }

    public class MaelstromBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 88; } }
    }

    public class SplinterBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 89; } }
    }

    public class ChoppyBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 76; } }
    }

    public class EliminatorBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 90; } }
    }

    public class PowerGauntletBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 92; } }
    }

    public class MegaSmasherBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 91; } }
    }

    public class BulldozerBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 93; } }
    }

    public class TimeLMGBarrel : BarrelPartInfo
    {
        public override int AnimationID { get { return 94; } }
    }
}
