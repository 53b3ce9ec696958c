using Paris.AnimationData;
using Paris.Engine;
using Paris.Game.Data;

namespace Paris.Game.Data
{
	/// <summary>
	/// FORMAT:
	/// Class : Name must be an enum in ItemType
	/// MinimumInventoryQty : Minimum Available Ammo Cap
	/// MaximumInventoryQty : Maximum Ammo Cap
	/// Weight : Object's weight
	/// RequiredRank : Lowest rank the Object requires use of
	/// PickupAnim : Amimation of the Pickup in the scene
	/// EquipType : Gun or Transceiver
	/// Price : Shop price in game currency
	/// SellPrice : Value when selling in shop
	/// IAPRequirement : Required IAP to purchase this item
	/// MaterialsNeeded : Materials the item requires
	/// Name : Display name in Menus
	/// Description : Display description in Menus
	/// </summary>

	public abstract class ItemInfo
	{
		/// <summary>
		/// Enum.Parse throws for a class name missing from ItemType; the lookup ignores case.
		/// </summary>
		public virtual ItemType ItemType
		{ get { return (ItemType)global::System.Enum.Parse( typeof( ItemType ), GetType().Name, true ); } }

		public virtual int NameLocID
		{ get { return 0; } }

		public virtual int DescriptionLocID
		{ get { return 0; } }

		public virtual PickupsAnimList PickupAnim
		{ get { return PickupsAnimList.Material; } }

		/// <summary>
		/// Count serves as the not equippable marker here, since it is not a real slot.
		/// </summary>
		public virtual EquippedItemType EquipType
		{ get { return EquippedItemType.Count; } }

		public virtual float Price
		{ get { return 0.0f; } }

		/// <summary>
		/// Items that need a purchase sell for nothing; all other items default to 10.
		/// </summary>
		public virtual float SellPrice
		{
			get
			{
				if ( IAPRequirement == null )
				{
					return 10.0f;
				}
				return 0.0f;
			}
		}

		public virtual IAP[] IAPRequirement
		{ get { return null; } }

		public virtual int MinimumInventoryQty
		{ get { return 0; } }

		/// <summary>
		/// int.MaxValue means no cap on how many can be held.
		/// </summary>
		public virtual int MaximumInventoryQty
		{ get { return int.MaxValue; } }

		public virtual float Weight
		{ get { return 0.0f; } }

		public virtual Ranks RequiredRank
		{ get { return Ranks.Recruit; } }

		/// <summary>
		/// Null means no materials are needed, so callers must check for null before looping.
		/// </summary>
		public virtual MaterialRequirement[] MaterialsNeeded
		{ get { return null; } }

		public virtual string Name
		{ get { return Engine.System.Localisation.LocManager.Singleton.GetString( NameLocID ); } }

		/// <summary>
		/// Not virtual: the description always comes from DescriptionLocID through the localisation
		/// manager.
		/// </summary>
		public string Description
		{ get { return Engine.System.Localisation.LocManager.Singleton.GetString( DescriptionLocID ); } }
	}

	/// <summary>
	/// Marks a retired item: a cap of zero means none can be held.
	/// </summary>
	public class RemovedItemInfo : ItemInfo
	{
		public override int MaximumInventoryQty
		{ get { return 0; } }

		/// <summary>
		/// Ranks.Count sits above every real rank, so no player can meet this requirement.
		/// </summary>
		public override Ranks RequiredRank
		{ get { return Ranks.Count; } }
	}
}
