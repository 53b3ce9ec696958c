/*
 * Defines a Caustic homing ammunition part gated at General rank. The base constructor turns its
 * ProjectileSetting's bullet flags into primary and secondary ammunition types.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class BeeSwarm : AmmunitionPartInfo
    {
    
        #region Private members

        /// <summary>
        /// The nonzero ELM entry is the one the Caustic ELMType applies to.
        /// </summary>
        private static readonly float[] m_stats = {		
			/*DMG*/     110f,		
			/*ELM*/     35f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     2f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.QualityPolymer, 4),		
		    new MaterialRequirement(ItemType.Galena, 8),		
		    new MaterialRequirement(ItemType.QualityLead, 12),		
	    };

        #endregion
        
        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 945; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 946; }
		}

		public override Single[] Stats
		{
			// A clone per call keeps the static stat table unchanged when callers or ComputeStats
			// edit the result.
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
            get { return Ranks.General; }
		}

		/// <summary>
		/// Read by the base constructor before this class's constructor runs, so it returns a
		/// constant.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerHomingLeadshot; } 
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Homing; } 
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
