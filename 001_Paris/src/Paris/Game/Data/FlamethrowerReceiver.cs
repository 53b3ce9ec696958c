/*
 * MachinGunReceiverPartInfo subclass with animation ID 24, magazine animation ID 10, its own stats
 * table and two ammunition-type upgrades.
 */
namespace Paris.Game.Data
{
	public class FlamethrowerReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 24; } }

		/// <summary>
		/// Returns the one static array, so every caller shares the same instance.
		/// </summary>
		public override float[] Stats { get { return m_stats; } }
		public override int MagazineAnimationID { get { return 10; } }
		/// <summary>
		/// Builds a new two-entry array on every read, each with a -25 value.
		/// </summary>
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade { get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Fragment, -25), new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, -25) }; } }

		// Private Member Data
		private static readonly float[] m_stats = new float[] { 0f, 210f, 0f, 20f, 5.5f, 100f, 80f, 2.4f };
	}
}
