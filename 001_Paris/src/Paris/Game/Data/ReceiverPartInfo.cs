/*
 * Abstract base for receiver gun parts. It reports the Receiver part type, default priority and
 * burst, trigger and reload settings that subclasses may override. Its main job is ComputeStats,
 * which takes the assembled gun's stats and removes the shares that belong to its barrel and
 * magazine, so the receiver keeps what remains. DefaultMagazine, found among the gun's parts,
 * feeds both the reload split in ComputeStats and DefaultCapacity. Gun must be set before
 * ComputeStats, DefaultMagazine or DefaultCapacity are used.
 */
using Microsoft.Xna.Framework;
using System.Linq;


namespace Paris.Game.Data
{
        public abstract class ReceiverPartInfo : GunPartInfo
        {
            #region Constants
                /// <summary>
                /// Every receiver reports this same value through AvailableStats unless a subclass
                /// overrides the property.
                /// </summary>
                private static readonly int m_availableStats = 255;
            #endregion
            #region Fields
                /// <summary>
                /// Holds the muzzle offset once it has been computed. Vector2.Zero doubles as the
                /// "not computed yet" marker.
                /// </summary>
                private Vector2 mCachedMuzzleOffset;
            #endregion
            #region Properties

                public override WeaponParts PartType
                {
                    get { return WeaponParts.Receiver; }
                }
                public override float Priority
                {
                    get { return GunPartPriority.Default.GetValue(); }
                }
                public override int AvailableStats
                {
                    get { return m_availableStats; }
                }
                /// <summary>
                /// Defaults to 3; subclasses may override it.
                /// </summary>
                public virtual int BurstCount
                {
                    get { return 3; }
                }
                public virtual bool DoubleBarrel
                {
                    get { return false; }
                }
                public virtual ActiveReloadInfo ActiveReload
                {
                    get { return ActiveReloadInfo.Profiles.Default.GetInfo(); }
                }
                public virtual Vector2 MuzzleOffset
                {
                    get
                    {
                        // Because zero means "not computed", a receiver whose ComputeMuzzleOffset
                        // really returns (0, 0) recomputes it on every read.
                        if (mCachedMuzzleOffset == Vector2.Zero)
                            mCachedMuzzleOffset = ComputeMuzzleOffset();
                        return mCachedMuzzleOffset;
                    }
                }
                public virtual ShotType TriggerType
                {
                    // With no gun attached this falls back to SemiAutomatic.
                    // MachinGunReceiverPartInfo overrides it to always report Automatic.
                    get { return (Gun == null) ? ShotType.SemiAutomatic : Gun.TriggerType; }
                }
                public virtual MagazinePartInfo DefaultMagazine
                {
                    // Takes the first part whose PartType is Magazine. The "as" cast yields null
                    // if that part is not a MagazinePartInfo, and it also yields null when the gun
                    // has no magazine part.
                    get { return Gun.GunParts.Where(p => p.PartType == WeaponParts.Magazine).FirstOrDefault() as MagazinePartInfo; }
                }
            #endregion
           

            protected override void ComputeStats()
            {
                    // Eight slots, indexed by the PartStats values. The array is rebuilt on every
                    // call.
                    mComputedStats = new float[8];


                    // This is the default magazine's RLD stat, or 0 when there is none. It is
                    // removed from the gun's RLD below so the magazine keeps its own reload share.
                    float magCapacityBonusValue = (DefaultMagazine != null) ? DefaultMagazine.Stats[(int)PartStats.RLD] : 0.0f;

                    // POW, ELM, ACC and WT take the gun's stat scaled by this receiver's
                    // GetPartRatio.
                    mComputedStats[(int)PartStats.POW] = Gun.Stats[(int)PartStats.POW] * GetPartRatio(PartStats.POW);
                    mComputedStats[(int)PartStats.ELM] = Gun.Stats[(int)PartStats.ELM] * GetPartRatio(PartStats.ELM);
                    // When any barrel is attached, range belongs to the barrel and the receiver
                    // gets 0. Otherwise the receiver carries the gun's whole RNG.
                    mComputedStats[(int)PartStats.RNG] = Gun.GunParts.Any(g => g is BarrelPartInfo) ? 0.0f : Gun.Stats[(int) PartStats.RNG];
                    mComputedStats[(int)PartStats.SPD] = Gun.Stats[(int)PartStats.SPD];
                    // For example, a gun RLD of 10 with a magazine RLD of 4 leaves 6 for the
                    // receiver.
                    mComputedStats[(int)PartStats.RLD] = Gun.Stats[(int)PartStats.RLD] - magCapacityBonusValue;
                    // The check uses the runtime type, so every concrete machine-gun receiver,
                    // including indirect subclasses, keeps the gun's full capacity here.
                    if(GetType().IsSubclassOf(typeof(MachinGunReceiverPartInfo)))
                        mComputedStats[(int)PartStats.CAP] = Gun.Stats[(int)PartStats.CAP];
                    else
                        mComputedStats[(int)PartStats.CAP] = Gun.GunParts.Any(g => g is MagazinePartInfo) ? 1.0f : Gun.Stats[(int)PartStats.CAP];
                    mComputedStats[(int)PartStats.ACC] = Gun.Stats[(int)PartStats.ACC] * GetPartRatio(PartStats.ACC);
                    mComputedStats[(int)PartStats.WT] = Gun.Stats[(int)PartStats.WT] * GetPartRatio(PartStats.WT);

                GunPartInfo barrel = Gun.GunParts.Where(g => g is BarrelPartInfo).FirstOrDefault();
                if (barrel != null)
                {
                    // Removes the barrel's scaled accuracy from the receiver's share. For example,
                    // with gun ACC 20, a ratio of 0.5 and barrel ACC 6, the result is 20*0.5 -
                    // 6*0.5 = 7.
                    mComputedStats[(int)PartStats.ACC] -= barrel.Stats[(int)PartStats.ACC] * GetPartRatio(PartStats.ACC);
                }

        }

            public float DefaultCapacity
            {
                // Prefers the magazine's CAP stat, so a non-machine-gun receiver whose computed
                // CAP is 1 still reports the magazine's capacity. With no magazine it falls back
                // to this part's own CAP.
                get { return (DefaultMagazine != null)? DefaultMagazine.Stats[(int)PartStats.CAP] : Stats[(int)PartStats.CAP]; }
            }
        }
}
