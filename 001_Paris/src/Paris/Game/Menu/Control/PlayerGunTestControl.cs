/*
 * A menu control that shows a gun firing beside a dummy target. On every tick it fires the gun
 * from a point offset from the control, with shots spaced by a delay unless the trigger is Auto.
 * Outside editor mode it keeps a fixed pool of projectiles: the constructor creates them, Init
 * binds them to the control's selection rectangle, and Tick and Render only touch the active ones.
 * Hit counts each damage id once and plays the dummy's pain animation. Tick then returns the dummy
 * to idle. Render draws through the Player given to SetPlayer, or only the dummy when none is set.
 */
using Paris.Game.Data;

using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;

using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;

using Vector2 = Microsoft.Xna.Framework.Vector2;
using Vector3 = Microsoft.Xna.Framework.Vector3;

namespace Paris.Game.Menu.Control
{
    public class PlayerGunTestControl : MenuObject
    {
        /// <summary>
        /// Size of the projectile pool handed to the gun as MenuProjectiles; this control never
        /// creates bullets beyond these ten.
        /// </summary>
        private const int BULLET_POOL = 10;
        /// <summary>
        /// Seconds between shots for non-Auto triggers; at 60 ticks per second this is about 30
        /// ticks.
        /// </summary>
        private const float SHOT_DELAY = 0.5f;

        private Player m_player;
        private float m_fShotDelay;

        /// <summary>
        /// Offsets are added to the control position; the player point (24,56) and the dummy
        /// (136,56) both lie inside the 160x64 selection zone.
        /// </summary>
        private static readonly Vector3 PLAYER_OFFSET = new Vector3(24, 56, 0.0f);
        private static readonly Vector3 TARGET_OFFSET = new Vector3(136, 56, 0.0f);

        private const string PLAYER_ANIM = "2d\\Animations\\GameObjects\\Player\\Player";
        const string TARGET_ANIM = "2d\\Animations\\GameObjects\\Objects\\Dummy\\Dummy";

        private AnimatedObject2d m_editorPlayer = new AnimatedObject2d();
        private AnimatedObject2d m_target = new AnimatedObject2d();
        private Gun m_gun = new Gun(null);
        private Projectile[] m_bullets = new Projectile[BULLET_POOL];

        public PlayerGunTestControl()
        {
            m_editorPlayer.AnimationSetPath = PLAYER_ANIM;
            m_editorPlayer.CurrentAnimation = (int)(Player.EAnimIndex.Weapon_Front);

            m_target.AnimationSetPath = TARGET_ANIM;
            m_target.CurrentAnimation = (int)(Actor.Objects.Dummy.EActions.Dummy_Spawn);

            // In editor mode the pool entries stay null; Init, Tick and Render only walk the pool
            // outside editor mode, so they never touch those nulls.
            if( ContextManager.Singleton.EditorMode == false )
            {
                // initialize pool
                for( int i = 0; i < BULLET_POOL; ++i )
                {
                    // Each bullet starts inactive, so it is neither ticked nor rendered until
                    // something sets Active.
                    m_bullets[i] = (Projectile)new GameObjectLayer.GameObjectData("2d\\Actor2d\\Bullets\\PlayerBullet", false).m_gameObject;
                    m_bullets[i].MenuProjectile = true;
                    m_bullets[i].Init();
                    m_bullets[i].Active = false;
                }
            }
            
            // The pool is assigned before the gun's Init and Reset run; in editor mode it holds
            // only nulls.
            m_gun.MenuProjectiles = m_bullets;
            m_gun.Init();
            m_gun.Reset();
        }

        public AnimatedObject2d Dummy
        {
            get { return m_target; }
        }

        /// <summary>
        /// Setting Position also moves the editor player sprite and the dummy, keeping them at
        /// their fixed offsets.
        /// </summary>
        public override Vector3 Position
        {
            set 
            { 
                base.Position = value;
                m_editorPlayer.SetPosition(value + PLAYER_OFFSET );
                m_target.SetPosition(value + TARGET_OFFSET);
            }
            get { return base.Position; }
        }

        public Gun Gun
        {
            get { return m_gun; }
        }

        public override void Init()
        {
            base.Init();

            if( ContextManager.Singleton.EditorMode == false )
            {
                foreach( Projectile p in m_bullets )
                {
                    // The rectangle is a struct copied at Init time, so later Position changes do
                    // not move the area the bullets were given.
                    p.SetMenu(GetSelectionZone(), this);
                }
            }
        }

        public override Microsoft.Xna.Framework.Rectangle GetSelectionZone()
        {
            // Anchored at the position truncated to ints, with a fixed size of 160 by 64; Z is
            // ignored.
            Microsoft.Xna.Framework.Rectangle rect = new Microsoft.Xna.Framework.Rectangle((int)Position.X, (int)Position.Y, 160, 64);
            return rect;
        }

