/*
 * Gives actors area damage. A subclass calls StartZoneDamage with a local rectangle and damage
 * info, can add more rectangles with AddExtraZoneDamage, calls ProcessZoneDamage on each frame it
 * wants hits applied, and ends with StopZoneDamage. ProcessZoneDamage moves the zones to the
 * actor's position and takes candidates from a target list built once from the damage info's bit
 * field. It calls DoDamage on each active candidate whose collision box meets a zone. Reset drops
 * the cached list so it is rebuilt on next use, and RenderDebug draws the live zones.
 */
using System;
using System.Collections.Generic;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Engine.Audio;
using Paris.Game.Data;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using PAI = Paris.AnimationData.PlayerAnimList;
using Paris.Game.HUD;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
	public class MKActor : Actor2d
	{
		#region Damage zone helpers
		/// <summary>
		/// Bits tested against MKDamageInfo.TargetTypeBitField; a field value of 3 selects both
		/// players and enemies.
		/// </summary>
		private const byte DAMAGE_ON_FLAG_PLAYER = 1;
		private const byte DAMAGE_ON_FLAG_ENEMY = 2;
		private const byte DAMAGE_ON_FLAG_NPC = 4;

		protected Rectangle m_damageZone;
		protected MKDamageInfo m_zoneDmg = null;
		private List<Rectangle> m_ExtraDamageZones;
		/// <summary>
		/// Cache filled by GetAffectedActors; null means not built yet.
		/// </summary>
		private List<MKActor> m_affectedObjects;

		public override void Reset()
		{
			base.Reset();
			m_affectedObjects = null;
		}
		protected void StartZoneDamage(Rectangle i_rect, MKDamageInfo i_dmg)
		{
            // The caller's damage object is kept and its DamageID overwritten with int.MinValue.
            // Extra zones from an earlier zone are dropped, and the collision cache is invalidated
            // so the new zone is picked up.
            m_zoneDmg = i_dmg;
            m_zoneDmg.DamageID = int.MinValue;
			m_damageZone = i_rect;
			m_ExtraDamageZones = null;
			Engine.Scene.Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);
		}
		protected void AddExtraZoneDamage(Rectangle rect)
		{
			if (m_ExtraDamageZones == null)
				m_ExtraDamageZones = new List<Rectangle>();
			m_ExtraDamageZones.Add(rect);
		}
		protected void StopZoneDamage()
		{
			Engine.Scene.Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);
			// Clearing m_zoneDmg is what switches off both ProcessZoneDamage and the debug
			// drawing.
			m_zoneDmg = null;
			m_ExtraDamageZones = null;
		}
		protected virtual Rectangle GetDamageZone()
		{
            return ParisMath.OffsetExt(m_damageZone, this);
		}
		protected int GetZoneDamageID()
		{
			// int.MinValue stands for "no zone", the same value StartZoneDamage writes into the
			// info.
			return m_zoneDmg != null? m_zoneDmg.DamageID: int.MinValue;
		}
		/// <summary>
		/// The list is built once and cached until Reset, so players who die or enemies that spawn
		/// later do not change it. Scenes of no level type (menus) give an empty list, and so does a
		/// missing PlayerManager.
		/// </summary>
		protected List<MKActor> GetAffectedActors( MKDamageInfo i_damage)
		{
			if (m_affectedObjects == null)
			{
				m_affectedObjects = new List<MKActor>();

                if (Paris.Engine.System.PlayerManager.Singleton != null)
                if (Engine.Scene.Scene2d.Active.TypeOfLevel != Engine.Scene.Scene2d.LevelType.None)
				{
					{
						byte bittype = i_damage.TargetTypeBitField;
						if ((bittype & DAMAGE_ON_FLAG_PLAYER) > 0)
						{
							var players = Paris.Game.Actor.Objects.PlayerSpawner.Singleton.Players;
							foreach (var player in players)
								if (player.IsAlive)
									m_affectedObjects.Add(player);
						}
						if ((bittype & DAMAGE_ON_FLAG_ENEMY) > 0)
						{
							foreach (var enemy in EnemyManager.Singleton.Enemies)
								m_affectedObjects.Add(enemy);
						}
						if ((bittype & DAMAGE_ON_FLAG_NPC) > 0)
						{
						}
					}
				}
			}
			return m_affectedObjects;
		}

		protected void ProcessZoneDamage()
		{
			var damageZone = GetDamageZone();
			if (m_zoneDmg != null && !damageZone.IsEmpty && ((m_zoneDmg.Damage > 0.0f) || (m_zoneDmg.ElementalDamage > 0.0f)) )
			{
				// Positions are cast to int and shifted right by 8 to get coarse coordinates for a
				// cheap distance reject.
				Point origin = new Point(( int ) Position.X >> 8, ( int ) Position.Y >> 8);

				var actors = GetAffectedActors(m_zoneDmg);
				for (int i=0; i<actors.Count; ++i)
				{
					var target = actors[i];
					if (target.Active)
					{
						Rectangle collision = target.BodyComponent.GetCollisionAtWorldPos();
						
						Point temp = new Point(( int ) target.Position.X >> 8, ( int ) target.Position.Y >> 8);
						// Example: zone width 300 plus collision width 100 gives (400 >> 8) + 1 =
						// 2, so a target whose coarse X differs by 3 or more is skipped without a
						// rectangle test.
						int iWidthOffset = ((damageZone.Width + collision.Width)>>8) + 1;
						int iHeighthOffset = ((damageZone.Height + collision.Height) >> 8) + 1;
						if (Math.Abs(origin.X - temp.X) > iWidthOffset || Math.Abs(origin.Y - temp.Y) > iHeighthOffset)
							continue;

						bool intersects = damageZone.Intersects(collision);
						// Extra zones are tried only when the main zone misses, and the loop stops
						// at the first hit, so one call damages a target at most once.
						if (m_ExtraDamageZones != null && !intersects)
							for (int j=0; j<m_ExtraDamageZones.Count && !intersects; ++j)
								if (ParisMath.OffsetExt(m_ExtraDamageZones[j], this).Intersects(collision))
									intersects = true;

						if (intersects)
							target.DoDamage(this, this.m_zoneDmg);
					}
				}
			}
		}

		protected void DeflectDamage(Engine.GameObject2d hurtFrom, Paris.Damage.DamageInfo dmg)
		{
			// The hit's DamageID is recorded first. A source implementing IDeflectable then reacts
			// itself, a Player source gets a solid-hit effect between its attack box and this
			// actor's vulnerability box, and any other source gets neither.
			AddHitToProcessed(dmg.DamageID);
			if (hurtFrom is IDeflectable)
				(hurtFrom as IDeflectable).Deflect();
			else if (hurtFrom is Player)
				GameFX.Spawn(GameFX.Types.HitSolid, hurtFrom.GetAttackBox(), GetVulnerabilityBox());
		}

		#endregion

		public override void RenderDebug()
		{
			base.RenderDebug();
			if (m_zoneDmg != null)	// damage check
			{
				var damageZone = GetDamageZone();
				Engine.Graphics.Renderer.Singleton.DrawRectangle(damageZone, Color.MediumVioletRed);
				if (m_ExtraDamageZones != null)
					foreach (var rect in m_ExtraDamageZones)
						Engine.Graphics.Renderer.Singleton.DrawRectangle(ParisMath.OffsetExt(rect, this), Color.MediumVioletRed);
			}
		}
	}
}
