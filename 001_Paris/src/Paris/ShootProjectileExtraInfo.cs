using Microsoft.Xna.Framework;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Data;

namespace Paris
{
	/// <summary>
	/// What PacketShootProjectile sends of a fired projectile: who fired it, from where, how fast,
	/// its damage and its kind.
	/// </summary>
	public struct ShootProjectileExtraInfo
	{
		public Character Owner;
		public Vector3 Position;
		public Vector3 Speed;
		public MKDamageInfo DmgInfo;
		public ProjectileSettingType ProjectileType;

		public ShootProjectileExtraInfo(Character i_owner, Vector3 i_vPosition, Vector3 i_vSpeed, MKDamageInfo i_dmgInfo, ProjectileSettingType i_projectileType)
		{
			Owner = i_owner;
			Position = i_vPosition;
			Speed = i_vSpeed;
			DmgInfo = i_dmgInfo;
			ProjectileType = i_projectileType;
		}
	}
}
