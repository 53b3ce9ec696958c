/*
 * A snapshot of a grenade's owner, position, speed, damage, type and gravity factor, copied when
 * the struct is built so that PacketShootGrenade.Write can serialise it.
 */
using Paris.Game.Data;
using Paris.Engine;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Actor;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using Paris.Damage;

namespace Paris.Game.System.Network.Packets
{
    public struct ShootGrenadeExtraInfo
    {
        public Character Owner;

        public Vector3 Speed;
        public Vector3 Position;
        public MKDamageInfo DmgInfo;
        public GrenadeTypes GrenadeType;
        public float GravityFactor;

        /// <summary>
        /// Constructor of ShootGrenadeExtraInfo
        /// </summary>
        /// <param name="grenade"></param>
        public ShootGrenadeExtraInfo(Grenade grenade)
        {
            Owner = grenade.Owner;
            Speed = grenade.BodyComponent.Displacement.Speed;
            Position = grenade.Position;
            // The "as" cast yields null when the damage info is not an MKDamageInfo, and Write
            // reads DmgInfo fields without a null check, so grenades sent this way need an
            // MKDamageInfo.
            DmgInfo = grenade.GetAttackBoxDamageInfo() as MKDamageInfo;
            GrenadeType = grenade.GrenadeType;
            GravityFactor = grenade.GravityFactor;
        }
    }
}
