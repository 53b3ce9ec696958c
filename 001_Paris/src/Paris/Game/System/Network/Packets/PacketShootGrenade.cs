/*
 * A network packet for a thrown grenade. Write serialises a ShootGrenadeExtraInfo field by field.
 * Read parses the same layout and throws an equivalent grenade on the receiving side through
 * Grenade.Throw. Both ends must agree on Constants.IS_3D_GAME, because the Z components of
 * position and speed are present only when it is true.
 */
using Paris.Game.Data;
using System.IO;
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
    public class PacketShootGrenade : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);
            ShootGrenadeExtraInfo param = (ShootGrenadeExtraInfo)i_data;

            // The owner goes first, as an object link, so Read can resolve it and stop early when
            // it is unknown.
            Helpers.WriteObjectLink(i_packetWriter, param.Owner);

            //position
            i_packetWriter.Write(param.Position.X);
            i_packetWriter.Write(param.Position.Y);
            if (Constants.IS_3D_GAME)
                i_packetWriter.Write(param.Position.Z);
                        
            i_packetWriter.Write(param.Speed.X);
            i_packetWriter.Write(param.Speed.Y);
            if (Constants.IS_3D_GAME)
                i_packetWriter.Write(param.Speed.Z);

            // Enums are narrowed to single bytes here and below, so their values must stay within
            // 0 to 255 to survive the round trip.
            i_packetWriter.Write(param.DmgInfo.Damage);
            i_packetWriter.Write(param.DmgInfo.ElementalDamage);
            i_packetWriter.Write((byte)param.DmgInfo.ElmType);
            i_packetWriter.Write((byte)param.DmgInfo.TypeOfDamage);
            i_packetWriter.Write(param.DmgInfo.IsCritical);

            i_packetWriter.Write((byte)param.GrenadeType);
            i_packetWriter.Write(param.GravityFactor);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            Character owner = (Character)Helpers.ReadObjectLink(i_packetReader);
            // If the owner cannot be resolved, the method returns false without reading the
            // remaining fields.
            if (owner == null)
                return false;

            // C# evaluates constructor arguments left to right, so X, Y and then Z are read in
            // stream order.
            Vector3 position = new Vector3(i_packetReader.ReadSingle(), i_packetReader.ReadSingle(),
                (Constants.IS_3D_GAME ? i_packetReader.ReadSingle() : 0f));

            Vector3 speed = new Vector3(i_packetReader.ReadSingle(), i_packetReader.ReadSingle(),
                (Constants.IS_3D_GAME ? i_packetReader.ReadSingle() : 0f));

            float dmg = i_packetReader.ReadSingle();
            float elmDmg = i_packetReader.ReadSingle();
            ElementalType elmType = (ElementalType)i_packetReader.ReadByte();
            DamageType dmgType = (DamageType)i_packetReader.ReadByte();
            bool isCrit = i_packetReader.ReadBoolean();
            
            // The damage info is rebuilt with the resolved local owner as its source.
            MKDamageInfo dmgInfo = new MKDamageInfo(owner, dmg, elmDmg, elmType, dmgType, isCrit);

            GrenadeTypes grenadeType = (GrenadeTypes)i_packetReader.ReadByte();
            float gravityFactor = (float)i_packetReader.ReadSingle();

            
            Grenade.Throw(owner, position, speed, grenadeType, dmgInfo, false, gravityFactor);

            return true;
        }
    }
}
