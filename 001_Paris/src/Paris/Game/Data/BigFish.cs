/*
 * Defines a purely physical knife with a thick attack sound; it overrides no elemental values, so
 * KnifeInfo's zero ELMDamage and ElementalType.Count stay in effect.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BigFish : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Bone, 8),
			new MaterialRequirement(ItemType.Fiberglass, 6),
			new MaterialRequirement(ItemType.MediumMeat, 2),
			new MaterialRequirement(ItemType.RegularPin, 2)
		};
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackThick;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1827;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1828;
			}
		}
		public override float RawDamage
		{
			get
			{
				// With no elemental part, DPS is RawDamage × SpeedRatio / 0.3, which is 885 at
				// SpeedRatio 0.3.
				return 885f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 3;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BigFish.m_mats;
			}
		}
	}
}
