/*
 * Six weapon part slots, Receiver 0 to Ammunition 5, then Count 6.
 */
namespace Paris.Game.Data
{
    public enum WeaponParts
    {
		Receiver,
		Barrel,
		Magazine,
		Sight,
		Stock,
		Ammunition,
		Count
    }
}
