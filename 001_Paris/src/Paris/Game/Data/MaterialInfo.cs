/*
 * Defines a catalogue of material items, with one subclass of MaterialInfo per material. Each
 * class answers four questions with constants: which localisation entry holds its name, which
 * holds its description, what it sells for, and which PickupsAnimList entry plays on pickup. No
 * class here holds state or runs logic, so callers read the values through a MaterialInfo
 * reference. Adding a material means adding a class with all four overrides. In every class here
 * the name ID is exactly one above the description ID.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{	
	/// <summary>
	/// The name ID 2257 is the description ID 2256 plus one, the pairing every class in this file
	/// keeps. Changing one ID without the other breaks that pairing.
	/// </summary>
	public class Rubber : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2257;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2256;
			}
		}

		/// <summary>
		/// Sell prices are whole-number float constants. They range from 10 (Wood) to 1360
		/// (VoltaicNeuron), so this 80 sits near the low end, tied with RustyBolt.
		/// </summary>
		public override float SellPrice
		{
			get
			{
				return 80f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				// The enum members are spelled with only their first letter capitalised, so each
				// getter names its member by hand rather than deriving it from the class name.
				return PickupsAnimList.Rubber;
			}
		}
	}

	public class RubyEye : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2259;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2258;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 780f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				// PickupsAnimList.Rubyeye differs in case from the class name RubyEye. Any lookup
				// built from the class name would miss it, which is why the member is returned
				// explicitly.
				return PickupsAnimList.Rubyeye;
			}
		}
	}

	public class RubyRod : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2261;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2260;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 700f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Rubyrod;
			}
		}
	}

	/// <summary>
	/// RustyBolt and Rubber share the 80 sell price but are unrelated classes, so changing one
	/// price leaves the other untouched.
	/// </summary>
	public class RustyBolt : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2263;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2262;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 80f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Rustybolt;
			}
		}
	}

	public class RustyPin : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2265;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2264;
			}
		}

		public override float SellPrice
		{
			get
			{
				// RustyPin's 35 is among the lowest sell prices in this file; only Wood at 10 is
				// lower.
				return 35f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Rustypin;
			}
		}
	}

	public class RustySpring : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				// The IDs 2268 and 2267 skip 2266, so the IDs across these classes are not one
				// contiguous run. Never compute a class's IDs from its neighbour's.
				return 2268;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2267;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 120f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Rustyspring;
			}
		}
	}

	public class SapphireCore : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2270;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2269;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 800f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Sapphirecore;
			}
		}
	}

	public class ScarletPelt : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2272;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2271;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 60f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Scarletpelt;
			}
		}
	}

	public class Silicon : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				// The pair 2275 and 2274 skips 2273, and StainlessSteel further down jumps from
				// 2279 to 2283. Each ID must be checked on its own.
				return 2275;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2274;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 50f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Silicon;
			}
		}
	}

	public class SilverBracelet : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2277;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2276;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 650f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Silverbracelet;
			}
		}
	}

	public class SilverCoin : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2279;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2278;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 175f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Silvercoin;
			}
		}
	}

	/// <summary>
	/// StainlessSteel (160) and Steel (45) share no base value. Every price is its own constant, so
	/// editing one never moves another.
	/// </summary>
	public class StainlessSteel : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2284;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2283;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 160f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Stainlesssteel;
			}
		}
	}

	public class Steel : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2286;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2285;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 45f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Steel;
			}
		}
	}

	public class StoneTablet : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2288;
			}
		}

		/// <summary>
		/// StoneTablet declares SellPrice before DescriptionLocID, as does Suitcase. Member order
		/// has no effect on overriding, so these classes behave like the rest.
		/// </summary>
		public override float SellPrice
		{
			get
			{
				return 400f;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2287;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Stonetablet;
			}
		}
	}

	public class Suitcase : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2290;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 40f;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2289;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Suitcase;
			}
		}
	}

	public class SulfuricAcid : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2292;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2291;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 50f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Sulfuricacid;
			}
		}
	}

	public class Supplies : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2294;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2293;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 300f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Supplies;
			}
		}
	}

	public class TaintedBlood : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2296;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2295;
			}
		}

		public override float SellPrice
		{
			get
			{
				// TaintedBlood is one of only three materials priced above 1000, alongside
				// WickedIdol at 1040 and VoltaicNeuron at 1360.
				return 1300f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Taintedblood;
			}
		}
	}

	public class TitanCrankshaft : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2298;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2297;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 720f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Titancrankshaft;
			}
		}
	}

	public class TitaniumBone : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2300;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2299;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 680f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Titaniumbone;
			}
		}
	}

	/// <summary>
	/// Titanium, TitaniumBone, TitanCrankshaft and TitanPlate are independent classes priced 400,
	/// 680, 720 and 600. None inherits from another, so they share nothing beyond MaterialInfo.
	/// </summary>
	public class Titanium : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2302;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2301;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 400f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Titanium;
			}
		}
	}

	public class TitanPlate : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2304;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2303;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 600f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Titanplate;
			}
		}
	}

	public class TrackPlate : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2306;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2305;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 140f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Trackplate;
			}
		}
	}

	public class Tungsten : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2308;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2307;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 60f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Tungsten;
			}
		}
	}

	public class TurtleShell : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2310;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2309;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 860f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Turtleshell;
			}
		}
	}

	public class Tusk : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2312;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2311;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 180f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Tusk;
			}
		}
	}

	public class VoltaicNeuron : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2314;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2313;
			}
		}

		public override float SellPrice
		{
			get
			{
				// 1360 is the highest sell price among all the materials here.
				return 1360f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Voltaicneuron;
			}
		}
	}

	public class WickedIdol : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2316;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2315;
			}
		}

		public override float SellPrice
		{
			get
			{
				return 1040f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Wickedidol;
			}
		}
	}

	public class Wood : MaterialInfo
	{
		public override int NameLocID
		{
			get
			{
				return 2318;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				return 2317;
			}
		}

		public override float SellPrice
		{
			get
			{
				// Wood's 10 is the lowest sell price in this file.
				return 10f;
			}
		}

		public override PickupsAnimList PickupAnim
		{
			get
			{
				return PickupsAnimList.Wood;
			}
		}
	}
}
