/*
 * Holds a gun's static data: localisation IDs, an eight-entry stat array, crafting materials and
 * its parts, with defaults set in the constructor that subclasses replace through the protected
 * setters. GunParts finds part infos by joining the runtime type name with each WeaponParts member
 * name, and HasCompleteSet checks a slot array against the parts of the gun that owns slot 0.
 * RequiredRank and Price are both derived from the DPS that GunDataExtensions computes from Stats
 * and TriggerType. GetGunData creates instances by reflection on a class name and caches them. The
 * sound getters prefer a subclass override on a complete gun and otherwise fall back to a
 * per-GunType default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Paris.Game.Data
{
    public abstract class GunData
    {
        /// <summary>
        /// Null until GunParts is first read; after that the same list is returned and is never
        /// rebuilt.
        /// </summary>
        private List<GunPartInfo> mParts;
        /// <summary>
        /// Ranks.Count marks "not set". A subclass may assign a rank to force it; otherwise
        /// RequiredRank computes one and stores it here, so later reads keep that value even if
        /// Stats change.
        /// </summary>
        protected Ranks mRank = Ranks.Count;

        public GunData()
        {
            NameLocID = 104;
            DescriptionLocID = NameLocID;
            ELMType = ElementalType.Count;

            AmmoUpgrades = new AmmunitionTypeUpgrade[0];
            MaterialsNeeded = new MaterialRequirement[0];
            // Six entries, all MaterialRequirement.None, indexed by part slot.
            MaterialNeededByPart = new MaterialRequirement[] {
                MaterialRequirement.None,
                MaterialRequirement.None,
                MaterialRequirement.None,
                MaterialRequirement.None,
                MaterialRequirement.None,
                MaterialRequirement.None
            };
            // Index 7 is the weight that Price divides by, so its 0.01 default keeps that divisor
            // nonzero.
            Stats = new float[] {
                0.01f,
                0f,
                0f,
                0.01f,
                0.01f,
                0.01f,
                1f,
                0.01f
            };
        }

        public int NameLocID { get; protected set; }
        public int DescriptionLocID { get; protected set; }
        public ShotType TriggerType { get; protected set; }
        public GunType GunType { get; protected set; }
        public AmmunitionTypeUpgrade[] AmmoUpgrades { get; protected set; }
        public float[] Stats { get; protected set; }
        public MaterialRequirement[] MaterialsNeeded { get; protected set; }
        public MaterialRequirement[] MaterialNeededByPart { get; protected set; }
        public ElementalType ELMType { get; protected set; }

        /// <summary>
        /// The base returns null, so callers must treat null as having no requirement.
        /// </summary>
        public virtual IAP[] IAPRequirement { get { return null; } }
        public List<GunPartInfo> GunParts
        {
            get
            {
                if (mParts != null)
                    return mParts;

                mParts = new List<GunPartInfo>();
                // Because i is a WeaponParts value, i.ToString() gives the member name rather than
                // a number, so a subclass SWAT12 looks up "SWAT12" followed by each member name.
                // Names with no item info are skipped, so list positions do not match slot
                // indexes.
                for (WeaponParts i = 0; i < WeaponParts.Count; i++)
                {
                    var partname = GetType().Name + i.ToString();
                    var part = ItemData.GetItemInfo<GunPartInfo>(partname);
                    if (part != null)
                    {
                        mParts.Add(part);
                    }
                }

                return mParts;
            }
        }

        public virtual Ranks RequiredRank
        {
            get
            {
                if (mRank != Ranks.Count)
                {
                    // rank has been hardforced in the Gun data
                    return mRank;
                }

                // automatic rank calculation based on DPS
                float dps = DPS;
                // If the DPS reaches or passes every rank cap, the loop never breaks and the rank
                // stays the highest one.
                mRank = (Ranks)((int)Ranks.Count - 1);
                // Picks the first rank whose cap is above the DPS, which assumes DPS_MAX_BY_RANK
                // ascends. For example, with caps of 10 and 20 and a DPS of 15, index 0 fails and
                // index 1 breaks, giving rank 1.
                for (int i = 0; i < (int)Ranks.Count; i++)
                {
                    if (dps < GunDataExtensions.DPS_MAX_BY_RANK[i])
                    {
                        mRank = (Ranks)i;
                        break;
                    }
                }
                return mRank;
            }
        }
        public float DPS
        {
            get { return GunDataExtensions.GetDPS(Stats, TriggerType); }
        }

        public virtual float Price
        {
            get
            {
                float price = 0;

                // The base price is DPS squared divided by 1000, so a DPS of 100 gives 0.1 and
                // then 10. The weight term scales that base by one plus the eased factor taken
                // between -0.25 and 0.25.
                float DPS = GunDataExtensions.GetDPS(Stats, TriggerType);

                // price of damage
                float DPSPrice = DPS / 1000;
                float DPSByDPSPrice = DPS * DPSPrice;

                // scaling by weight base on damage:
                // smaller weight on higher damage should mean a better price
                float Weight = Stats[7];
                // The type's reference weight over this gun's weight, halved: a gun exactly at the
                // reference weight gives 0.5, and lighter guns move toward 1 before clamping.
                float WeightClamped = GunDataExtensions.GetWeight(this.GunType) / Weight * 0.5f;
                float WeightNormalized = ParisMath.Clamp(WeightClamped, 0, 1);
                float WeightEased = Paris.System.Helper.Easing.EaseInOut(-0.25f, 0.25f, WeightNormalized,
                    Paris.System.Helper.EasingType.Quintic, Paris.System.Helper.EasingType.Quintic);

                price = DPSByDPSPrice + WeightEased * DPSByDPSPrice;

                return price;
            }
        }

        /// <summary>
        /// Shared by every caller and keyed by class name. It also stores null for names that did
        /// not resolve, so a repeated miss skips reflection.
        /// </summary>
        private static Dictionary<string, GunData> msGundata = new Dictionary<string, GunData>();

        /// <summary>
        /// Maps each item type to its part info, then requires a complete set whose gun is exactly
        /// SWAT12 and not a subclass of it.
        /// </summary>
        public static bool HasSwat12(ItemType[] parts)
        {
            string name;
            GunData gun;
            var partInfos = parts.Select(p => ItemData.GetItemInfo<GunPartInfo>(p)).ToArray();
            bool isCompleteGun = GunData.HasCompleteSet(partInfos, out gun, out name);
            return gun != null && isCompleteGun && gun.GetType() == typeof(SWAT12);
        }

        public static bool HasCompleteSet(GunPartInfo[] parts)
        {
            string name;
            GunData gun;
            return GunData.HasCompleteSet(parts, out gun, out name);
        }

        public static bool HasCompleteSet(GunPartInfo[] parts, out string name)
        {
            GunData gun;
            return GunData.HasCompleteSet(parts, out gun, out name);
        }

        /// <summary>
        /// parts is indexed by WeaponParts slot and needs at least WeaponParts.Count entries. Slot
        /// 0 decides which gun is being checked, and a null slot 0 gives false with an empty name
        /// and a null gun.
        /// </summary>
        public static bool HasCompleteSet(GunPartInfo[] parts, out GunData gun, out string name)
        {
            name = string.Empty;
            gun = null;
            var part = parts[0];
            if (part == null)
            {
                return false;
            }

            bool ammoTypeUpgrade = false;

            for (int i = 0; i < (int)WeaponParts.Count; i++)
            {
                GunPartInfo p1 = null;
                // Takes the gun's own part for slot i, if it defines one.
                var tmpp1 = part.Gun.GunParts.Where(p => (int)p.PartType == i);
                if (tmpp1.Any())
                    p1 = tmpp1.First();
                // A slot the receiver gun has a part for must hold that very part: an empty or
                // conflicting slot causes false.
                var p2 = parts[i];

                if (p1 != null && p1 != p2)
                {
                    return false;
                }

                // upgrade for AmmunitionType or Explosive, so don't fail for catching one
                if (p1 == null
                 && p2 != null
                 && p2.PartType != WeaponParts.Ammunition)
                {
                    ammoTypeUpgrade = true;
                }
            }

            // For example, if every slot matches and one extra non-ammunition part fills a slot
            // the gun leaves empty, the name becomes the slot-0 part's name followed by "+".
            gun = part.Gun;
            name = part.Name;
            if (ammoTypeUpgrade)
                name += "+";

            return true;
        }

        public static GunData GetGunData(string name)
        {
            GunData data;
            if (!msGundata.TryGetValue(name, out data))
            {
                // Only types in the Paris.Game.Data namespace of the executing assembly are found.
                // CreateInstance needs a parameterless constructor, and "as" leaves null for a
                // type that is not a GunData.
                var type = Assembly.GetExecutingAssembly().GetType("Paris.Game.Data." + name);
                if (type != null)
                    data = Activator.CreateInstance(type) as GunData;
                msGundata.Add(name, data);
            }
            return data;
        }

        /// <summary>
        /// The sound for running out of ammo.
        /// </summary>
        /// <value>The sound for out of ammo.</value>
        protected virtual SndID SoundForOutOfAmmo
        {
            get
            {
                return SndID.Custom;
            }
        }

        protected virtual SndID SoundForReload
        {
            get
            {
                return SndID.Custom;
            }
        }

        protected virtual SndID SoundForShoot
        {
            get
            {
                return SndID.Custom;
            }
        }

        /// <summary>
        /// SndID.Custom marks "no override". A complete gun with an override uses it; any other
        /// case uses the GunType sound, and types not listed get ShootPistol.
        /// </summary>
        public SndID GetSoundForShoot(bool isCompleteGun)
        {
            if (isCompleteGun && SoundForShoot != SndID.Custom)
                return SoundForShoot;

            SndID sndID = SndID.ShootPistol;
            switch (GunType)
            {
                case GunType.Shotgun: sndID = SndID.Gun_Shotgun_Shot; break;
                case GunType.AssaultRifle: sndID = SndID.Gun_AssaultRifle_Shot; break;
                case GunType.MachineGun: sndID = SndID.Gun_Machinegun_Shot; break;
                case GunType.Magnum: sndID = SndID.Gun_Magnum_Shot; break;
                case GunType.Sniper: sndID = SndID.Gun_Sniper_Shot; break;
                case GunType.SubMachineGun: sndID = SndID.Gun_SMG_Shot; break;
            }
            return sndID;
        }

        /// <summary>
        /// Same rule as the shoot sound: a gun type that is not listed gets the generic Reload.
        /// </summary>
        public SndID GetSoundForReload(bool isCompleteGun)
        {
            if (isCompleteGun && SoundForReload != SndID.Custom)
                return SoundForReload;

            SndID sndID = SndID.Reload;
            switch (GunType)
            {
                case GunType.Shotgun: sndID = SndID.Gun_Shotgun_Reload; break;
                case GunType.AssaultRifle: sndID = SndID.Gun_AssaultRifle_Reload; break;
                case GunType.MachineGun: sndID = SndID.Gun_Machinegun_Reload; break;
                case GunType.Magnum: sndID = SndID.Gun_Magnum_Reload; break;
                case GunType.Sniper: sndID = SndID.Gun_Sniper_Reload; break;
                case GunType.SubMachineGun: sndID = SndID.Gun_SMG_Reload; break;
            }
            return sndID;
        }

        /// <summary>
        /// Same rule again: a gun type that is not listed gets the generic OutAmmo.
        /// </summary>
        public SndID GetSoundForOutOfAmmo(bool isCompleteGun)
        {
            if (isCompleteGun && SoundForOutOfAmmo != SndID.Custom)
                return SoundForOutOfAmmo;

            SndID sndID = SndID.OutAmmo;
            switch (GunType)
            {
                case GunType.Shotgun: sndID = SndID.Gun_Shotgun_OoA; break;
                case GunType.AssaultRifle: sndID = SndID.Gun_AssaultRifle_OoA; break;
                case GunType.MachineGun: sndID = SndID.Gun_Machinegun_OoA; break;
                case GunType.Magnum: sndID = SndID.Gun_Magnum_OoA; break;
                case GunType.Sniper: sndID = SndID.Gun_Sniper_OoA; break;
                case GunType.SubMachineGun: sndID = SndID.Gun_SMG_OoA; break;
            }
            return sndID;
        }
    }
}
