/*
 * Defines a cheap shotshell ammunition part that shares the leadshot sound with Buckshot. It
 * overrides no RequiredRank, so it inherits Recruit from AmmunitionPartInfo.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class Shotshells : AmmunitionPartInfo
    {
        #region Private members

        private static readonly float[] m_stats = {		
			/*DMG*/     125f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.1f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.Copper, 4),		
		    new MaterialRequirement(ItemType.Lead, 12),		
		    new MaterialRequirement(ItemType.Polymer, 6),		
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 947; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 948; }
		}

		public override Single Price
		{
			// Sells for 249 after the base halves and truncates it.
			get { return 499.95f; }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single[] Stats
		{
			// A copy per call protects the static table.
			get { return (float[])m_stats.Clone(); }
		}
		#endregion
        
		/// <summary>
		/// Used during base construction to derive the ammunition types, so it stays a constant.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerShotShells; } 
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Leadshot; } 
		}
    }
}
