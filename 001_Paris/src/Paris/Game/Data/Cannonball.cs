/*
 * Defines the highest-DMG ammunition class here (170), using the large bounce projectile setting.
 * It is gated at Colonel rank and built from steel and titanium.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class Cannonball : AmmunitionPartInfo
    {

        #region Private members

        private static readonly float[] m_stats = {		
			/*DMG*/     170f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.4f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.Steel, 16),		
		    new MaterialRequirement(ItemType.QualitySteel, 16),		
		    new MaterialRequirement(ItemType.Titanium, 4),		
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
            get { return 951; }
		}

		public override Int32 DescriptionLocID
		{
                get { return 952; }
		}

		public override Single[] Stats
		{
			// Clones the table, so edits to the returned stats don't alter the static one.
			get { return (float[])m_stats.Clone(); }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single Price
		{
			// Top price, which SellPrice turns into 4999.
			get { return 9999.95f; }
		}

		#endregion

		public override Ranks RequiredRank
		{
			get { return Ranks.Colonel; }
		}

		public override ProjectileSettingType ProjectileSetting 
		{ 
			// The base constructor derives the primary and secondary ammo types from this
			// setting's flags before this class's constructor body runs.
			get { return ProjectileSettingType.PlayerLargeBounce; } 
		}

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Large; } 
		}
    }
}
