/*
 * Defines supply items that can be equipped. An abstract SupplyItemInfo adds a per-item equip
 * limit and derives the sell price from Price, and each subclass overrides the ItemInfo members it
 * needs with constants. Items that override Price sell for half of it, truncated to a whole
 * number; the rest take Price from ItemInfo. Ration extends FirstAid, inheriting its members and
 * replacing RegenValue.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public abstract class SupplyItemInfo : ItemInfo
	{
		public virtual int MaxEquippedCount
		{
			get
			{
				// The default equip limit is one. Items allowing 2, 3 or 5 override it, while
				// C4Item and RiotShieldItem override it with the same 1.
				return 1;
			}
		}

		public override float SellPrice
		{
			get
			{
				// Halves Price, then truncates through the int cast. For example, 99.95 becomes
				// 49.975 and then 49, 199.95 becomes 99, and 129.95 becomes 64. The result is
				// always a whole number held in a float.
				return (float)((int)(this.Price * 0.5f));
			}
		}
	}

	/// <summary>
	/// Reuses GrenadeItem's Grenade pickup animation and equip type. It overrides neither Price,
	/// DescriptionLocID nor MaxEquippedCount, so those come from its base classes, with an equip
	/// limit of 1.
	/// </summary>
	public class AcidGrenadeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2033;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Grenade;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.Grenade;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	public class AdrenalineShot : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				// Here the name ID is one below the description ID (2035 and 2036), the reverse of
				// the material classes.
				return 2035;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2036;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Adrenaline;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.AdrenalineShot;
			}
		}

		public override float Price
		{
			get
			{
				return 99.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 2;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.1f;
			}
		}
	}

	public class C4Item : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2037;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2038;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.C4;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.C4;
			}
		}

		public override float Price
		{
			get
			{
				return 149.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 1;
			}
		}

		public override float Weight
		{
			get
			{
				return 1f;
			}
		}
	}

	/// <summary>
	/// Overrides only NameLocID and Weight; pickup animation, equip type, price and description all
	/// come from ItemInfo.
	/// </summary>
	public class CryoGrenadeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2039;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	public class FirstAid : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2041;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2042;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Firstaid;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.FirstAid;
			}
		}

		public override float Price
		{
			get
			{
				return 199.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 2;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.5f;
			}
		}

		public virtual float RegenValue
		{
			get
			{
				// RegenValue is declared on FirstAid rather than SupplyItemInfo, so only FirstAid
				// and its subclasses expose it.
				return 99999f;
			}
		}
	}

	/// <summary>
	/// Like CryoGrenadeItem, this class, Meal, RocketLauncherItem and SparkGrenadeItem override
	/// only NameLocID and Weight.
	/// </summary>
	public class FlameGrenadeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2043;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	public class GrenadeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2045;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2046;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Grenade;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.Grenade;
			}
		}

		public override float Price
		{
			get
			{
				return 99.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				// GrenadeItem and ShockBombItem share this limit of 3, the highest after Ration's
				// 5.
				return 3;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	public class Meal : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2047;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.35f;
			}
		}
	}

	/// <summary>
	/// Deriving from FirstAid lets a Ration be used wherever a FirstAid is expected. Its sell price
	/// still comes from SupplyItemInfo: 29.95 halves to 14.975, which truncates to 14.
	/// </summary>
	public class Ration : FirstAid
	{
		public override int NameLocID
		{
			get
			{
				return 2049;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2050;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Ration;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.Ration;
			}
		}

		public override float Price
		{
			get
			{
				return 29.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 5;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.1f;
			}
		}

		public override float RegenValue
		{
			get
			{
				// RegenValue is virtual, so a Ration read through a FirstAid reference still
				// reports 32 instead of 99999.
				return 32f;
			}
		}
	}

	public class RiotShieldItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2051;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2052;
			}
		}

		public override float Weight
		{
			get
			{
				return 1f;
			}
		}

		public override float Price
		{
			get
			{
				return 129.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 1;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Riotshield;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.RiotShield;
			}
		}
	}

	public class RocketLauncherItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2053;
			}
		}

		public override float Weight
		{
			get
			{
				return 2.5f;
			}
		}
	}

	public class ShockBombItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2055;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2056;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Shockgrenade;
			}
		}

		public override EquippedItemType EquipType
		{
			get
			{
				return EquippedItemType.ShockBomb;
			}
		}

		public override float Price
		{
			get
			{
				return 99.95f;
			}
		}

		public override int MaxEquippedCount
		{
			get
			{
				return 3;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	public class SparkGrenadeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2057;
			}
		}

		public override float Weight
		{
			get
			{
				return 0.4f;
			}
		}
	}

	/// <summary>
	/// Overrides only the name and pickup animation, so it keeps the base Weight. Every other class
	/// in this file sets its own weight.
	/// </summary>
	public class DirtCubeItem : SupplyItemInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2570;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Dirtcube;
			}
		}
	}
}
