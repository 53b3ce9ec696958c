/*
 * Defines a physical knife with constant damage, attack-box index and recipe, from which KnifeInfo
 * derives everything else.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class Blade104 : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualityAluminum, 4),
			new MaterialRequirement(ItemType.RegularPin, 4),
			new MaterialRequirement(ItemType.TitanPlate, 2),
			new MaterialRequirement(ItemType.TitanPlate, 1)
		};
		public override int NameLocID
		{
			get
			{
				return 3985;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 3986;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 770f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				// Attack-box index 122; ATTACKBOX_INFO must have an entry at this index, or
				// reading Weight throws.
				return 122;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return Blade104.m_mats;
			}
		}
	}
}
