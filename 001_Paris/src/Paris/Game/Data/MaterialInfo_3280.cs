/*
 * Material items in which the abstract MaterialInfo derives every buy price from the subclass's
 * sell price. Each concrete material supplies only a name and a description localization ID, a
 * sell price and a pickup animation, and inherits Price. Throughout the file each description ID
 * sits one below its name ID, so adding a material means picking a fresh adjacent pair. Changing
 * the formula in MaterialInfo reprices every material at once, while changing a SellPrice moves
 * only that one material's buy price.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public abstract class MaterialInfo : ItemInfo
	{
		/// <summary>
		/// Multiplies SellPrice by 5.5, truncates to an int, rounds down to a multiple of 25, then
		/// subtracts 0.05: a sell price of 560 gives 3080, then 3075, then 3074.95. The int casts
		/// drop fractions before the rounding, so 137.5 becomes 137 and then 125.
		/// </summary>
		public override float Price
		{
			get
			{
				float val = (float)SellPrice * 5.5F;
				// The remainder only rounds down here, so a product below 25 ends at 0 and the
				// price becomes -0.05.
				int newVal = (int)val - ((int)val % 25);
				return (float)newVal - 0.05F;
			}
		}
	}

	/// <summary>
	/// Acid tank.
	/// </summary>
	public class AcidTank : MaterialInfo
	{
		public override int NameLocID { get { return 2061; } }
		public override int DescriptionLocID { get { return 2060; } }
		/// <summary>
		/// A sell price of 1000 gives 5500, already a multiple of 25, so the buy price is 5499.95.
		/// </summary>
		public override float SellPrice { get { return 1000; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Acidtank; } }
	}

	/// <summary>
	/// Adamantite.
	/// </summary>
	public class Adamantite : MaterialInfo
	{
		public override int NameLocID { get { return 2063; } }
		public override int DescriptionLocID { get { return 2062; } }
		/// <summary>
		/// A sell price of 560 gives 3080, which rounds down to 3075, so the buy price is 3074.95.
		/// </summary>
		public override float SellPrice { get { return 560; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Adamantite; } }
	}

	/// <summary>
	/// After burner.
	/// </summary>
	public class Afterburner : MaterialInfo
	{
		public override int NameLocID { get { return 2065; } }
		public override int DescriptionLocID { get { return 2064; } }
		/// <summary>
		/// A sell price of 880 gives 4840, which rounds down to 4825, so the buy price is 4824.95.
		/// </summary>
		public override float SellPrice { get { return 880; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Afterburner; } }
	}

	/// <summary>
	/// Aluminum.
	/// </summary>
	public class Aluminum : MaterialInfo
	{
		public override int NameLocID { get { return 2067; } }
		public override int DescriptionLocID { get { return 2066; } }
		/// <summary>
		/// A sell price of 25 gives 137.5, which truncates to 137 and rounds down to 125, so the
		/// buy price is 124.95.
		/// </summary>
		public override float SellPrice { get { return 25; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Aluminum; } }
	}

	/// <summary>
	/// Amber.
	/// </summary>
	public class Amber : MaterialInfo
	{
		public override int NameLocID { get { return 2069; } }
		public override int DescriptionLocID { get { return 2068; } }
		/// <summary>
		/// A sell price of 45 gives 247.5, which truncates to 247 and then becomes 225, so the buy
		/// price is 224.95.
		/// </summary>
		public override float SellPrice { get { return 45; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Amber; } }
	}

	/// <summary>
	/// Aramid.
	/// </summary>
	public class Aramid : MaterialInfo
	{
		public override int NameLocID { get { return 2071; } }
		public override int DescriptionLocID { get { return 2070; } }
		/// <summary>
		/// A sell price of 180 gives 990, which rounds down to 975, so the buy price is 974.95.
		/// </summary>
		public override float SellPrice { get { return 180; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Aramid; } }
	}

	/// <summary>
	/// Blade capacitor.
	/// </summary>
	public class BladeCapacitor : MaterialInfo
	{
		public override int NameLocID { get { return 2074; } }
		public override int DescriptionLocID { get { return 2073; } }
		/// <summary>
		/// A sell price of 480 gives 2640, which rounds down to 2625, so the buy price is 2624.95.
		/// </summary>
		public override float SellPrice { get { return 480; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladecapacitor; } }
	}

	/// <summary>
	/// Blade catalyst.
	/// </summary>
	public class BladeCatalyst : MaterialInfo
	{
		public override int NameLocID { get { return 2076; } }
		public override int DescriptionLocID { get { return 2075; } }
		/// <summary>
		/// A sell price of 620 gives 3410, which rounds down to 3400, so the buy price is 3399.95.
		/// </summary>
		public override float SellPrice { get { return 620; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladecatalyst; } }
	}

	/// <summary>
	/// Blade cryocooler.
	/// </summary>
	public class BladeCryocooler : MaterialInfo
	{
		public override int NameLocID { get { return 2078; } }
		public override int DescriptionLocID { get { return 2077; } }
		/// <summary>
		/// Same sell price as BladeCatalyst, so it has the same buy price of 3399.95.
		/// </summary>
		public override float SellPrice { get { return 620; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladecryocooler; } }
	}

	/// <summary>
	/// Blade igniter.
	/// </summary>
	public class BladeIgniter : MaterialInfo
	{
		public override int NameLocID { get { return 2080; } }
		public override int DescriptionLocID { get { return 2079; } }
		/// <summary>
		/// A sell price of 400 gives 2200, a multiple of 25, so the buy price is 2199.95.
		/// </summary>
		public override float SellPrice { get { return 400; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladeignitor; } }
	}

	/// <summary>
	/// Blade shard.
	/// </summary>
	public class BladeShard : MaterialInfo
	{
		public override int NameLocID { get { return 2082; } }
		public override int DescriptionLocID { get { return 2081; } }
		/// <summary>
		/// A sell price of 120 gives 660, which rounds down to 650, so the buy price is 649.95.
		/// </summary>
		public override float SellPrice { get { return 120; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladeshard; } }
	}

	/// <summary>
	/// Blade tooth.
	/// </summary>
	public class BladeTooth : MaterialInfo
	{
		public override int NameLocID { get { return 2085; } }
		public override int DescriptionLocID { get { return 2084; } }
		/// <summary>
		/// A sell price of 440 gives 2420, which rounds down to 2400, so the buy price is 2399.95.
		/// </summary>
		public override float SellPrice { get { return 440; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bladetooth; } }
	}

	/// <summary>
	/// Blitzhound fang.
	/// </summary>
	public class BlitzhoundFang : MaterialInfo
	{
		public override int NameLocID { get { return 2087; } }
		public override int DescriptionLocID { get { return 2086; } }
		/// <summary>
		/// A sell price of 520 gives 2860, which rounds down to 2850, so the buy price is 2849.95.
		/// </summary>
		public override float SellPrice { get { return 520; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Blitzhoundfang; } }
	}

	/// <summary>
	/// Blitzhound paw.
	/// </summary>
	public class BlitzhoundPaw : MaterialInfo
	{
		public override int NameLocID { get { return 2089; } }
		public override int DescriptionLocID { get { return 2088; } }
		/// <summary>
		/// Same sell price as BladeCapacitor, so it has the same buy price of 2624.95.
		/// </summary>
		public override float SellPrice { get { return 480; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Blitzhoundpaw; } }
	}

	/// <summary>
	/// Blueprint.
	/// </summary>
	public class Blueprint : MaterialInfo
	{
		public override int NameLocID { get { return 2091; } }
		public override int DescriptionLocID { get { return 2090; } }
		/// <summary>
		/// A sell price of 1 gives 5.5, which truncates to 5 and rounds down to 0, so Price returns
		/// -0.05.
		/// </summary>
		public override float SellPrice { get { return 1; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Blueprint; } }
	}

	/// <summary>
	/// Brass.
	/// </summary>
	public class Brass : MaterialInfo
	{
		public override int NameLocID { get { return 2095; } }
		public override int DescriptionLocID { get { return 2094; } }
		/// <summary>
		/// A sell price of 20 gives 110, which rounds down to 100, so the buy price is 99.95.
		/// </summary>
		public override float SellPrice { get { return 20; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Brass; } }
	}

	/// <summary>
	/// Bronze coin.
	/// </summary>
	public class BronzeCoin : MaterialInfo
	{
		public override int NameLocID { get { return 2097; } }
		public override int DescriptionLocID { get { return 2096; } }
		/// <summary>
		/// A sell price of 100 gives 550, a multiple of 25, so the buy price is 549.95.
		/// </summary>
		public override float SellPrice { get { return 100; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bronzecoin; } }
	}

	/// <summary>
	/// Bulwark skin.
	/// </summary>
	public class BulwarkSkin : MaterialInfo
	{
		public override int NameLocID { get { return 2100; } }
		public override int DescriptionLocID { get { return 2099; } }
		/// <summary>
		/// A sell price of 680 gives 3740, which rounds down to 3725, so the buy price is 3724.95.
		/// </summary>
		public override float SellPrice { get { return 680; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Bulwarkskin; } }
	}

	/// <summary>
	/// Burning blood.
	/// </summary>
	public class BurningBlood : MaterialInfo
	{
		public override int NameLocID { get { return 2102; } }
		public override int DescriptionLocID { get { return 2101; } }
		/// <summary>
		/// A sell price of 800 gives 4400, a multiple of 25, so the buy price is 4399.95.
		/// </summary>
		public override float SellPrice { get { return 800; } }
		public override PickupsAnimList PickupAnim { get { return PickupsAnimList.Burningblood; } }
	}
}
