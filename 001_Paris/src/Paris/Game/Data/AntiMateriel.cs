/*
 * Defines an ammunition part that pairs a high DMG value with the large pierce projectile setting
 * and a uranium recipe. Its ELM is zero and it overrides no ELMType, so it keeps the base element.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class AntiMateriel : AmmunitionPartInfo
    {

        #region Private members

        private static readonly float[] m_stats = {		
			/*DMG*/     155f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.5f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
            new MaterialRequirement(ItemType.QualityCopper, 8),		
		    new MaterialRequirement(ItemType.QualityLead, 8),		
		    new MaterialRequirement(ItemType.DepletedUranium, 8),	
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 939; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 940; }
		}
		
		public override Single[] Stats
		{
			// Returns a fresh copy on each call, so edits by callers never reach the static table.
			get { return (float[])m_stats.Clone(); }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			// Returns the one static array, shared by every instance and caller.
			get { return m_mats; }
		}

		public override Single Price
		{
			// SellPrice in the base halves and truncates this, giving 2999.
			get { return 5999.95f; }
		}

		#endregion

		
		public override Ranks RequiredRank
		{
            get { return Ranks.LieutenantColonel; }
		}

		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerLargePierce; } 
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Large; } 
		}
	}
}
