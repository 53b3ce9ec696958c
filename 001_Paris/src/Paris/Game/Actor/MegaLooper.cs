/*
 * Implements a boss form of Looper tied to the nearest BossShield, whose camera zone becomes its
 * fight zone. Reset locates that shield and prepares two helper animations: a minimap icon and a
 * hurt overlay. Tick records whether the boss has been seen and, at low HP, speeds the overlay's
 * blinking as HP falls. Render draws the overlay over the boss's current frame, and RenderMinimap
 * places the icon at the bottom centre of the fight zone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Game.Actor.Objects;
using System;
using System.Linq;

namespace Paris.Game.Actor
{
    public class MegaLooper : Looper, IBossShieldActivator
    {
        public override bool MegaVariant { get { return true; } }

        /// <summary>
        /// Camera zone of the nearest BossShield, taken at Reset; it is used for player detection
        /// and for the minimap icon position.
        /// </summary>
        private Rectangle mFightZone;
        /// <summary>
        /// Latches true once the boss has been on screen, and is cleared only by Reset.
        /// </summary>
        private bool mWasFound;
        private AnimatedObject2d m_bossMinimapIcon = new AnimatedObject2d();
        private AnimatedObject2d m_overlay = new AnimatedObject2d();

        public bool IsEscaping { get { return false; } }
        public bool IsFighting { get { return !IsDead; } }
        /// <summary>
        /// For example, with MaxHP 100, HP must be below 40 while the boss is stunned, is a capture
        /// target and has its body disabled.
        /// </summary>
        public override bool IsCaptured { get { return HP < MaxHP * 0.4f && IsStunned && IsCaptureMissionTarget && !BodyComponent.Enabled; } }
        public virtual string BossMusicTrackName { get { return "07_Boss"; } }
        /// <summary>
        /// True from HURT_FLASH_RATIO of MaxHP down to, but not including, zero HP.
        /// </summary>
        public bool IsUnderFlashRatio { get { return HP <= MaxHP * Boss.HURT_FLASH_RATIO && HP > 0; } }
        public bool HasPlayerInZone
        {
            get
            {
                // An inactive boss reports no player in its zone; otherwise any living player
                // whose vulnerability box overlaps the fight zone counts.
                if (!Active) return false;
                for (int j = 0; j < PlayerSpawner.Singleton.Players.Count; j++)
                {
                    Player p = PlayerSpawner.Singleton.Players[j];
                    if (p.IsAlive)
                    {
                        if (mFightZone.Intersects(p.GetVulnerabilityBox()))
                            return true;
                    }
                }
                return false;
            }
        }
        public bool IsDoneDying { get { return !Active || !MegaVariant || m_bDead; } }
        public override bool IsUsingDefaultEnemyMinimap { get { return false; } }

        public override void Init()
        {
            base.Init();
            m_bossMinimapIcon.AnimationSetPath = "2d\\Animations\\Menu\\BossMapIcon\\Bossmapicon";
            m_bossMinimapIcon.Init();

            m_overlay.AnimationSetPath = this.Animator.AnimationSetPath;
            m_overlay.Init();
        }

        public override void Uninit()
        {
            base.Uninit();
            m_overlay.Uninit();
            m_bossMinimapIcon.Uninit();
        }

        public override void Reset()
        {
            base.Reset();

            mWasFound = false;

            m_bossMinimapIcon.Reset();

            m_overlay.Reset();
            // The overlay uses texture 1 of the boss's own animation set, starting transparent and
            // colour-swap blinking to the hurt colour.
            m_overlay.CurrentAnimationTexture = 1;
            m_overlay.AnimColor = Color.Transparent;
            m_overlay.BlinkColor = Boss.HURT_FLASH_COLOR;
            m_overlay.BlinkType = AnimatedObject2d.BlinkTypes.ColorSwap;

            // Picks the BossShield with the smallest squared distance; if there is none,
            // mFightZone keeps its previous value.
            BossShield nearestActiveShield = Scene2d.Active.GetGameObjectsOfType<BossShield>().OrderBy(b => (b.Position - Position).LengthSquared()).FirstOrDefault();
            if (nearestActiveShield != null)
            {
                mFightZone = nearestActiveShield.GetCameraZone();
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_bossMinimapIcon.Tick(i_fDeltaTime);

            // Once the boss is seen on screen, this stays true for the rest of the run.
            mWasFound = mWasFound || IsVisibleOnScreen;

            if (IsUnderFlashRatio)
            {
                // Blink time is HP/MaxHP times HURT_FLASH_TIMER, so at 20 of 100 HP it is 0.2 of
                // the timer; it never drops below one 60th of a second. Above the ratio, the last
                // value is kept.
                m_overlay.BlinkTime = MathHelper.Max((float)HP / (float)MaxHP * Boss.HURT_FLASH_TIMER, 1f / 60f);   
            }
            m_overlay.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            base.Render();

            if (Animator.Visible && IsUnderFlashRatio)
            {
                // Copies the boss sprite's position, flips and rotation so the overlay matches the
                // same animation and frame. It is drawn at a priority 0.001 below the boss.
                m_overlay.SetPosition(Animator.Position2D);
                m_overlay.HorizontalFlipped = Animator.HorizontalFlipped;
                m_overlay.VerticalFlipped = Animator.VerticalFlipped;
                m_overlay.Rotation = Animator.Rotation;
                m_overlay.Render(GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID);
            }
        }

        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);

            // The icon shows frame set 1 once the boss has been seen or the followed player has
            // the Tracker mod, and 0 otherwise.
            bool hud = mWasFound;

            Player player = Scene2d.Active.CurrentCamera.Followers.FirstOrDefault() as Player;
            if (player != null && player.Invntry.HasModFX(Data.ModFX.Tracker))
                hud = true;

            // The bottom centre of the fight zone, scaled to minimap space; the icon is drawn only
            // if this point is inside the zone and the boss is alive.
            Vector2 pos = new Vector2(mFightZone.Center.X, mFightZone.Bottom) * i_fScale;
            if (i_zone.Contains(pos) && !IsDead)
                m_bossMinimapIcon.AnimationData.Render(pos, hud ? 1 : 0, m_bossMinimapIcon.CurrentFrameID, 0, false, false, 0f, 1f, Color.White, null);
        }
    }
}
