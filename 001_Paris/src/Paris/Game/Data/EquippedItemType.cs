namespace Paris.Game.Data
{
    // Items that the player can have in inventory
    public enum EquippedItemType
    {
        /// <summary>
        /// Count is 10 and must stay last so it matches the number of inventory item kinds.
        /// </summary>
        Weapon,
        Transceiver,
        FirstAid,
        Ration,
        Grenade,
        C4,
        RocketLauncher,
        RiotShield,
        AdrenalineShot,
        ShockBomb,
        Count,
    }
}
