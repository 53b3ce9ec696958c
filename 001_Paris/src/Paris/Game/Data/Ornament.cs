/*
 * Describes craftable ornaments: an abstract OrnamentInfo holds the shared behaviour, and fifteen
 * subclasses differ only in what their constructors store. Each constructor fills the protected
 * mMaterials and mRank fields and sets Animation. OrnamentInfo's overrides read those fields back,
 * so MaterialsNeeded and RequiredRank reflect whatever the constructor wrote. Price is looked up
 * from a rank-indexed table instead of being stored, and the name and description IDs come from
 * building an enum member name out of the runtime class name. Five ranks get three ornaments each.
 */
using System;
using Paris.AnimationData;
using Paris.Game.Data;

namespace Paris.Game.Data
{
	internal abstract class OrnamentInfo : ItemInfo
	{
		public override float Price
		{
			get
			{
				// Casts the rank to int and indexes PRICE_FOR_RANKS, so a rank whose value is 2
				// costs 3000 and one whose value is 10 costs 135000. A rank value of 11 or more,
				// or below 0, throws IndexOutOfRangeException.
				return OrnamentInfo.PRICE_FOR_RANKS[(int)this.RequiredRank];
			}
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				// Hands back the stored array itself, so a caller that writes into it changes the
				// requirements of this instance.
				return this.mMaterials;
			}
		}

		public override Ranks RequiredRank
		{
			get
			{
				return this.mRank;
			}
		}

		public override int NameLocID
		{
			get
			{
				LocID result = LocID.Count;
				// For OrnamentPizza the key is "itmOrnamentPizzaName". GetType returns the runtime
				// subclass and this TryParse overload matches case-sensitively, so renaming a
				// subclass changes the key it searches for.
				Enum.TryParse<LocID>("itm" + base.GetType().Name + "Name", out result);
				return (int)result;
			}
		}

		public override int DescriptionLocID
		{
			get
			{
				LocID result = LocID.Count;
				// The same lookup with a "Desc" suffix, such as "itmOrnamentCatDesc". The two keys
				// are resolved independently, so the name can match while the description does
				// not.
				Enum.TryParse<LocID>("itm" + base.GetType().Name + "Desc", out result);
				return (int)result;
			}
		}

		/// <summary>
		/// Each subclass constructor sets this, and the protected setter keeps outside code from
		/// changing it afterwards.
		/// </summary>
		public TentornamentsAnimList Animation { get; protected set; }

		/// <summary>
		/// Starts as an empty array, so MaterialsNeeded yields a zero-length list rather than null
		/// for a subclass that never assigns it.
		/// </summary>
		protected MaterialRequirement[] mMaterials = new MaterialRequirement[0];

		/// <summary>
		/// A subclass that never assigned this would report General5Star and be priced from that
		/// rank's slot in the table.
		/// </summary>
		protected Ranks mRank = Ranks.General5Star;

		protected TentornamentsAnimList mAnim = TentornamentsAnimList.Anubis;

