/*
 * Defines a physical knife with a three-material recipe, relying on KnifeInfo for sound, element
 * and derived values.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BlackBlade : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualityAluminum, 8),
			new MaterialRequirement(ItemType.Aramid, 4),
			new MaterialRequirement(ItemType.RegularPin, 4)
		};
		public override int NameLocID
		{
			get
			{
				return 1829;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1830;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 670, so the rank index is 0; Price is 670²/1600 ≈
				// 280.6, floored to 275, giving 274.95.
				return 670f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 4;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BlackBlade.m_mats;
			}
		}
	}
}
