/*
 * A contract for an object that can be deflected, with or without an angle, or killed, and that
 * exposes its friendliness, knife deflection, rigid body and attack damage.
 */
using Paris.Damage;
using Paris.Engine.Physic;

namespace Paris.Game.Actor.Projectiles
{
    public interface IDeflectable
    {
        bool IsFriendly { get; }
        bool KnifeCanDeflect { get; }
        DamageInfo GetAttackBoxDamageInfo();
        RigidBody BodyComponent { get; }
        void Deflect(float angle);
        void Deflect();
        void Kill();
    }
}
