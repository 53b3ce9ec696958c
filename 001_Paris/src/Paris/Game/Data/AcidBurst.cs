/*
 * Defines a craftable ammunition part with a fixed stat table, material recipe, price, Colonel
 * rank gate and large fragment projectile setting. The AmmunitionPartInfo constructor reads that
 * setting to derive the part's ammo types.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class AcidBurst : AmmunitionPartInfo
    {
        #region Private members

        /// <summary>
        /// Stat values by slot, read through Stats. The nonzero ELM entry goes with the Caustic
        /// element that ELMType returns.
        /// </summary>
        private static readonly float[] m_stats = {		
			/*DMG*/     150f,		
			/*ELM*/     45f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.0f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {
		    new MaterialRequirement(ItemType.QualityCopper, 8),        
		    new MaterialRequirement(ItemType.QualityLead, 4),        
		    new MaterialRequirement(ItemType.Adamantite, 2),        
		    new MaterialRequirement(ItemType.SulfuricAcid, 16),        
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
            get { return 937; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 938; }
		}
		
		public override Single[] Stats
		{
			// Returns a copy, so a caller that edits the result, including ComputeStats in the
			// base, leaves the shared static table unchanged.
			get { return (float[])m_stats.Clone(); }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single Price
		{
			get { return 9999.95f; }
		}

		#endregion

 
		public override Ranks RequiredRank
		{
			get { return Ranks.Colonel; }
		}

		/// <summary>
		/// The base constructor also reads this, so it must return a value that needs no instance
		/// fields, as this constant does.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerFragmentLarge; }
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Large; } 
		}

        public override ElementalType ELMType
        {
            get
            {
                return ElementalType.Caustic;
            }
        }
	}
}
