/*
 * Holds two plain value pairs: an ammunition type with an upgrade amount, and a material item with
 * a required count.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public struct AmmunitionTypeUpgrade
	{
		/// <summary>
		/// CalculateAmmunitionTypes sums these amounts per ammo type, and a total of 100 meets that
		/// ammo type.
		/// </summary>
		public int UpgradeValue;
		public AmmunitionType AmmunitionType;

		public AmmunitionTypeUpgrade( AmmunitionType i_ammunitionType, int i_iUpgradeValue )
		{
			AmmunitionType = i_ammunitionType;
			UpgradeValue = i_iUpgradeValue;
		}
	}

	public struct MaterialRequirement
	{
		public static readonly MaterialRequirement None = new MaterialRequirement( ItemType.None, 0 );

		public int Count;
		public ItemType MaterialType;

		public MaterialRequirement( ItemType i_itemType, int i_iCount )
		{
			MaterialType = i_itemType;
			Count = i_iCount;
		}
	}
}
