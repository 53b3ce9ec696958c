/*
 * Gives game characters health, per-element resistances, loot drops, hit effects, a death sequence
 * and network sync. Damage enters through DoDamage, which filters repeats and already-dead targets
 * and passes MKDamageInfo on to AcceptDamage. AcceptDamage computes the reduced damage, shows the
 * numbers, lowers HP, and then calls either DoHurt for flash effects or GoToDeadState. Entering
 * the Dead FSM state freezes motion and plays the death sound; its Tick step blinks the sprite and
 * finally sets m_bDead. Tick advances the tint fade that Render draws, and WritePacket and
 * ReadPacket must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Engine.Types;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System;
using Paris.System.FSM;
using Paris.Engine.Messaging;
using Microsoft.Xna.Framework;
using NLog;

namespace Paris.Game.Actor
{
	/// <summary>
	/// Adds Idle and Dead FSM states on top of MKActor; derived classes number further states from
	/// States.Custom.
	/// </summary>
	public class Character : MKActor
	{
		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Maximum health" )]
		public virtual int MaxHP {get; set;}

		/// <summary>
		/// The setter mirrors the animator right away, and Reset applies the same flip again each
		/// time the character respawns.
		/// </summary>
		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Decides the facing position on start" )]
		public bool FaceRightOnStart
		{
			get { return m_bFaceRightOnStart; }
			set
			{
				m_bFaceRightOnStart = value;
				base.Animator.HorizontalFlipped = !m_bFaceRightOnStart;
			}
		}

		/// <summary>
		/// While the FSM is in the Dead state this reports true whatever the base setting is, so
		/// death updates are sent reliably.
		/// </summary>
		public override bool SendReliable
		{
			get
			{
				if( m_fsm.IsInState( (byte) States.Dead ) )
					return true;

				return base.SendReliable;
			}
			set
			{
				base.SendReliable = value;
			}
		}

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Sound on death" )]
		public List<SoundItem> DeathSnd {get; set;}
		private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The resistance array has one slot per ElementalType value below Count, so each
		/// resistance property indexes it by element. MaxHP starts at 1 because the HP setter
		/// clamps to it.
		/// </summary>
		public Character()
		{
			ElementalResistance = new float[ (int) ElementalType.Count ];
			MaxHP = 1;
			LootTable = new List<LootTableItem>();
			DeathSnd = new List<SoundItem>();
            RawResistance = 0.0f;
            DisapearOnDeath = true;
		}

		protected enum DamageFrom
		{
			Melee = 0,
			Projectile,
			None
		}

		/// <summary>
		/// Custom equals Count, giving derived classes the first free state id after Dead.
		/// </summary>
		protected enum States
		{
			Idle = 0,

			Dead,

			Count,
			Custom = Count,
		}

		private bool m_bFaceRightOnStart = true;
		/// <summary>
		/// PlayerID of the player who dealt the last player-involved hit, or 0 when that player has
		/// no PlayerInfo.
		/// </summary>
		protected int m_iLastDamageFrom = 0;
		/// <summary>
		/// Set in AcceptDamage; GoToDeadState reads it to decide whether this machine may kill the
		/// character itself.
		/// </summary>
		protected bool m_bDamageDoneLocally = false;
		private const string MINIMAP_HOSTAGE_ICON = "2d\\Animations\\Menu\\HostageMapIcon\\Hostagemapicon";
		private const float CHARACTER_DEATH_FLASH_DURATION = 1.5f;
		private const int CHARACTER_DMG_MEMORY_SIZE = 10;
		protected Microsoft.Xna.Framework.Color m_colorFX;
		private int m_iHP = 1;
		/// <summary>
		/// True while a client has computed a lethal hit but must wait for the host before entering
		/// the Dead state.
		/// </summary>
		protected bool m_bShouldBeDead = false;

		/// <summary>
		/// Seconds the sprite has blinked after the death animation ended, limited by
		/// CHARACTER_DEATH_FLASH_DURATION.
		/// </summary>
		private float m_fDeathDuration = 0.0f;
		/// <summary>
		/// Set only once the death animation and optional blink are finished. IsDead builds on it,
		/// while IsDying is already true earlier.
		/// </summary>
		protected bool m_bDead = false;

		private int m_defaultPalette = 0;

		/// <summary>
		/// Grows while UpdateGroundDetection sees the character grounded and resets to zero
		/// otherwise.
		/// </summary>
		protected float m_fOnGroundInAirTimer = 0.0f;

		protected float m_fLocalTimer = 0.0f;

		/// <summary>
		/// Hit point relative to Position, taken from the centre of the attack/vulnerability box
		/// overlap.
		/// </summary>
		protected Vector3 mLastHitPos = Vector3.Zero;
		protected GameObject2d m_lastHitOwner = null;
		protected DamageFrom m_lastDamageFrom = DamageFrom.None;
		protected bool mDisplayHPWithAnalyser = false;
		protected Vector3 m_dropLootOffset = Pickup.PICKUP_DROP_OFFSET;
		private int[] m_dmgProcessed = new int[ CHARACTER_DMG_MEMORY_SIZE ];
		protected bool m_sendDieMessageOnDeath = true;

		/// <summary>
		/// Progress of the tint fade from 0 to 1. A value of 1.0 means no tint is active, and both
		/// Render and TickColorFX test for values below 1.
		/// </summary>
		protected float m_colorFXStep;
		private float m_colorFXTime;
		private byte m_colorFXAlphaStart;
		private byte m_colorFXAlphaEnd;
		private bool m_colorFXInteruptible;
		/// <summary>
		/// Seconds left for the white overlay; Render draws it while the value is positive.
		/// </summary>
		private float m_showWhiteFlash;

		private const byte DEFAULT_ELM_COLORFX_ALPHA = 255;
		private const float DEFAULT_ELM_COLORFX_TIMER = 0.05f;

		private readonly Microsoft.Xna.Framework.Color INCDIARY_FLASH_COLOR = Microsoft.Xna.Framework.Color.OrangeRed;
		private readonly Microsoft.Xna.Framework.Color CRIOGENIC_FLASH_COLOR = new Microsoft.Xna.Framework.Color( 63, 210, 255 );
		private readonly Microsoft.Xna.Framework.Color ELECTRIC_FLASH_COLOR = Microsoft.Xna.Framework.Color.LightGoldenrodYellow;
		private readonly Microsoft.Xna.Framework.Color CAUSTIC_FLASH_COLOR = Microsoft.Xna.Framework.Color.DarkOliveGreen;

		/// <summary>
		/// One loot entry with a weight (Chance) and an item. In a table, the last entry's Chance
		/// is the no-drop threshold that Jinx/Lucky scale in GetLootForPlayer.
		/// </summary>
		public class LootTableItem
		{
			private ItemType m_itemType = ItemType.None;
			private byte m_chance = byte.MaxValue;

			public LootTableItem()
			{

			}

			public LootTableItem( byte i_chance, ItemType i_itemType )
			{
				m_itemType = i_itemType;
				m_chance = i_chance;
			}

			public override string ToString()
			{
				return string.Format( "[{0}] {1}", m_chance, m_itemType.ToString() );
			}

			public ItemType ItmType
			{
				get { return m_itemType; }
				set { m_itemType = value; }
			}

			public byte Chance
			{
				get { return m_chance; }
				set { m_chance = value; }
			}
		}

		/// <summary>
		/// IntString instances are reused every frame to build the analyser's "current/max" HP
		/// text.
		/// </summary>
		private IntString mAnalyserCurrent = new IntString();
		private IntString mAnalyserMax = new IntString();

		private AnimatedObject2d m_minimapHostageIcon = new AnimatedObject2d();
		public bool ShowHostageMinimap{get; set;}

		public virtual bool IsFriendly
		{
			get{ return false; }
		}

		/// <summary>
		/// Requires m_bDead. A body that is enabled, has PlayfieldCollision.Y &gt;= 0 and is still
		/// moving vertically makes this false, so a corpse still in motion only counts as dead once
		/// its vertical speed reaches zero.
		/// </summary>
		public virtual bool IsDead
		{
			get
			{
				return m_bDead && ( !( BodyComponent != null && BodyComponent.Enabled && BodyComponent.PlayfieldCollision.Y >= 0 ) || ( BodyComponent.Displacement.Speed.Y == 0 ) );
			}
		}

		/// <summary>
		/// True from the moment the Dead state is entered, before the death animation ends and
		/// IsDead can become true.
		/// </summary>
		public virtual bool IsDying
		{
			get { return m_fsm.IsInState( (byte) Character.States.Dead ); }
		}

		/// <summary>
		/// Pending random byte. GetRandom hands it out next, and WritePacket sends it so that
		/// receivers draw the same value.
		/// </summary>
		private byte? m_random = null;

		/// <summary>
		/// A character counts as a hostage on the minimap while it is not IsDead.
		/// </summary>
		public virtual bool IsHostageAvailable { get { return !this.IsDead; } }

		/// <summary>
		/// The pickup pool is registered with one object whenever LootTable is non-null; the
		/// constructor creates an empty list, so this holds unless the table was set to null.
		/// </summary>
		public override void Init()
		{
			base.Init();
			m_minimapHostageIcon.AnimationSetPath = MINIMAP_HOSTAGE_ICON;
			m_minimapHostageIcon.Init();

			// A character can drop a Pickup
			if( LootTable != null )
				GameObjectPoolManager.Singleton.AddPool( "Pickup\\Pickup", 1 );
		}

		protected override void AddStates()
		{
			base.AddStates();
			m_fsm.AddState( new FSM.State( StateIdle ) );
			m_fsm.AddState( new FSM.State( StateDead ) );
		}

		/// <summary>
		/// Clears the death flags and effects, restores the default palette and facing, and refills
		/// HP; base.Reset runs first.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			m_random = null;
			ShowHostageMinimap = false;
			if( BodyComponent != null )
				BodyComponent.Enabled = StartActive;
			m_minimapHostageIcon.Reset();
			base.Animator.CurrentAnimationTexture = DefaultPalette;
			m_fOnGroundInAirTimer = 0.0f;
			m_lastHitOwner = null;
			m_bDead = false;
			m_colorFXStep = 1.0f;
			m_showWhiteFlash = 0.0f;
			m_bShouldBeDead = false;
			// The HP setter clamps, so this fills HP to the current MaxHP.
			HP = MaxHP;
			base.Animator.HorizontalFlipped = !FaceRightOnStart;
		}

		protected virtual MKDamageInfo GetShootDmg()
		{
			return new MKDamageInfo( this, 0.0f, 0.0f, ElementalType.Incendiary, DamageType.Normal, false );
		}

		public virtual GunRange GetGunRange()
		{
			return GunRange.Long;
		}

		/// <summary>
		/// Offset and speed are mirrored by InvertFacing according to IsFacingRight before
		/// spawning. When no damage is given, GetShootDmg supplies the default (zero incendiary
		/// damage here). Spawn can return null; rotation is applied only to a projectile that was
		/// actually spawned.
		/// </summary>
		public virtual Projectile Shoot( Vector3 i_vOffset, Vector3 i_vSpeed, ProjectileSettingType i_projectileSetting, MKDamageInfo dmg = null )
		{
			i_vOffset = ParisMath.InvertFacing( i_vOffset, IsFacingRight );
			i_vSpeed = ParisMath.InvertFacing( i_vSpeed, IsFacingRight );

			if( dmg == null )
				dmg = GetShootDmg();

			Projectile proj = Projectile.Spawn( this, Position + i_vOffset, i_vSpeed, dmg, i_projectileSetting, false );

			if( proj != null ) {
				proj.ForceRotate( i_vSpeed, Projectile.DirectionSnap.Pi );
			}
			return proj;
		}

		/// <summary>
		/// Returns the pending m_random if one exists (for example one set by ReadPacket),
		/// otherwise a fresh roll, and always queues a new value. Example: m_random = 42 from a
		/// packet returns 42 and replaces m_random with a new roll.
		/// </summary>
		protected byte GetRandom()
		{
			byte random = ( m_random != null ) ? ( byte )m_random : ( byte )ParisMath.GetRandom( 0, 255 );
			m_random = ( byte )ParisMath.GetRandom( 0, 255 );
			return random;
		}

		/// <summary>
		/// Decides which side the attacker comes from. A horizontally still attacker is placed by
		/// position; a moving one counts as coming from the right when its X speed is negative.
		/// Example: facing right, attacker standing still at a larger X gives hurtFromIsRight =
		/// true, so the result is true. Non-Actor2d sources give false.
		/// </summary>
		protected bool IsAttackingFront( GameObject2d hurtFrom )
		{
			Actor2d actor = hurtFrom as Actor2d;
			if( actor == null )
				return false;

			bool hurtFromIsRight = false;
			if( Math.Abs( actor.BodyComponent.Displacement.Speed.X ) < float.Epsilon )
				hurtFromIsRight = this.Position.X < actor.Position.X;
			else
				hurtFromIsRight = actor.BodyComponent.Displacement.Speed.X < 0;

			return IsFacingRight == hurtFromIsRight;
		}

		/// <summary>
		/// The host, or a game that is not connected, rolls the loot. The last player hitter is
		/// used, falling back to the first spawned player inside a level.
		/// </summary>
		protected void DropLoot()
		{
			// When playing, only the host calculates the loot and sends the result to the other players
			if( !NetworkManager.Singleton.IsConnected || NetworkManager.Singleton.IsHost ) {
				Player player = m_lastHitOwner as Player;
                if( player == null && PlayerSpawner.Singleton != null && Paris.Engine.Scene.Scene2d.Active != null && Paris.Engine.Scene.Scene2d.Active.TypeOfLevel != Engine.Scene.Scene2d.LevelType.None && PlayerSpawner.Singleton.Players.Count > 0 ) {
                    player = PlayerSpawner.Singleton.Players[ 0 ];
                }

                if( player != null && player.Invntry != null ) {
					ItemType lootItemForPlayer = this.GetLootForPlayer( player, player.Invntry.HasModFX( ModFX.Gatherer ) );

					// Nothing drops unless the hitter's own roll gives an item; NetIDs from 4
					// upward are excluded because the array has four slots.
					if( lootItemForPlayer != ItemType.None && player.PlayerNetID < 4 ) {
						ItemType[] items = new ItemType[] { ItemType.None, ItemType.None, ItemType.None, ItemType.None };
						items[ player.PlayerNetID ] = lootItemForPlayer;

						// Check if the other players need the loot to
						foreach( Player p in PlayerSpawner.Singleton.Players ) {
							if( p.PlayerNetID != player.PlayerNetID && p.PlayerNetID < 4 ) {
								ItemType lootItem = GetLootForPlayer( p, true );
								items[ p.PlayerNetID ] = lootItem;
							}
						}

						Pickup pickup = ( Pickup )GameObjectPoolManager.Singleton.SpawnObject( "Pickup\\Pickup", this.Position + m_dropLootOffset, true, true );
						if( pickup != null )
							pickup.SetItem( items );
					}
				}
			}

		}

		/* Calculate the loot drop for a certain player */
		private ItemType GetLootForPlayer( Player i_player, bool i_bDontAllowItemTypeNone )
		{
			// Weighted roll. The total is the sum of all Chances except the last, plus the no-drop
			// threshold, and the cumulative sums are walked until random <= current. Example:
			// [(100,A),(50,B),(150,None)] with no mods gives total 300; random 120 passes A at 100
			// and returns B at 150. An empty table leaves total 0, skips both loops and returns
			// None.
			if( LootTable != null && i_player != null ) {
				int current = 0, total = 0, noDropThreashold = 0;
				if(LootTable.Count > 0) noDropThreashold = (int)LootTable[LootTable.Count - 1].Chance;
				Inventory inventory = i_player.Invntry;

				if( inventory != null ) {
					float noDropMod = 1.0f, tempValue;

					// The threshold is multiplied by the negated Jinx value and by the Lucky
					// value, and then clamped at 0. Example: Lucky 0.5 turns a threshold of 150
					// into 75, so a drop becomes more likely.
					if( ( tempValue = inventory.GetModFXCumulativeValue( ModFX.Jinx ) ) != 0.0f ) noDropMod *= -tempValue;
					if( ( tempValue = inventory.GetModFXCumulativeValue( ModFX.Lucky ) ) != 0.0f ) noDropMod *= tempValue;

					noDropMod = ParisMath.Clamp( noDropMod, 0.0f, float.MaxValue );
					noDropThreashold = ( int )( noDropThreashold * noDropMod );
				}

				// Compute the maximum drop rate value
				for( int i = 0; i < LootTable.Count; ++i ) {
					// The last entry contributes the scaled threshold instead of its own Chance.
					if( i == LootTable.Count - 1 ) total += noDropThreashold;
					else total += LootTable[ i ].Chance;
				}

				// Randomize the drop rate
				int random = ParisMath.GetRandom( 0, total );

				for( int i = 0; i < LootTable.Count; i++ ) {
					int stepChance = LootTable[ i ].Chance;
					if( i == LootTable.Count - 1 ) {
						stepChance = noDropThreashold;
					}
					current += stepChance;

					// Skip itemNone for other players
					if( i_bDontAllowItemTypeNone && LootTable[ i ].ItmType == ItemType.None && i < LootTable.Count - 1 ) {
						continue;
					}

					if( random <= current && !( i_bDontAllowItemTypeNone && LootTable[ i ].ItmType == ItemType.None ) ) {
						return LootTable[ i ].ItmType;
					} else if( i_bDontAllowItemTypeNone && i == LootTable.Count - 1 ) {
						// It's the last item but it was none type and itemNone is not allowed 
						// -> Search the next non-none itemtype
						for( int j = 0; j < LootTable.Count; ++j ) {
							if( LootTable[ j ].ItmType != ItemType.None )
								return LootTable[ j ].ItmType;
						}
					}
				}
			}

			return ItemType.None;
		}

		/// <summary>
		/// For projectiles and grenades, uses the dominant axis of the projectile's speed, negated.
		/// Example: speed (-5, 2) gives (1, 0). Other sources give X = 1 when they are to the right
		/// and -1 otherwise; a null source gives zero.
		/// </summary>
		protected Vector2 GetDamageDirection( GameObject2d i_hurtFrom )
		{
			Vector2 damangeDirection = Vector2.Zero;
			if( i_hurtFrom != null ) {
				if( i_hurtFrom is Projectile || i_hurtFrom is Grenade ) {
					Actor2d projectile = i_hurtFrom as Actor2d;
					Vector3 speed = projectile.BodyComponent.Displacement.Speed;

					if( Math.Abs( speed.X ) > Math.Abs( speed.Y ) )
						damangeDirection.X = Math.Sign( speed.X ) * -1;
					else
						damangeDirection.Y = Math.Sign( speed.Y ) * -1;
				} else {
					damangeDirection.X = i_hurtFrom.Position.X > Position.X ? 1 : -1;
				}
			}

			return damangeDirection;
		}

		/// <summary>
		/// An object at exactly the same X counts as being on the left.
		/// </summary>
		protected bool FacingGameObject( GameObject2d i_go )
		{
			return IsFacingRight == ( i_go.Position.X > Position.X );
		}

		/// <summary>
		/// Acceleration is set unsigned, while max X speed takes its sign from facing. The optional
		/// speed is written raw. Without a body nothing changes.
		/// </summary>
		protected void SetWalkSpeed( float acceleration, float maxSpeed, float? speed = null )
		{
			if( BodyComponent != null ) {

				Vector3 accel = BodyComponent.Displacement.Acceleration;
				accel.X = acceleration;
				BodyComponent.Displacement.Acceleration = accel;

				Vector3 mSpeed = BodyComponent.Displacement.MaxSpeed;
				mSpeed.X = IsFacingRight ? maxSpeed : -maxSpeed;
				BodyComponent.Displacement.MaxSpeed = mSpeed;

				if( speed.HasValue ) {
					Vector3 sp = BodyComponent.Displacement.Speed;
					sp.X = speed.Value;
					BodyComponent.Displacement.Speed = sp;
				}
			}
		}

		/// <summary>
		/// Clamped to 0..MaxHP. Example: MaxHP 100 and HP = 150 stores 100; HP 10 minus 30 stores
		/// 0.
		/// </summary>
		public virtual int HP
		{
			get { return m_iHP; }
			set { m_iHP = ParisMath.Clamp( value, 0, MaxHP ); }
		}

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Loot table for items dropped by character." )]
		public virtual List<LootTableItem> LootTable { get; set; }

		/// <summary>
		/// Applied in AcceptDamage as (1 - value) times the raw damage. 0.25 keeps 75% of the
		/// damage, and negative values increase it.
		/// </summary>
		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Raw Damage Resistance (-1 to 1)" )]
		public virtual float RawResistance { get; set; }

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Incendiary Damage Resistance (-1 to 1)" )]
		public virtual float ResistanceIncendiary
		{
			// The four elemental resistances read and write the shared ElementalResistance array
			// and use the same (1 - value) scaling on elemental damage.
			get { return ElementalResistance[ ( int )ElementalType.Incendiary ]; }
			set { ElementalResistance[ ( int )ElementalType.Incendiary ] = value; }
		}

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Cryogenic Damage Resistance (-1 to 1)" )]
		public virtual float ResistanceCryogenic
		{
			get { return ElementalResistance[ ( int )ElementalType.Cryogenic ]; }
			set { ElementalResistance[ ( int )ElementalType.Cryogenic ] = value; }
		}

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Caustic Damage Resistance (-1 to 1)" )]
		public virtual float ResistanceCaustic
		{
			get { return ElementalResistance[ ( int )ElementalType.Caustic ]; }
			set { ElementalResistance[ ( int )ElementalType.Caustic ] = value; }
		}

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Electrical Damage Resistance (-1 to 1)" )]
		public virtual float ResistanceElectrical
		{
			get { return ElementalResistance[ ( int )ElementalType.Electrical ]; }
			set { ElementalResistance[ ( int )ElementalType.Electrical ] = value; }
		}

		/// <summary>
		/// Also sets the animator texture at once; Reset restores it after effects have changed it.
		/// </summary>
		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Palette used when not in hurt state" )]
		public int DefaultPalette
		{
			get { return m_defaultPalette; }
			set
			{
				m_defaultPalette = value;
				Animator.CurrentAnimationTexture = value;
			}
		}

		public virtual float[] ElementalResistance { get; private set; }

		public virtual Vector2 DamageDisplayOffset { get { return new Vector2( 0.0f, -40.0f ); } }

		public virtual Vector3 ShotOffset { get { return Vector3.Zero; } }
		public virtual float ShotAngle { get { return 0.0f; } }

		protected virtual bool FlashOnHurt { get { return true; } }

		/// <summary>
		/// When false, a lethal hit goes through DoHurt instead of GoToDeadState, so subclasses
		/// handle death themselves.
		/// </summary>
		protected virtual bool GoDirectlyToDeath { get { return true; } }

		[GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
		[global::System.ComponentModel.Category( "Class" )]
		[global::System.ComponentModel.Description( "Make object disappear when death animation is done" )]
		public virtual bool DisapearOnDeath { get; set; }

		public virtual bool FlashOnDeath { get; set; }

		protected virtual bool FlipToDamageOnHurt { get { return false; } }

		/// <summary>
		/// Only active characters that are neither dying nor dead, have HP and have an enabled body
		/// can be homed on.
		/// </summary>
		public virtual bool IsValidHomingTarget { get { return Active && !IsDead && !IsDying && HP > 0 && BodyComponent.Enabled; } }

		public virtual Vector3 HomingTargetPosition { get { return GetVulnerabilityBox().Center.ToVector3(); } }

		/// <summary>
		/// Two units above the top of the collision rectangle; a derived value of Vector2.Zero
		/// suppresses the HP text.
		/// </summary>
		protected virtual Vector2 RenderHPPosition
		{
			get
			{
				return new Vector2( this.Position.X, this.Position.Y + BodyComponent.CollisionRect.Top - 2 );
			}
		}

		protected virtual bool FallOnDeath
		{
			get { return true; }
		}

		/// <summary>
		/// HP text appears only for a living, on-screen character with mDisplayHPWithAnalyser set,
		/// and only when the player framed by the camera has the Analyzer mod.
		/// </summary>
		protected void RenderHP()
		{
			if( !this.IsDying && mDisplayHPWithAnalyser && HP > 0 && BodyComponent != null && this.IsVisibleOnScreen ) {
				var camera = Scene2d.Active.CurrentCamera;

				// Manage the hp visibility depending on player
				Player p = camera.MustFrameActor as Player;
				if( p != null && p.Invntry != null && p.Invntry.HasModFX( ModFX.Analyzer ) ) {
					mAnalyserCurrent.Value = HP; mAnalyserMax.Value = MaxHP;

					Vector2 renderPosition = RenderHPPosition;
					if( renderPosition != Vector2.Zero ) {
						Renderer.Singleton.DrawTextAligned(
							(int)FontData.FontType.SharpKnifeNumbersOutline,
							renderPosition,
							mAnalyserCurrent + "/" + mAnalyserMax,
							Color.White,
							Paris.Engine.Graphics.Renderer.Alignement.Centered
						);
					}
				}
			}
		}

		/// <summary>
		/// The base tick runs first; then the tint fade and the minimap icon animation advance.
		/// </summary>
		public override void Tick( float i_fDeltaTime )
		{
			base.Tick( i_fDeltaTime );

			TickColorFX( i_fDeltaTime );

			m_minimapHostageIcon.Tick( i_fDeltaTime );
		}

		/// <summary>
		/// The step grows by deltaTime / m_colorFXTime, and alpha is cubic-eased from start to end
		/// (0). Example: a time of 0.05 with 60 fps frames finishes in about three ticks.
		/// </summary>
		protected void TickColorFX( float deltaTime )
		{
			if( m_showWhiteFlash > 0 ) {
				m_showWhiteFlash -= deltaTime;
			}

			if( m_colorFXStep < 1.0f ) {
				m_colorFXStep += deltaTime / m_colorFXTime;
				m_colorFXStep = ParisMath.Clamp( m_colorFXStep, 0.0f, 1.0f );

				float tempAlpha = Paris.System.Helper.Easing.EaseIn( m_colorFXAlphaStart, m_colorFXAlphaEnd, m_colorFXStep, Paris.System.Helper.EasingType.Cubic );
				m_colorFX.A = ( byte )tempAlpha;
			}
		}

		/// <summary>
		/// Rejects a hit when HP is already 0, the info is null, its DamageID was already handled,
		/// or the character is dying. A non-MKDamageInfo hit still returns true without being
		/// applied.
		/// </summary>
		public override bool DoDamage( GameObject2d i_hurtFrom, DamageInfo i_dmg )
		{
			if( HP <= 0 || i_dmg == null || HitAlreadyProcessed( i_dmg.DamageID ) )
				return false;

			if( m_fsm.IsInState( ( byte )Character.States.Dead ) ) {
				return false;
			}

			if( i_dmg is MKDamageInfo ) {
				AcceptDamage( i_hurtFrom, ( MKDamageInfo )i_dmg );
			}

			return true;
		}

		/// <summary>
		/// Records the hit, computes the damage, shows the numbers for player-involved hits, lowers
		/// HP and then picks between a hurt reaction and death.
		/// </summary>
		private void AcceptDamage( GameObject2d i_hurtFrom, MKDamageInfo i_dmg )
		{
			// If there is a collision between the object and the DamageSource, save the position of the hit for blood animation
			m_bDamageDoneLocally = true;
			AddHitToProcessed( i_dmg.DamageID );
			m_lastHitOwner = i_dmg.Owner;

			if( i_hurtFrom != null ) {
				Rectangle rect = Rectangle.Intersect( i_hurtFrom.GetAttackBox(), GetVulnerabilityBox() );
				mLastHitPos = rect.Center.ToVector3() - this.Position;
			}

			// Total = raw*(1-RawResistance) + elemental*(1-element resistance), truncated.
			// Example: raw 40 with 0.25 gives 30; elemental 10 with 0.5 gives 5; damage is 35.
			// ElmType Count means no elemental part.
			float rawDamage = i_dmg.ComputeRawDamage( i_hurtFrom );
			float rawDamageReduced = ( 1.0f - RawResistance ) * rawDamage;
			float elementalDamageReduced = 0.0f;

			if( i_dmg.ElmType != ElementalType.Count ) {
				elementalDamageReduced = ( 1.0f - ElementalResistance[ ( int )i_dmg.ElmType ] ) * i_dmg.ElementalDamage;
				ReceivedElementalDamage( elementalDamageReduced, i_dmg.ElmType );
			}
			int damage = ( int )( rawDamageReduced + elementalDamageReduced );

			// Send damage FX
			m_lastDamageFrom = DamageFrom.None;
			if( i_dmg.Owner != null ) {
				// Is the projectile player owned? If so, the hit was send by a player
				if( i_dmg.Owner is Player || this is Player ) {
					// The player is the owner when the owner is a Player, otherwise this character
					// itself.
					Player player = i_dmg.Owner is Player ? ( Player )i_dmg.Owner : ( Player )this;
					if( i_hurtFrom is Paris.Game.Actor.Projectiles.Projectile || i_hurtFrom is Paris.Game.Actor.Projectiles.Grenade )
						m_lastDamageFrom = DamageFrom.Projectile;
					else if( player.IsMeleeAttacking )
						m_lastDamageFrom = DamageFrom.Melee;

					// The hit counts as local when the player has no PlayerInfo or is the local
					// player, which changes GoToDeadState's decision on clients.
					m_bDamageDoneLocally = player.PlayerInfo == null || player.PlayerInfo.IsLocalPlayer;
					m_iLastDamageFrom = player.PlayerInfo != null ? player.PlayerInfo.PlayerID : 0;

					bool hasElmDmg = elementalDamageReduced > 0;
					Color colorMain = ItemData.DEFAULT_DMG_COLOR;
					FontData.FontType fontType = FontData.FontType.SharpKnifeNumbersOutline;

					if( i_dmg.IsCritical ) {
						colorMain = ItemData.CRITICAL_DMG_COLOR;
						fontType = FontData.FontType.SharpKnifeNumbersOutlineX2;
					} else if( i_dmg.IsMissed ) {
						colorMain = ItemData.MISSED_DMG_COLOR;
					}

					// Raw and elemental parts appear as two separate numbers; the elemental number
					// is colored by element and shown only when it is above zero.
					Scene2d.Active.DmgDisplay.Add( m_iLastDamageFrom, ( int )fontType, Position2D + DamageDisplayOffset, ( int )rawDamageReduced, colorMain );
					if( hasElmDmg )
						Scene2d.Active.DmgDisplay.Add( m_iLastDamageFrom, ( int )fontType, Position2D + DamageDisplayOffset, ( int )elementalDamageReduced, ItemData.ELMDMG_COLOR[ ( int )i_dmg.ElmType ] );
				}
			}

			// A stunning grenade triggers the hurt reaction and DidDamage message even when the
			// damage comes to 0.
			bool _damageTypeIsStun = i_hurtFrom is Paris.Game.Actor.Projectiles.Grenade && ( ( Paris.Game.Actor.Projectiles.Grenade )i_hurtFrom ).IsStunning;

			HP -= damage;

			if( damage > 0 || _damageTypeIsStun ) {
				if( FlipToDamageOnHurt && i_dmg.Owner != null ) {
					Animator.HorizontalFlipped = i_dmg.Owner.Position.X < Position.X;
				}

				this.SendMessage( i_hurtFrom, ( byte )MessageType.DidDamage, new MKDamageExtraInfo( i_dmg ) );
				PlayHurtSound( i_dmg );

				if( HP <= 0 && GoDirectlyToDeath ) {
					GoToDeadState();
				} else {
					DoHurt( i_dmg );
				}
			}
		}

		protected virtual void PlayHurtSound( DamageInfo i_dmg )
		{

		}

		/// <summary>
		/// Elemental hits tint the sprite in the element's color; other hits get the white flash.
		/// Nothing happens when FlashOnHurt is false.
		/// </summary>
		protected virtual void DoHurt( DamageInfo i_dmg )
		{
			if( FlashOnHurt ) {
				MKDamageInfo mkDmg = i_dmg as MKDamageInfo;
				if( mkDmg != null && mkDmg.ElmType != ElementalType.Count && mkDmg.ElementalDamage > 0.0f ) {
					Color newColor = Color.White;
					if( mkDmg.ElmType == ElementalType.Caustic )
						newColor = CAUSTIC_FLASH_COLOR;
					else if( mkDmg.ElmType == ElementalType.Electrical )
						newColor = ELECTRIC_FLASH_COLOR;
					else if( mkDmg.ElmType == ElementalType.Incendiary )
						newColor = INCDIARY_FLASH_COLOR;
					else if( mkDmg.ElmType == ElementalType.Cryogenic )
						newColor = CRIOGENIC_FLASH_COLOR;

					ApplyColorFX( newColor, DEFAULT_ELM_COLORFX_ALPHA, DEFAULT_ELM_COLORFX_TIMER, true );
				} else {
					ApplyWhiteFlashFX();
				}
			}
		}

		/// <summary>
		/// Enters Dead when forced, when this is the host and the character is not a non-boss Enemy
		/// or BreakableObject, or when the damage was done locally. Otherwise the character is only
		/// marked m_bShouldBeDead, network sync is not forced, and HP is held at 1.
		/// </summary>
		protected void GoToDeadState( bool i_bNoMatterWhat = false )
		{
			bool mustBeSynchronized = !( this is Boss ) && ( ( this is Enemy ) || ( this is BreakableObject ) );
			// Loot is only calculated by the host
			// when hurtTarget is an enemy or a breakable object, the Game is always synchronized for these objects
			// by adding this restriction, we minimize the time spend to wait all client responses
			// for objects that will stay the same in  the host/client model between the host and the clients
			if( i_bNoMatterWhat || !( mustBeSynchronized || !( NetworkManager.Singleton.IsHost ) ) || m_bDamageDoneLocally ) {
				m_bShouldBeDead = false;
				if( !m_fsm.IsInState( ( byte )States.Dead ) )
					m_fsm.ChangeState( ( byte )States.Dead );
			} else {
				// All clients are waiting the death of the host to synchronize
				// so they are waiting the host to be dead
				// and client is received a no sync but it's in an invalid state
				// so we set the current state of the client to the dead state to wait the host synchronisation
				m_bShouldBeDead = true;
				ForceNetworkSync = false;
				HP = 1;
			}
		}

		protected virtual void ReceivedElementalDamage( float i_fDmg, ElementalType i_elmType ) { }

		/// <summary>
		/// Overlays redraw the current frame at a priority just below the character's own; the
		/// white flash and the tint can both be drawn in the same frame.
		/// </summary>
		public override void Render()
		{
			base.Render();

			if( IsVisibleOnScreen ) {
				if( m_showWhiteFlash > 0 ) {
					Animator.Render( GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, Color.White );
				}
				if( m_colorFXStep < 1.0f ) {
					Animator.Render( GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, m_colorFX );
				}

				RenderHP();
			}
		}

		/// <summary>
		/// The hostage icon is drawn only when its converted position lies inside the minimap zone.
		/// </summary>
		public override void RenderMinimap( Rectangle i_zone, float i_fScale )
		{
			base.RenderMinimap( i_zone, i_fScale );

			if( ShowHostageMinimap && IsHostageAvailable ) {
				Vector2 renderPos = GetMinimapConvertedPos( i_fScale );

				if( i_zone.Contains( ( int )renderPos.X, ( int )renderPos.Y ) ) {
					// Render object on minimap
					m_minimapHostageIcon.SetPosition( renderPos );
					m_minimapHostageIcon.Render();
				}
			}
		}

		/// <summary>
		/// Counts time only while not in air and PlayfieldCollision.Y &gt;= 0; any other frame
		/// resets the timer.
		/// </summary>
		protected void UpdateGroundDetection( float i_fDeltaTime, bool i_bInAir )
		{
			if( !i_bInAir && BodyComponent.PlayfieldCollision.Y >= 0 ) {
				m_fOnGroundInAirTimer += ( float )i_fDeltaTime;
			} else {
				m_fOnGroundInAirTimer = 0.0f;
			}
		}

		/// <summary>
		/// Shows the white overlay for about a thirtieth of a second.
		/// </summary>
		protected void ApplyWhiteFlashFX()
		{
			m_showWhiteFlash = 0.033333335f;
		}

		/// <summary>
		/// A new tint starts only when none is running or the running one is interruptible;
		/// otherwise it falls back to a white flash. Alpha then fades from the given value to 0
		/// over the given time.
		/// </summary>
		public void ApplyColorFX( Color color, int alpha, float time, bool interuptible )
		{
			if( m_colorFXStep >= 1.0f || m_colorFXInteruptible ) {
				m_colorFX = color.WithAlpha( alpha );
				m_colorFXStep = 0.0f;
				m_colorFXAlphaStart = m_colorFX.A;
				m_colorFXAlphaEnd = 0;
				m_colorFXTime = time;
				m_colorFXInteruptible = interuptible;
			} else {
				ApplyWhiteFlashFX();
			}
		}

		public void StopColorFX()
		{
			m_colorFXStep = 1.0f;
		}

		/// <summary>
		/// Idle does nothing in any step; derived classes override it.
		/// </summary>
		public virtual void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep ) {
				case FSM.StateStep.Constructor: {
					}
					break;

				case FSM.StateStep.Tick: {

					}
					break;

				case FSM.StateStep.Destructor: {

					}
					break;
			}
		}

		/// <summary>
		/// On entry, effects stop and HP is forced to 0. A negative vertical max speed or speed is
		/// cleared while X is kept; non-negative values are zeroed entirely when FallOnDeath is
		/// false. The host broadcasts Died.
		/// </summary>
		public virtual void StateDead( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep ) {
				case FSM.StateStep.Constructor: {
						StopColorFX();
						m_bShouldBeDead = false;
						if( FlashOnHurt )
							ApplyWhiteFlashFX();
						HP = 0;
						SetWalkSpeed( 0.0f, 0.0f, 0.0f );
						StopZoneDamage();
						mDisplayHPWithAnalyser = false;

						if( BodyComponent != null ) {
							if( BodyComponent.Displacement.MaxSpeed.Y < 0 )
								BodyComponent.Displacement.MaxSpeed *= Vector3.UnitX;
							else if( !FallOnDeath )
								BodyComponent.Displacement.MaxSpeed = Vector3.Zero;

							if( BodyComponent.Displacement.Speed.Y < 0 )
								BodyComponent.Displacement.Speed *= Vector3.UnitX;
							else if( !FallOnDeath )
								BodyComponent.Displacement.Speed = Vector3.Zero;

							if( FallOnDeath )
								BodyComponent.Displacement.Enabled = true;
						}

						if( NetworkManager.Singleton.IsHost && m_sendDieMessageOnDeath )
							SendMessageAll( ( byte ) MessageType.Died, null );

						PlayDeathSound();
					}

					// Runs for every Constructor step, after the entry block.
					m_fDeathDuration = 0.0f;
					break;

				case FSM.StateStep.Tick: {

						// Once the animation has finished, or a non-cycling animation sits on its
						// last frame, the sprite can blink for up to 1.5 s. BlinkTime shrinks from
						// 0.05 at 0 s to about 0.029 at 1.5 s; after that m_bDead is set and the
						// sprite may be hidden.
						if( ( Animator.Finished || ( !Animator.CycleOnLastFrame && Animator.CurrentFrameID >= Animator.CurrentAnimationFrameCount - 1 ) ) && !m_bDead ) {
							if( FlashOnDeath && m_fDeathDuration < CHARACTER_DEATH_FLASH_DURATION ) {
								m_fDeathDuration += i_fDeltaTime;

								if( Animator.BlinkType != AnimatedObject2d.BlinkTypes.Visibility )
									Animator.BlinkType = AnimatedObject2d.BlinkTypes.Visibility;
								Animator.BlinkTime = 1.0f / ( m_fDeathDuration + 2.0f ) * 0.1f;
							} else {
								m_bDead = true;
								if( DisapearOnDeath )
									Animator.Visible = false;
							}
						}
					}
					break;

				// Leaving the Dead state disables the body and stops blinking.
				case FSM.StateStep.Destructor: {
						BodyComponent.Enabled = false;
						Animator.BlinkType = AnimatedObject2d.BlinkTypes.None;
					}
					break;
			}
		}

		/// <summary>
		/// The field order must match ReadPacket: hitter NetID (255 if not a player), pending
		/// random byte (255 if none), base data, HP, then m_bDead.
		/// </summary>
		public override void WritePacket( BinaryWriter i_packetWriter )
		{
			byte bytePlayerNetID = ( m_lastHitOwner != null && m_lastHitOwner is Player ) ? (( Player )m_lastHitOwner).PlayerNetID : byte.MaxValue;
			i_packetWriter.Write( bytePlayerNetID );
			i_packetWriter.Write( m_random != null ? ( byte )m_random : byte.MaxValue );

			base.WritePacket( i_packetWriter );
			i_packetWriter.Write( HP );
			i_packetWriter.Write( m_bDead );
		}

		/// <summary>
		/// Returns false without reading further if there is no PlayerSpawner; the random byte is
		/// stored before the base data is read.
		/// </summary>
		public override bool ReadPacket( BinaryReader i_packetReader )
		{
			byte bytePlayerNetID = i_packetReader.ReadByte();
			if( PlayerSpawner.Singleton == null )
				return false;

			m_lastHitOwner = PlayerSpawner.Singleton.GetPlayerByNetID( bytePlayerNetID );
			m_random = i_packetReader.ReadByte();

			bool packetIsValid = base.ReadPacket( i_packetReader );
			if( !packetIsValid )
				return packetIsValid;

			HP = i_packetReader.ReadInt32();
			m_bDead = i_packetReader.ReadBoolean();

			return packetIsValid;
		}

		protected void PlayDeathSound()
		{
			// Picks one of the DeathSnd entries at random, only when the character is visible on
			// screen and inside a level.
			if( DeathSnd != null && DeathSnd.Count > 0 && IsVisibleOnScreen && Paris.Engine.Scene.Scene2d.Active.TypeOfLevel != Engine.Scene.Scene2d.LevelType.None ) {
				int randDeath = ParisMath.GetRandom( 0, DeathSnd.Count - 1 );
				AudioManager.Singleton.PlaySound( ( int )DeathSnd[ randDeath ].Snd );
			}
		}
	}
}
