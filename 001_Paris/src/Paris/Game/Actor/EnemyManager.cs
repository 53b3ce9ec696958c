/*
 * Picks which player an enemy should target and keeps a list of the scene's enemies. Reset must
 * run once a scene is active, because it fills the enemy list and the by-type grouping.
 * FindTarget(Enemy, bool) reads that grouping to stop enemies of the same type from crowding one
 * player. Both FindTarget overloads choose the nearest qualifying player from PlayerSpawner and
 * return INVALID_PLAYER when none qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor.Objects;

namespace Paris.Game.Actor
{
	public class EnemyManager
	{
		/// <summary>
		/// Created on the first read of Singleton and reused after that.
		/// </summary>
		static EnemyManager ms_singleton;

		/// <summary>
		/// Returned by both FindTarget overloads when no player passes the checks.
		/// </summary>
		public const byte INVALID_PLAYER = 255;
		/// <summary>
		/// Added to the enemy's 2D position, so line-of-sight rays start 16 units lower on Y than
		/// that position.
		/// </summary>
		public static readonly Vector2 VIEW_OFFSET = new Vector2(0, -16);

		public static EnemyManager Singleton 
		{
			get 
			{
				if (ms_singleton == null)
				{
					ms_singleton = new EnemyManager();
				}
				
				return ms_singleton;
			}
		}

		List<Enemy> m_enemies = new List<Enemy>();

		/// <summary>
		/// Groups enemies by their exact runtime type, so subclasses get separate lists.
		/// </summary>
		Dictionary<Type, List<Enemy>> mEnemyByType = new Dictionary<Type, List<Enemy>>();

		public List<Enemy> Enemies
		{
			get
			{
				return m_enemies;
			}
		}

		public void Reset()
		{
			// With no active scene, or in editor mode, both collections keep their previous
			// contents.
			if (Scene2d.Active != null && !ContextManager.Singleton.EditorMode)
			{
				m_enemies = Scene2d.Active.GetGameObjectsOfType<Enemy>().ToList();

				// Cleared first so that enemies from a previous scene do not remain in the groups.
				mEnemyByType.Clear();
				foreach (var e in m_enemies)
				{
					List<Enemy> typeList;
					if (!mEnemyByType.TryGetValue(e.GetType(), out typeList))
					{
						typeList = new List<Enemy>();
						mEnemyByType.Add(e.GetType(), typeList);
					}
					typeList.Add(e);
				}
			}
		}

		/// <summary>
		/// Linear search by PlayerNetID. Returns null when there is no spawner or no player
		/// matches.
		/// </summary>
		public Player GetPlayer(int playerID)
		{
			var spawner = PlayerSpawner.Singleton;
			if (spawner != null)
			{
				for (int i = 0; i < spawner.Players.Count; ++i)
				{
					var player = spawner.Players[i];
					if (player.PlayerNetID == playerID)
						return player;
				}
			}
			return null;
		}

		public bool PlayerOnRight(GameObject2d i_enemy, int i_iPlayerID)
		{
			var player = GetPlayer(i_iPlayerID);
			if (player != null)
			{
				// The test is strict, so a player at the same X counts as not on the right.
				return player.Position.X - i_enemy.Position.X > 0;
			}

			return false;
		}

		public byte FindTarget(Enemy enemy, bool thruwall)
		{
			byte target_player = INVALID_PLAYER;

			// Don't look for target if player manager has not been created, if it's a menu
			if (PlayerSpawner.Singleton != null && Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None)
			{
				// find nearest player
				float nearestPlayerDist = float.MaxValue;

				for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; i++)
				{
					Player player = PlayerSpawner.Singleton.Players[i];
					if(player.IsAlive == false)
					{
						continue;
					}

					if (!enemy.ViewZone.Intersects(player.GetVulnerabilityBox()))
					{
						continue;
					}

					// Squared lengths keep the same ordering as real distances without needing a
					// square root.
					float planarPlayerDist = (player.Position2D - enemy.Position2D).LengthSquared();
					// Only a player closer than the current best pays for the raycast and the
					// crowding check.
					if (nearestPlayerDist > planarPlayerDist)
					{
						Vector3 playerAttemptPoint = ParisMath.ToVector3(player.GetVulnerabilityBox().Center);
						Vector2 v;
						RayCastInfo rayCastInfo = new RayCastInfo(enemy.Position2D + VIEW_OFFSET, ParisMath.ToVector2(playerAttemptPoint),
																	DirectionTests.All, PlayfieldMask.PHYSICALS,
																	CollisionMask.ALL);
						rayCastInfo.IgnoreFallThru = true;

						// When thruwall is true, line of sight is not tested; otherwise any hit on
						// the collision layer rejects the player.
						if (thruwall || !(Scene2d.Active.Playfield.CollisionLayer.RayCast(rayCastInfo, out v)))
						{
							// Width squared is compared with squared distance. For example, a
							// width of 20 gives 400, so another enemy within 20 units counts as
							// crowding.
							int detectionRectSquared = enemy.BodyComponent.CollisionRect.Width * enemy.BodyComponent.CollisionRect.Width;

							List<Enemy> sameTypeEnemies;
							if (mEnemyByType.TryGetValue(enemy.GetType(), out sameTypeEnemies))
							{
								bool crowded = false;
								for (int j = 0; j < sameTypeEnemies.Count; ++j)
								{
									var other = sameTypeEnemies[j];
									if (other == enemy)
										continue;

									// A same-type enemy that is already targeting this player and
									// is close by makes this player skip.
									if (other.TargetPlayerID == player.PlayerNetID)
									{
										var otherDistSqr = (other.Position - enemy.Position).LengthSquared();
										if (otherDistSqr < detectionRectSquared)
										{
											crowded = true;
											break;
										}
									}
								}
								// A skipped player leaves nearestPlayerDist unchanged, so a
								// farther player can still be chosen.
								if (crowded)
									continue;
							}
							
							target_player = player.PlayerNetID;
							nearestPlayerDist = planarPlayerDist;
						}
					}

				}
			}

			return target_player;
		}

		/// <summary>
		/// Variant for an arbitrary origin and rectangle. It has no crowding check, and it filters
		/// players on Active rather than IsAlive.
		/// </summary>
		public byte FindTarget(Vector3 viewOrigin, Rectangle detectionRect, bool thruwall)
		{
			byte target_player = INVALID_PLAYER;

			// Don't look for target if player manager has not been created, if it's a menu
			if (PlayerSpawner.Singleton != null && Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None)
			{
				// find nearest player
				float nearestPlayerDist = float.MaxValue;

				for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; i++)
				{
					Player player = PlayerSpawner.Singleton.Players[i];
					if (!player.Active)
					{
						continue;
					}

					if (!detectionRect.Intersects(player.GetVulnerabilityBox()))
					{
						continue;
					}

					// Uses the full Vector3 distance, unlike the 2D distance in the Enemy
					// overload.
					float planarPlayerDist = (player.Position - viewOrigin).LengthSquared();
					if (nearestPlayerDist > planarPlayerDist)
					{
						Vector2 playerAttemptPoint = player.GetVulnerabilityBox().Center.ToVector2();
						RayCastInfo rayCastInfo = new RayCastInfo(ParisMath.ToVector2(viewOrigin), playerAttemptPoint,
																	DirectionTests.All, PlayfieldMask.PHYSICALS,
																	CollisionMask.ALL);
						rayCastInfo.IgnoreFallThru = true;
						Vector2 v;
						if (thruwall || !Scene2d.Active.Playfield.CollisionLayer.RayCast(rayCastInfo, out v))
						{
							target_player = player.PlayerNetID;
							nearestPlayerDist = planarPlayerDist;
						}
					}
				}
			}

			return target_player;
		}
	}
}
