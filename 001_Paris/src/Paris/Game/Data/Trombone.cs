/*
 * Configures a semi-automatic shotgun with its own out-of-ammo, reload and shot sounds; the shot
 * sound is chosen at random each time it is read.
 */
using Paris;
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class Trombone : GunData
	{
		/// <summary>
		/// The out-of-ammo and reload sounds replace GunData's defaults with fixed Trombone IDs.
		/// </summary>
		protected override SndID SoundForOutOfAmmo
		{
			get
			{
				return SndID.GunSpecial_Trombone_OoA;
			}
		}

		protected override SndID SoundForReload
		{
			get
			{
				return SndID.GunSpecial_Trombone_Reload;
			}
		}
		protected override SndID SoundForShoot
		{
			get
			{
				// Adds ParisMath.GetRandom(0, 3) to sound ID 141, so the shot sounds must occupy
				// consecutive SndID values starting there.
				int random = ParisMath.GetRandom(0, 3);
				return (SndID)(141 + random);
			}
		}
		public Trombone()
		{
			this.NameLocID = 1709;
			this.DescriptionLocID = 1814;
			this.TriggerType = ShotType.SemiAutomatic;
			this.GunType = Paris.Game.Data.GunType.Shotgun;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Brass, 12),
				new MaterialRequirement(ItemType.Copper, 8)
			};
			this.Stats = new float[]
			{
				800f,
				0f,
				1f,
				16f,
				1.9f,
				5f,
				35f,
				1.6f
			};
		}
	}
}