        public void SetPlayer(Player i_player)
        {
            m_player = i_player;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_editorPlayer.Tick(i_fDeltaTime);
            m_gun.Tick(i_fDeltaTime);
            m_target.Tick(i_fDeltaTime);

            // Once a non-idle animation such as spawn or pain finishes, the dummy goes back to
            // idle; idle itself is never replaced here.
            if( m_target.CurrentAnimation != (int)(Actor.Objects.Dummy.EActions.Dummy_Idle) &&
                m_target.Finished )
            {
                m_target.CurrentAnimation = (int)(Actor.Objects.Dummy.EActions.Dummy_Idle);
            }

            if( ContextManager.Singleton.EditorMode == false )
            {
                // update projectiles alive in this menu
                foreach( Projectile p in m_bullets )
                {
                    if( p.Active )
                    {
                        p.Tick(i_fDeltaTime);
                    }
                }
            }

            // The delay counts down each tick and may go below zero; every shot resets it to
            // SHOT_DELAY.
            if( m_fShotDelay > 0.0f )
            {
                m_fShotDelay -= i_fDeltaTime;
            }

            // shoot
            if( m_gun.CanShoot )
            {
                // Auto triggers ignore the delay. Other triggers wait for it: with ticks of 0.1 s,
                // the delay drops from 0.5 to about zero after five ticks, and the gun fires then.
                if( m_gun.TriggerType == EGunTrigger.Auto ||
                    m_fShotDelay <= 0.0f )
                {
                    // Shots start from the same offset point where the player and gun are drawn.
                    m_gun.Shoot(Position + PLAYER_OFFSET);
                    m_fShotDelay = SHOT_DELAY;
                }
            }
        }

        private bool CanShoot()
        {
            return m_gun.CanShoot;
        }

        /// <summary>
        /// Returns true only the first time a damage id is seen and false for repeats. A hit that
        /// lands while pain is already playing leaves it running rather than setting it again.
        /// </summary>
        public bool Hit(int i_damageId)
        {
            if( !HitAlreadyProcessed(i_damageId) )
            {
                AddHitToProcessed(i_damageId);

                // Play hit animation
                if( Dummy.CurrentAnimation != (int)(Actor.Objects.Dummy.EActions.Dummy_Pain) )
                {
                    Dummy.CurrentAnimation = (int)(Actor.Objects.Dummy.EActions.Dummy_Pain);
                }

                return true;
            }

            return false;
        }

        public override void Render()
        {
            base.Render();

            float fRenderPriority = GetRenderPriority();
            
            if( m_player != null )
            {
                // override clipping, since the player positions are in world space
                Renderer renderer = Renderer.Singleton;
                if( Scene2d.Active != null )
                {
                    // Ends the current batch and begins a BackToFront batch with the camera
                    // viewport so render priorities sort the layers; the Deferred batch is
                    // restored at the end.
                    renderer.End();
                    renderer.Begin(false, Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteSortMode.BackToFront, Scene2d.Active.CurrentCamera.RenderViewport, 1.0f);
                }

                Vector2 playerPos = Position2D + new Vector2(PLAYER_OFFSET.X, PLAYER_OFFSET.Y); ;
                // The frame comes from m_editorPlayer, which Tick advances, so the Player's
                // animations follow that sprite's timing.
                m_player.Animator.Render(playerPos, fRenderPriority, (int)(Player.EAnimIndex.Weapon_Front), m_editorPlayer.CurrentFrameID);

                // Render gun Behind
                m_gun.Render(Position + PLAYER_OFFSET, Player.PLAYER_ANIM_INFO[0].m_vWeaponOffset, false, 0.0f, fRenderPriority);

                // player render
                m_player.Animator.Render(playerPos, fRenderPriority - 0.02f, (int)(Player.EAnimIndex.Justice_Weapon_Idle), m_editorPlayer.CurrentFrameID);

                if( ContextManager.Singleton.EditorMode == false )
                {
                    // render projectiles alive in this menu
                    foreach( Projectile p in m_bullets )
                    {
                        if( p.Active )
                        {
                            p.Render();
                        }
                    }
                }

                m_target.Render(fRenderPriority);

                // Returns to a Deferred batch after the sorted drawing; this only happens when a
                // scene is active, matching the earlier switch.
                if( Scene2d.Active != null )
                {
                    renderer.End();
                    renderer.Begin(false, Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Scene2d.Active.CurrentCamera.RenderViewport, 1.0f);
                }
            }
            else
            {
                // Without a Player, only the dummy is drawn; the gun and bullets are not.
                m_target.Render(fRenderPriority);
            }
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            m_editorPlayer.Render();
            m_gun.Render(Position + PLAYER_OFFSET, Player.PLAYER_ANIM_INFO[0].m_vWeaponOffset, false, 0.0f, GetRenderPriority());
            // Second layer uses the animation after the current one, at the same frame as the
            // first.
            m_editorPlayer.Render(1, m_editorPlayer.CurrentAnimation+1, m_editorPlayer.CurrentFrameID);
        }
    }
}
