/*
 * Ammunition types from Standard 0 to Homing 6; Count is 7.
 */
namespace Paris.Game.Data
{
    public enum AmmunitionType
    {
        Standard,
        Pierce,
        Bounce,
        Fragment,
        Large,
        LeadShot,
        Homing,
        Count
    }
}
