/*
 * Defines a physical knife with constant raw damage, attack-box index and a three-material recipe.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class Cleaver : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Wood, 8),
			new MaterialRequirement(ItemType.StainlessSteel, 7),
			new MaterialRequirement(ItemType.TitanPlate, 1)
		};
		public override int NameLocID
		{
			get
			{
				return 1851;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1852;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 610; Price is 610²/1600 ≈ 232.6, floored to 225,
				// giving 224.95.
				return 610f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 15;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return Cleaver.m_mats;
			}
		}
	}
}
