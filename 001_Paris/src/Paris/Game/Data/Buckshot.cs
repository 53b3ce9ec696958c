/*
 * Defines a leadshot ammunition part gated at Lieutenant rank. It uses a polymer, lead and pin
 * recipe and is priced between the cheap parts and the top-tier ones.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class Buckshot : AmmunitionPartInfo
    {

        #region Private members

        private static readonly float[] m_stats = {		
			/*DMG*/     145f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.3f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.Polymer, 8),		
		    new MaterialRequirement(ItemType.Lead, 16),		
		    new MaterialRequirement(ItemType.RegularPin, 2),		
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 949; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 950; }
		}

		public override Single[] Stats
		{
			// Returns a new copy each time, so the shared table can't be changed through it.
			get { return (float[])m_stats.Clone(); }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single Price
		{
			// Sells for 1049 after the base halves and truncates it.
			get { return 2099.95f; }
		}

		#endregion

		public override Ranks RequiredRank
		{
            get { return Ranks.Lieutenant; }
		}

		/// <summary>
		/// Read during base construction to pick the ammo types from its bullet flags.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerLeadshot; } 
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Leadshot; }
		}
    }
}
