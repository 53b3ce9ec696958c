/*
 * Works out the statistics, price, materials and ammo upgrades of a single gun part as a share of
 * the full gun it belongs to. The extension class holds lookup tables indexed by enum values
 * (priority layers, active-reload presets, weights, range modifiers, per-part stat shares) and a
 * DPS formula over a stat array. GunPartInfo finds its gun from its type name and lazily computes
 * a ratio per stat. It first spreads the table shares over the parts the gun actually has, then
 * lets barrel, sight and stock claim rank-based shares, with the other parts giving up the
 * difference. Results are cached in fields and are computed once per instance.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;

namespace Paris.Game.Data
{
    public static class GunDataExtensions
    {
        /// <summary>
        /// Each priority level is a whole multiple of this layer step, from two steps for Under up
        /// to five for Top.
        /// </summary>
        private static readonly float GUNPART_PRIORITY_LAYER = 0.00016666665f;

        public static float GetValue(this GunPartInfo.GunPartPriority val)
        {
            // Indexed by the enum value, so the table must list the levels in GunPartPriority
            // order; Count has no entry.
            return GUNPART_PRIORITY[(int)val];
        }

        private static readonly float[] GUNPART_PRIORITY = 
        {
            GUNPART_PRIORITY_LAYER * 2,
            GUNPART_PRIORITY_LAYER * 3,
            GUNPART_PRIORITY_LAYER * 4,
            GUNPART_PRIORITY_LAYER * 5,
        };

        /// <summary>
        /// The array is indexed by the profile value, so its entries must stay in Profiles order;
        /// in every preset the green zone lies inside the yellow zone.
        /// </summary>
        public static GunPartInfo.ActiveReloadInfo GetInfo(this GunPartInfo.ActiveReloadInfo.Profiles profile)
        {
            return ACTIVE_RELOAD_PRESETS[(int)profile];
        }

        private static readonly GunPartInfo.ActiveReloadInfo[] ACTIVE_RELOAD_PRESETS =
        {
            //  Default
            new GunPartInfo.ActiveReloadInfo(45, 85, 50, 60),
            //  Easy
            new GunPartInfo.ActiveReloadInfo(40, 90, 45, 65),
            //  Hard
            new GunPartInfo.ActiveReloadInfo(50, 80, 55, 60),
            //  Very Hard
            new GunPartInfo.ActiveReloadInfo(55, 75, 57, 60),
            //  Easy Perfect
            new GunPartInfo.ActiveReloadInfo(40, 90, 40, 80),
            //  Hard Perfect
            new GunPartInfo.ActiveReloadInfo(50, 80, 55, 56),
        };

        /// <summary>
        /// One weight per GunType value, in enum order; seven entries.
        /// </summary>
        private static readonly float[] DEFAULT_WEIGHT = { 1.0f, 2.0f, 3.5f, 3.5f, 4.0f, 7.5f, 10.0f };

        public static float GetWeight(this GunType guntype)
        {
            return DEFAULT_WEIGHT[(int)guntype];
        }

        /// <summary>
        /// Longer ranges scale damage closer to 1.0; the table has one entry per GunRange value.
        /// </summary>
        private static readonly float[] DPS_RANGE_MODIFIER = { 0.9f, 0.93f, 0.97f, 1.0f };

        public static float GetDpsModifier(this GunRange range)
        {
            return DPS_RANGE_MODIFIER[(int)range];
        }
        /// <summary>
        /// One cap per rank index; the last two are int.MaxValue, which bounds nothing.
        /// </summary>
        public static readonly int[] DPS_MAX_BY_RANK = { 900, 1000, 1400, 1800, 2100, 2200, 2600, 3000, 3500, int.MaxValue, int.MaxValue };

        /// <summary>
        /// stats is read by fixed position: 0 damage, 1 elemental, 2 range as an enum value, 3
        /// rate, 4 reload, 5 a fire-time value and 6 crit. Automatic uses the rate as the shot
        /// count, burst uses 75% of it, semi-automatic always uses 6 and other triggers use 1.
        /// </summary>
        public static float GetDPS(this float[] stats, ShotType trigger)
        {
            float baseDamage = 0;
            float dmg = stats[0] + 100;
            float elm = stats[1];
            float rangeDmgModifier = GetDpsModifier((GunRange)(int)stats[2]);
            float crt = stats[6];
            float ftRate = stats[5];
            float reldmg = stats[4];

            // Crit bonus grows faster than linearly, for example crt 0 gives 0 and crt 100 gives 2
            // × 1.025^100, about 23.6, read below as +23.6%.
            float critMult = crt / 50f * (float)Math.Pow(1.025, crt);
            float shots = 1f;

            switch (trigger)
            {
                case ShotType.Automatic:
                    shots = stats[3];
                    break;
                case ShotType.SemiAutomatic:
                    shots = 6;
                    break;
                case ShotType.Burst:
                    shots = stats[3] * 0.75f;
                    break;
            }

            // Per shot: the range-scaled damage, plus the crit percentage, minus half of it scaled
            // by the missing crit (at crt 0 this halves the damage, at crt 100 it removes
            // nothing), plus elemental, all times the shot count.
            baseDamage = ((dmg * rangeDmgModifier) + ((dmg * rangeDmgModifier) * (critMult / 100)) - ((dmg * rangeDmgModifier) / 2 * (100 - crt) / 100) + elm) * shots;
            // This factor is the share of time spent firing, for example ftRate 10, 5 shots and
            // reldmg 2 give 2 / (2 + 2) = 0.5; it is never negative.
            baseDamage *= Math.Max(1 - 1 / ((ftRate) / shots + reldmg) * reldmg, 0);

            return baseDamage;
        }

        /// <summary>
        /// The share of a stat each part type provides, indexed by WeaponParts; each of these three
        /// tables sums to 1.0 across its entries, and the last entry is 0 in all of them.
        /// </summary>
        private static readonly float[] PART_STATS_RATIO = { 0.4f, 0.2f, 0.15f, 0.1f, 0.15f, 0.0f };
        public static float GetStatsRatio(this WeaponParts part)
        {
            return PART_STATS_RATIO[(int)part];
        }
        private static readonly float[] ACCURACY_STATS_RATIO = { 0.7f, 0.0f, 0.0f, 0.15f, 0.15f, 0.0f };
        public static float GetAccuracyRatio(this WeaponParts part)
        {
            return ACCURACY_STATS_RATIO[(int)part];
        }
        private static readonly float[] POWER_STATS_RATIO = { 0.9f, 0.1f, 0.0f, 0.0f, 0.0f, 0.0f };
        public static float GetPowerRatio(this WeaponParts part)
        {
            return POWER_STATS_RATIO[(int)part];
        }
    }

    public abstract class GunPartInfo : ItemInfo
    {
        public struct ActiveReloadInfo
        {
            public int YellowZoneStart;
            public int YellowZoneEnd;
            public int GreenZoneStart;
            public int GreenZoneEnd;

            /// <summary>
            /// Start and end values of the yellow and green windows, stored as given.
            /// </summary>
            public ActiveReloadInfo(int ys, int ye, int gs, int ge)
            {
                YellowZoneStart = ys;
                YellowZoneEnd = ye;
                GreenZoneStart = gs;
                GreenZoneEnd = ge;
            }

            public enum Profiles
            {
                Default = 0,
                Easy,
                Hard,
                VeryHard,
                EasyPerfect,
                HardPerfect,
                Count,
            }
        }

        /// <summary>
        /// Subclasses supply the draw priority, the bit mask of stats they carry (read by
        /// ImplementsStat) and their part type.
        /// </summary>
        public abstract float Priority { get; }

        public abstract int AvailableStats { get; }

        public abstract WeaponParts PartType { get; }

        /// <summary>
        /// Lazily filled caches: the gun, ammo upgrades, materials, rounded stats and stat ratios,
        /// each computed once on first access.
        /// </summary>
        private GunData mData;
        protected AmmunitionTypeUpgrade[] mAmmoUpgrade;
        protected MaterialRequirement[] mMaterials;
        protected float[] mComputedStats = null;
        protected float[] mComputedRatios = null;
        protected float mAmmoTypeRatio;

        /// <summary>
        /// Must fill mComputedStats with at least PartStats.Count values before Stats rounds them.
        /// </summary>
        protected abstract void ComputeStats();

        public enum GunPartPriority
        {
            Under = 0,
            Default,
            Over,
            Top,
            Count
        }

        public override int NameLocID
        {
            get { return Gun.NameLocID; }
        }

        public override int DescriptionLocID
        {
            get { return Gun.DescriptionLocID; }
        }

        public override IAP[] IAPRequirement
        {
            get { return Gun == null ? null : Gun.IAPRequirement; }
        }

        public virtual int AnimationID { get { return 0; } }

        public virtual int ClipRenderSize { get { return 20; } }

        public override int MaximumInventoryQty
        {
            get
            {
                return 1;
            }
        }

        public override Ranks RequiredRank
        {
            get
            {
                if (Gun != null)
                    return Gun.RequiredRank;
                else
                    return Ranks.Recruit;
            }
        }

        public virtual ElementalType ELMType
        {
            // Ammunition parts, and parts with no gun, report ElementalType.Count instead of an
            // element.
            get
            {
                if (PartType != WeaponParts.Ammunition && Gun != null)
                    return Gun.ELMType;
                else
                    return ElementalType.Count;
            }
        }      

        public virtual GunType GunType
        {
            get
            {
                if (Gun == null)
                    return GunType.HandGun;
                else
                    return Gun.GunType;
            }
        }

        public virtual AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
	        get 
	        { 
                // ComputeRatios runs first so mAmmoTypeRatio is set before it scales each upgrade;
                // for example an upgrade of 10 at ratio 0.05 gives 0.5, rounded up to 1.
                if(mAmmoUpgrade == null)
                {
                    ComputeRatios();
                    if (Gun != null)
                    {                        
                        var tmp = Gun.AmmoUpgrades;
                        mAmmoUpgrade = new AmmunitionTypeUpgrade[tmp.Length];
                        for (int i = 0; i < tmp.Length; ++i )
                        {
                            mAmmoUpgrade[i] = new AmmunitionTypeUpgrade();
                            mAmmoUpgrade[i].AmmunitionType = tmp[i].AmmunitionType;
                            mAmmoUpgrade[i].UpgradeValue = (int)Math.Ceiling(tmp[i].UpgradeValue * mAmmoTypeRatio);
                        }
                    }
                    else
                    {
                        mAmmoUpgrade = new AmmunitionTypeUpgrade[0];
                    }                
                }

                return mAmmoUpgrade;
	        }
        }

        public override float Price
        {
            get 
            {
                // A gun priced 0, or no gun at all, gives a part price of 0; otherwise for example
                // price 100 at weight share 0.4 gives 40 + 0.95 = 40.95.
                if (Gun != null && Gun.Price != 0)
                {
                    return (float)Math.Floor(Gun.Price * GetPartRatio(PartStats.WT)) + 0.95f;
                }
                return 0;
            }
        }

        public override MaterialRequirement[] MaterialsNeeded 
        {
            get 
            {
                if(mMaterials == null)
                {
                    if(Gun == null)
                    {
                        mMaterials = new MaterialRequirement[0];
                    }
                    else
                    {
                        // A per-part material, when its type is not None, goes first, and the
                        // gun's materials follow shifted by one slot.
                        MaterialRequirement weaponMat = Gun.MaterialNeededByPart[(int)PartType];
                        bool includeWeaponPart = weaponMat.MaterialType != ItemType.None;

                        mMaterials = new MaterialRequirement[Gun.MaterialsNeeded.Length + (includeWeaponPart ? 1 : 0)];
                        if(includeWeaponPart)
                            mMaterials[0] = Gun.MaterialNeededByPart[(int)PartType];

                        for(int i = 0; i < Gun.MaterialsNeeded.Length; ++i)
                        {
                            int index = i + (includeWeaponPart ? 1 : 0);
                            mMaterials[index] = new MaterialRequirement();
                            mMaterials[index].MaterialType = Gun.MaterialsNeeded[i].MaterialType;
                            // Each gun material is scaled by the part's weight share and rounded
                            // up, so 7 units at 0.4 becomes 3.
                            mMaterials[index].Count = (int)Math.Ceiling(Gun.MaterialsNeeded[i].Count * GetPartRatio(PartStats.WT));
                        }
                    }
                }

                return mMaterials;
            }
        }

        public GunData Gun
        {
            get 
            {
                if (mData != null)
                    return mData;
                // The gun name is the class name with the part type's name removed, so a class
                // named XBarrel with PartType Barrel looks up gun X.
                string gunName = GetType().Name.Replace(PartType.ToString(), "");
                mData = GunData.GetGunData(gunName);
                return mData;
            }
        }

        public virtual float[] Stats
        {
            get
            {
                if(mComputedStats == null)
                {
                    ComputeStats();
                    // SPD, RLD and WT keep two decimals; every other stat is rounded to a whole
                    // number.
                    for(int i = 0; i < (int)PartStats.Count; ++i)
                    {
                        if(i != (int)PartStats.SPD &&
                           i != (int)PartStats.RLD &&
                           i != (int)PartStats.WT)
                        {
                            mComputedStats[i] = (float)Math.Round(mComputedStats[i]);
                        }
                        else
                            mComputedStats[i] = (float)Math.Round(mComputedStats[i], 2);
                    }
                }

                // A copy is returned so callers cannot change the cached values.
                return (float[])mComputedStats.Clone();
            }
        }

        /// <summary>
        /// Returns original value of d = d1 / (d1 + d2 + ...) 
        /// </summary>
        private float GetUnmodifiedPartRatio(PartStats stats)
        {
            // ELM uses the same power table as POW, and every stat other than ACC, POW and ELM
            // uses the general stats table.
            switch (stats)
            {
                case PartStats.ACC:
                    return PartType.GetAccuracyRatio();
                case PartStats.POW:
                    return PartType.GetPowerRatio();
                case PartStats.ELM:
                    return PartType.GetPowerRatio();
                default:
                    return PartType.GetStatsRatio();                              
            }
        }

        protected float GetPartRatio(PartStats stats)
        {
            // Ratios are computed on first use and reused afterwards.
            ComputeRatios();
            return mComputedRatios[(int)stats];
        }

        private float GetAmmoTypeRatio()
        {
            ComputeRatios();
            return mAmmoTypeRatio;
        }

        private void ComputeRatios()
        {
            // Runs once, only while no ratios exist and a gun is found; other parts' ratios are
            // computed through their own calls, which recurse into this method.
            if (mComputedRatios == null && Gun != null)
            {
                mComputedRatios = new float[(int)PartStats.Count];
                var parts = Gun.GunParts;

                #region Normal Stats
                for(PartStats i = PartStats.POW; i < PartStats.Count; ++i)
                {
                    float val = GetUnmodifiedPartRatio(i);
                    // With fewer than six parts, the shares are rescaled over the parts that carry
                    // the stat, which gives val / sum; for example shares 0.4 and 0.2 become 0.4 /
                    // 0.6 ≈ 0.667 and 0.2 / 0.6 ≈ 0.333.
                    if (parts.Count  < 6)
                    {
                        float sum = parts.Where(p => p.ImplementsStat(i)).Sum(p => p.GetUnmodifiedPartRatio(i));
                        float leftover = 1f - sum;
                        val = (val / sum) * leftover + val;
                    }
                    mComputedRatios[(int)i] = val;
                }

                if (parts.Any(part => part is BarrelPartInfo))
                {
                    if (PartType == WeaponParts.Barrel)
                    {
                        // The barrel's elemental share is a rank-based amount over the gun's ELM
                        // stat, capped at 0.5; for example (5 + 1 × 5) / 40 = 0.25 at rank value
                        // 1.
                        float elmr = Math.Min((5f + (int)RequiredRank * 5f) / Gun.Stats[(int)PartStats.ELM], 0.5f);
                        mComputedRatios[(int)PartStats.ELM] = elmr;

                        float mr = mComputedRatios[(int)PartStats.WT];
                        // The barrel's power share grows with rank and with its own weighted WT
                        // contribution, drops with range and the elemental amount it already took,
                        // and is capped at 0.5.
                        float powr = Math.Min((10f + (int)RequiredRank * 10f + Gun.Stats[(int)PartStats.WT] * mr * ((int)RequiredRank + 1) - 
                                            Gun.Stats[(int)PartStats.RNG] * ((int)RequiredRank + 1) - elmr * Gun.Stats[(int)PartStats.ELM]) / Gun.Stats[(int)PartStats.POW], 0.5f);
                        mComputedRatios[(int)PartStats.POW] = powr;
                    }
                    else
                    {
                        if(ImplementsStat(PartStats.POW))
                        {
                            var broot = parts.Where(p => p is BarrelPartInfo).FirstOrDefault() as BarrelPartInfo;
                            var mod = broot.GetPartRatio(PartStats.POW);
                            var rec = mComputedRatios[(int)PartStats.POW];

                            // Every other part that carries the stat gives up exactly the amount
                            // by which the barrel's share exceeds its table value.
                            rec -= (mod - broot.GetUnmodifiedPartRatio(PartStats.POW));

                            mComputedRatios[(int)PartStats.POW] = rec;
                        }
                        if (ImplementsStat(PartStats.ELM))
                        {
                            var broot = parts.Where(p => p is BarrelPartInfo).FirstOrDefault() as BarrelPartInfo;
                            var mod = broot.GetPartRatio(PartStats.ELM);
                            var rec = mComputedRatios[(int)PartStats.ELM];

                            rec -= (mod - broot.GetUnmodifiedPartRatio(PartStats.ELM));

                            mComputedRatios[(int)PartStats.ELM] = rec;
                        }
                    }
                }
                #endregion

                #region Sight and Stock Accuracy

                // The flag is set when either a sight or a stock exists, and makes the receiver
                // take the accuracy that remains.
                bool sightExists = false;
                if(parts.Any(part => part is SightPartInfo))
                {
                    sightExists = true;
                    if(PartType == WeaponParts.Sight)
                    {
                        float mr = mComputedRatios[(int)PartStats.WT];
                        // A sight's accuracy share is its weighted WT contribution times (rank +
                        // 1), plus rank + 1 + 5, over the gun's ACC stat.
                        float n = (Gun.Stats[(int)PartStats.WT] * mr * ((int)RequiredRank + 1) + ((int)RequiredRank + 1) + 5f) / Gun.Stats[(int)PartStats.ACC];
                        mComputedRatios[(int)PartStats.ACC] = n;
                    }
                }

                if(parts.Any(part => part is StockPartInfo))
                {
                    sightExists = true;
                    if(PartType == WeaponParts.Stock)
                    {
                        float mr = mComputedRatios[(int)PartStats.WT];
                        // A stock works like the sight but adds (rank + 1) × 0.75 in place of rank
                        // + 6.
                        float n = (Gun.Stats[(int)PartStats.WT] * mr * ((int)RequiredRank + 1) + ((int)RequiredRank + 1) * 0.75f) / Gun.Stats[(int)PartStats.ACC];
                        mComputedRatios[(int)PartStats.ACC] = n;
                    }
                }

                if (sightExists && PartType == WeaponParts.Receiver)
                {
                    var stock = parts.Where(p => p is StockPartInfo).FirstOrDefault() as StockPartInfo;
                    var sight = parts.Where(p => p is SightPartInfo).FirstOrDefault() as SightPartInfo;

                    // The receiver keeps 1 minus whatever the stock and the sight claimed; a
                    // missing one subtracts nothing.
                    mComputedRatios[(int)PartStats.ACC] = 1;
                    mComputedRatios[(int)PartStats.ACC] -= stock != null ? stock.GetPartRatio(PartStats.ACC) : 0f;
                    mComputedRatios[(int)PartStats.ACC] -= sight != null ? sight.GetPartRatio(PartStats.ACC) : 0f;
                }
                #endregion

                #region Ammmo Type Related

                if (PartType == WeaponParts.Receiver)
                {
                    // The receiver takes the remainder after every other part's ammo share, so all
                    // shares add up to 1.
                    float ratios = parts.Where(p => p.PartType != WeaponParts.Receiver).Sum(p => p.GetAmmoTypeRatio());

                    mAmmoTypeRatio = 1.0f - ratios;
                }
                else
                {
                    float ammmod = 0.0f;
                    if (PartType == WeaponParts.Barrel) ammmod = 0.03f;
                    if (PartType == WeaponParts.Magazine) ammmod = 0.06f;
                    if (PartType == WeaponParts.Sight) ammmod = 0.06f;
                    if (PartType == WeaponParts.Stock) ammmod = 0.09f;

                    // Fixed per-part base plus 0.01 per rank step; for example a barrel at rank
                    // value 2 gets 0.03 + 0.02 = 0.05, and part types not listed start from 0.
                    mAmmoTypeRatio = ammmod + (int)RequiredRank * 0.01f;
                }
                #endregion
            }

        }

        protected Vector2 ComputeMuzzleOffset()
        {
            var muzzle = Vector2.Zero;

            //CREATE TEMP SPRITE TO USE THE FRAME DATA
            var spr = new AnimatedObject2d();
            spr.AnimationSetPath = @"2d\Animations\GameObjects\Weapon\" + PartType + @"\" + PartType;
            spr.CurrentAnimation = AnimationID;
            
            var rect = spr.CurrentFrame.rect;
            // The muzzle X is the right edge of the frame (offset plus width), and Y is fixed at
            // 22.
            muzzle.X = spr.CurrentFrame.pos.X + rect.Width;
            muzzle.Y = 22f; 

            return muzzle;
        }

        public bool ImplementsStat(PartStats i_stat)
        {
            var avail = AvailableStats;
            // Each stat is one bit at its enum index, so a stat with value 3 tests bit 8.
            var key = 1 << (int)i_stat;
            return (avail & key) != 0;
        }
    }
}
