/*
 * Grenade kinds from Normal 0 to Fire 7; Count equals 8, the number of kinds listed before it.
 */
using Paris.Damage;

namespace Paris.Game.Actor.Projectiles
{
    public enum GrenadeTypes
    {
        Normal,
        Shock,
        Enemy,
        Ball,
        Baron,
        Acid,
        Electric,
        Fire,
        Count
    }
}