		/// <summary>
		/// Eleven prices, one for each rank value from 0 to 10, with each entry larger than the one
		/// before. The table needs an entry for every rank value an ornament uses.
		/// </summary>
		private static readonly float[] PRICE_FOR_RANKS = new float[]
		{
			1000f,
			2000f,
			3000f,
			5000f,
			8000f,
			12500f,
			20000f,
			35000f,
			45000f,
			90000f,
			135000f
		};
	}

	internal class OrnamentCheeseburger : OrnamentInfo
	{
		public OrnamentCheeseburger()
		{
			// Each requirement is an item type plus a count. The lists here run from the
			// smallest count to the largest.
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.DragonFruit, 5),
				new MaterialRequirement(ItemType.Bone, 10),
				new MaterialRequirement(ItemType.SmallMeat, 15),
				new MaterialRequirement(ItemType.Polymer, 20)
			};
			// The Recruit ornaments (this one, Pizza and Pinwheel) each need 50 items in total:
			// 5+10+15+20.
			this.mRank = Ranks.Recruit;
			this.Animation = TentornamentsAnimList.Cheeseburger;
		}
	}

	internal class OrnamentPizza : OrnamentInfo
	{
		public OrnamentPizza()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.DragonFruit, 5),
				new MaterialRequirement(ItemType.Papaya, 10),
				new MaterialRequirement(ItemType.SmallMeat, 15),
				new MaterialRequirement(ItemType.Wood, 20)
			};
			this.mRank = Ranks.Recruit;
			this.Animation = TentornamentsAnimList.Pizza;
		}
	}

	internal class OrnamentPinwheel : OrnamentInfo
	{
		public OrnamentPinwheel()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.RustyPin, 5),
				new MaterialRequirement(ItemType.Brass, 10),
				new MaterialRequirement(ItemType.Aluminum, 15),
				new MaterialRequirement(ItemType.Polymer, 20)
			};
			this.mRank = Ranks.Recruit;
			this.Animation = TentornamentsAnimList.Pinwheel;
		}
	}

	internal class OrnamentMinerHelmet : OrnamentInfo
	{
		public OrnamentMinerHelmet()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Glass, 5),
				new MaterialRequirement(ItemType.Fabric, 5),
				new MaterialRequirement(ItemType.BladeShard, 5),
				new MaterialRequirement(ItemType.Steel, 40)
			};
			// The Private tier totals 55 items per ornament: 5+5+5+40 here, 5+10+10+30 for
			// SnailShell and 5+10+15+25 for WeatherVane.
			this.mRank = Ranks.Private;
			this.Animation = TentornamentsAnimList.Minerhelmet;
		}
	}

	internal class OrnamentSnailShell : OrnamentInfo
	{
		public OrnamentSnailShell()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.SulfuricAcid, 5),
				new MaterialRequirement(ItemType.Lithium, 10),
				new MaterialRequirement(ItemType.Lead, 10),
				new MaterialRequirement(ItemType.Brass, 30)
			};
			this.mRank = Ranks.Private;
			this.Animation = TentornamentsAnimList.Snailshell;
		}
	}

	internal class OrnamentWeatherVane : OrnamentInfo
	{
		public OrnamentWeatherVane()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.RustyPin, 5),
				new MaterialRequirement(ItemType.BronzeCoin, 10),
				new MaterialRequirement(ItemType.Brass, 15),
				new MaterialRequirement(ItemType.Copper, 25)
			};
			this.mRank = Ranks.Private;
			this.Animation = TentornamentsAnimList.Weathervane;
		}
	}

	internal class OrnamentHaniwa : OrnamentInfo
	{
		public OrnamentHaniwa()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.RustyBolt, 10),
				new MaterialRequirement(ItemType.Rubber, 10),
				new MaterialRequirement(ItemType.Wood, 40)
			};
			// The Corporal tier totals 60 items, here spread over only three requirements:
			// 10+10+40.
			this.mRank = Ranks.Corporal;
			this.Animation = TentornamentsAnimList.Haniwa;
		}
	}

	internal class OrnamentMinik9 : OrnamentInfo
	{
		public OrnamentMinik9()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.BlitzhoundFang, 5),
				new MaterialRequirement(ItemType.BlitzhoundPaw, 5),
				new MaterialRequirement(ItemType.IronMuzzle, 5),
				new MaterialRequirement(ItemType.Lead, 45)
			};
			this.mRank = Ranks.Corporal;
			this.Animation = TentornamentsAnimList.Minik9;
		}
	}

	internal class OrnamentTreasure : OrnamentInfo
	{
		public OrnamentTreasure()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Wood, 15),
				new MaterialRequirement(ItemType.Copper, 15),
				new MaterialRequirement(ItemType.RustyBolt, 15),
				new MaterialRequirement(ItemType.BronzeCoin, 15)
			};
			this.mRank = Ranks.Corporal;
			this.Animation = TentornamentsAnimList.Treasure;
		}
	}

	internal class OrnamentBuddha : OrnamentInfo
	{
		public OrnamentBuddha()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Lead, 5),
				new MaterialRequirement(ItemType.StainlessSteel, 10),
				new MaterialRequirement(ItemType.Chromium, 20),
				new MaterialRequirement(ItemType.Fiberglass, 30)
			};
			// The Sergeant tier totals 65 items: 5+10+20+30 here, 5+60 for Meat and 5+10+15+35 for
			// GenieLamp.
			this.mRank = Ranks.Sergeant;
			this.Animation = TentornamentsAnimList.Buddha;
		}
	}

	internal class OrnamentMeat : OrnamentInfo
	{
		public OrnamentMeat()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Bone, 5),
				new MaterialRequirement(ItemType.SmallMeat, 60)
			};
			// Requirement lists run from two to four entries long, so code reading MaterialsNeeded
			// must not assume a fixed length.
			this.mRank = Ranks.Sergeant;
			this.Animation = TentornamentsAnimList.Meat;
		}
	}

	internal class OrnamentGenieLamp : OrnamentInfo
	{
		public OrnamentGenieLamp()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.RustySpring, 5),
				new MaterialRequirement(ItemType.Brass, 10),
				new MaterialRequirement(ItemType.Phosphorus, 15),
				new MaterialRequirement(ItemType.Copper, 35)
			};
			this.mRank = Ranks.Sergeant;
			this.Animation = TentornamentsAnimList.Genielamp;
		}
	}

	internal class OrnamentCat : OrnamentInfo
	{
		public OrnamentCat()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.RubyEye, 2),
				new MaterialRequirement(ItemType.BlitzhoundPaw, 4),
				new MaterialRequirement(ItemType.RegularPin, 14),
				new MaterialRequirement(ItemType.Pelt, 50)
			};
			// The Lieutenant tier totals 70 items: 2+4+14+50 here, 5+10+55 for Diamond and
			// 5+10+15+40 for Manekineko.
			this.mRank = Ranks.Lieutenant;
			this.Animation = TentornamentsAnimList.Cat;
		}
	}

	internal class OrnamentDiamond : OrnamentInfo
	{
		public OrnamentDiamond()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Diamond, 5),
				new MaterialRequirement(ItemType.RegularPin, 10),
				new MaterialRequirement(ItemType.Glass, 55)
			};
			this.mRank = Ranks.Lieutenant;
			this.Animation = TentornamentsAnimList.Diamond;
		}
	}

	internal class OrnamentManekineko : OrnamentInfo
	{
		public OrnamentManekineko()
		{
			this.mMaterials = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.QualityBrass, 5),
				new MaterialRequirement(ItemType.QualityFabric, 10),
				new MaterialRequirement(ItemType.Ceramic, 15),
				new MaterialRequirement(ItemType.Fiberglass, 40)
			};
			this.mRank = Ranks.Lieutenant;
			this.Animation = TentornamentsAnimList.Manekineko;
		}
	}
}
