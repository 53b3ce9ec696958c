using Paris.Damage;
using Paris.Damage.Flags;
using Paris.Engine.Animation;
using Paris.Game.Actor.Effects;
using Paris.Interface;
using Paris.Sound;

namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// Count is 8 and must stay last so it matches the number of grenade kinds.
    /// </summary>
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
