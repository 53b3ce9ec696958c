/*
 * Turns a projectile shot into a binary packet and, on the receiving side, reads it back and
 * spawns the same projectile locally. Write and Read must keep the same field order: owner link,
 * position, speed, damage values, elemental type, damage type, critical flag, then projectile
 * type. Read returns false when the owner link does not resolve to a character.
 */
using Paris.Game;
using Paris.Game.Data;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Microsoft.Xna.Framework;

namespace Paris
{
	public class PacketShootProjectile : PacketBase
	{
		public override void Write (global::System.IO.BinaryWriter i_packetWriter, object i_data)
		{
			base.Write (i_packetWriter, i_data);

			// The cast throws InvalidCastException unless the caller passes a
			// ShootProjectileExtraInfo.
			var info = (ShootProjectileExtraInfo)i_data;

			Helpers.WriteObjectLink(i_packetWriter, info.Owner);

			i_packetWriter.Write(info.Position.X);
            i_packetWriter.Write(info.Position.Y);
            // Z is written only in 3D builds, so sender and receiver must agree on
            // Constants.IS_3D_GAME or every later field is read from the wrong offset.
            if (Constants.IS_3D_GAME)
                i_packetWriter.Write(info.Position.Z);

            i_packetWriter.Write(info.Speed.X);
            i_packetWriter.Write(info.Speed.Y);
            if (Constants.IS_3D_GAME)
                i_packetWriter.Write(info.Speed.Z);

            i_packetWriter.Write(info.DmgInfo.Damage);
            i_packetWriter.Write(info.DmgInfo.ElementalDamage);
			// Enums are narrowed to one byte each; Read casts them back from that byte.
			i_packetWriter.Write((byte)info.DmgInfo.ElmType);
			i_packetWriter.Write((byte)info.DmgInfo.TypeOfDamage);
			i_packetWriter.Write((bool)info.DmgInfo.IsCritical);

			i_packetWriter.Write((byte)info.ProjectileType);
		}

		public override bool Read(global::System.IO.BinaryReader i_packetReader) 
		{
			base.Read (i_packetReader);

			global::Paris.Game.Actor.Character owner = (global::Paris.Game.Actor.Character)Helpers.ReadObjectLink(i_packetReader);

			// Returns before reading any further field, so the position, speed and damage bytes of
			// this packet stay unread.
			if (owner == null)
				return false;
			
			// Without 3D, Z is not in the stream and is set to 0.
			Vector3 startPosition = new Vector3(i_packetReader.ReadSingle (), 
													i_packetReader.ReadSingle (),
													(Constants.IS_3D_GAME ? i_packetReader.ReadSingle () : 0));
			
			Vector3 speed = new Vector3(	i_packetReader.ReadSingle (), 
											i_packetReader.ReadSingle (),
											(Constants.IS_3D_GAME ? i_packetReader.ReadSingle () : 0 ));
			
			float fDamage = i_packetReader.ReadSingle ();
			float fElementDamage = i_packetReader.ReadSingle ();
			ElementalType eElementType = (ElementalType)i_packetReader.ReadByte ();
			DamageType eDamageType = (DamageType)i_packetReader.ReadByte ();
			bool bIsCritical = i_packetReader.ReadBoolean();
			
			// The damage info is rebuilt around the resolved owner, not a copy sent over the wire.
			var dmg = new MKDamageInfo (owner, fDamage, fElementDamage, eElementType, eDamageType, bIsCritical);
			
			ProjectileSettingType eType = (ProjectileSettingType)i_packetReader.ReadByte ();
			
			// The spawned projectile is not kept; Read reports success as soon as Spawn returns.
			var obj = global::Paris.Game.Actor.Projectiles.Projectile.Spawn(owner, startPosition, speed, dmg, eType, false);

			return true;
		}
	}
}
