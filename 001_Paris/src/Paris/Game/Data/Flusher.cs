/*
 * Configures an automatic cryogenic submachine gun and overrides its three gun sounds: fixed clips
 * for out-of-ammo and reload, and a shot sound picked at random each time SoundForShoot is read.
 */
namespace Paris.Game.Data
{
	public class Flusher : GunData
	{
		public Flusher()
		{
			NameLocID = 1639;
			DescriptionLocID = 1744;
			TriggerType = ShotType.Automatic;
			GunType = GunType.SubMachineGun;
			ELMType = ElementalType.Cryogenic;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Polymer, 12),
				new MaterialRequirement(ItemType.Steel, 9),
				new MaterialRequirement(ItemType.RustyPin, 3)
			};
			Stats = new float[] { 100f, 25f, 1f, 10f, 2f, 18f, 75f, 3.7f };
		}

		protected override SndID SoundForOutOfAmmo
		{
			get => SndID.GunSpecial_Toilet_OoA;
		}

		protected override SndID SoundForReload
		{
			get => SndID.GunSpecial_Toilet_Reload;
		}

		protected override SndID SoundForShoot
		{
			get
			{
				// The random offset is added to the enum value, e.g. num 2 gives SndID 135, so the
				// shot sounds must stay consecutive entries in SndID.
				int num = ParisMath.GetRandom(0, 5);
				return 133 + (SndID)num;
			}
		}
	}
}
