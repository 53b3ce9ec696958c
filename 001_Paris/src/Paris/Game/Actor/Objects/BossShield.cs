/*
 * Raises a three-sided trigger barrier centred on its position while a fighting boss stands inside
 * its zone, keeping players in and tagging them every frame. A state machine cycles through Idle,
 * Deploy, ShieldUp, ShieldDown and Retreat. Idle watches the bosses collected once at Init. Deploy
 * and Retreat play the servo animation forward and backward. ShieldUp and ShieldDown grow and
 * shrink the drawn shield height. While deployed, Tick rebuilds the list of players inside Zone,
 * PostTick clamps them horizontally and sends each a DidDamage message, and Died messages drop
 * players from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Paris.System.FSM;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.Physic;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Audio;
using Paris.Game.Data;
using Paris.Game.Actor.Projectiles;
using Paris.Damage;

namespace Paris.Game.Actor.Objects
{
    public class BossShield : Actor2d, IObjectWithMultipleBodyComponents
    {
        /// <summary>
        /// Rate in units per second at which the drawn shield height grows in ShieldUp and shrinks
        /// in ShieldDown; with the default ShieldHeight of 200 each takes 0.8 seconds.
        /// </summary>
        const float SHIELD_SPEED = 250f;
        /// <summary>
        /// Animation set loaded by m_shieldBeamFX in Init; its frames are tiled along the posts and
        /// roof in RenderShield.
        /// </summary>
        const string SHIELDBEAM_FX = @"2d\Animations\GameObjects\FX\BeamShieldFX\Beamshieldfx";

        /// <summary>
        /// ShieldHeight defaults to 200 and ShieldWidth keeps the field default of 80;
        /// m_vShieldOffset is only derived from the width in the ShieldWidth setter and in Init.
        /// </summary>
        public BossShield()
        {
            ShieldHeight = 200; 
            DisablePlayerLock = false;
        }

        /// <summary>
        /// Byte values passed to SetState, ChangeState and IsInState; they follow the order in
        /// which StateIdle to StateRetreat are added in AddStates.
        /// </summary>
        protected enum States
        {
            Idle = 0,
            Deploy,
            ShieldUp,
            ShieldDown,
            Retreat,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Animation indices of the shield's animation set.
        /// </summary>
        protected enum Anims
        {
            Inactive,
            Deploy,
            ShieldUp
        }

        /// <summary>
        /// Default width; changing it through ShieldWidth also recomputes m_vShieldOffset.
        /// </summary>
        int m_iShieldWidth = 80;
        /// <summary>
        /// Current drawn height, kept between 0 and ShieldHeight; RenderShield receives it in
        /// ShieldUp and ShieldDown, while the trigger bodies always span the full ShieldHeight.
        /// </summary>
        float m_fShieldHeight = 0;
 
        /// <summary>
        /// Half the shield width along X, using integer division, so a width of 81 gives 40; Zone,
        /// CreateBody and the render code use it to reach the left and right edges from Position.
        /// </summary>
        Vector3 m_vShieldOffset = Vector3.Zero;

        /// <summary>
        /// Left post, right post and roof triggers, in that order, created by CreateBody and
        /// destroyed by Uninit.
        /// </summary>
        List<RigidBody> m_bodies = new List<RigidBody>();

        /// <summary>
        /// Beam tiles drawn along the posts and roof; they become visible only once the shield
        /// reaches full height.
        /// </summary>
        AnimatedObject2d m_shieldBeamFX = new AnimatedObject2d();
        /// <summary>
        /// Light sprite drawn at the top of both posts; it borrows the shield's own animation set
        /// and is shown from ShieldUp until Retreat begins.
        /// </summary>
        AnimatedObject2d m_shieldLight = new AnimatedObject2d();

        /// <summary>
        /// Exposes the half-width offset to the base class in place of a fixed animation offset.
        /// </summary>
        public override Vector3 AnimationOffset
        {
            get
            {
                return m_vShieldOffset;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("If true, the shield won't lock the player inside.")]
        public bool DisablePlayerLock { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Width of the shield zone")]
        public int ShieldWidth 
        {
            get
            {
                return m_iShieldWidth;
            }
            set
            {
                m_iShieldWidth = value;

                // Keeps the half-width in step with the new width; for example, 80 gives an offset
                // of 40.
                m_vShieldOffset = new Vector3(m_iShieldWidth / 2, 0, 0);
                // Assigns Position to itself so its setter runs again now that the offset has
                // changed.
                Position = Position;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Height of the shield zone")]
        public int ShieldHeight { get; set; }

        /// <summary>
        /// Area between the posts, used to detect players and bosses. Example: Position (500, 300),
        /// width 80 and height 200 give offset 40, X 460, Y 300 - 200 - 76 = 24, width 80 and
        /// height 282. The zone therefore spans Y 24 to 306, reaching 6 units below Position.Y.
        /// </summary>
        internal Rectangle Zone
        {
            get
            {
                Vector3 botPos = Position - m_vShieldOffset;

                return new Rectangle((int)botPos.X, (int)botPos.Y - ShieldHeight - 76, ShieldWidth, ShieldHeight + 82);
            }
        }

        
        /// <summary>
        /// The trigger bodies built by CreateBody, exposed through
        /// IObjectWithMultipleBodyComponents.
        /// </summary>
        public List<RigidBody> BodyComponents
        {
            get
            {
                return m_bodies;
            }
        }

        /// <summary>
        /// True in Deploy as well as in ShieldUp, so players are tracked, clamped and messaged
        /// while the servo animation plays, even though the bodies are still disabled.
        /// </summary>
        public bool IsDeployed
        {
            get
            {
                return m_fsm.IsInState((byte)States.ShieldUp) || m_fsm.IsInState((byte)States.Deploy);
            }
        }

        /// <summary>
        /// Zone widened by 24 on each side and unchanged vertically; the example Zone becomes X 436
        /// with width 128.
        /// </summary>
        public Rectangle GetCameraZone()
        {
            Rectangle rect = Zone;
            rect.Inflate(24, 0);
            return rect;
        }

        #region ObjectFSM
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateIdle));
            m_fsm.AddState(new FSM.State(StateDeploy));
            m_fsm.AddState(new FSM.State(StateShieldUp));
            m_fsm.AddState(new FSM.State(StateShieldDown));
            m_fsm.AddState(new FSM.State(StateRetreat));
        }
        #endregion
        #region Bodies
        /// <summary>
        /// Builds three trigger bodies sized from the current ShieldHeight and ShieldWidth. Each
        /// post is 10 wide, spanning -5 to 5 around its X, and runs from -ShieldHeight - 76 down to
        /// 0 relative to its position. The roof starts at the left edge, is ShieldWidth wide and 10
        /// tall, and sits at the same top. With height 200, the posts start 276 above Position. The
        /// bodies are appended to m_bodies; Reset disables them and ShieldUp enables them at full
        /// height.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();

            int shieldOffsetY = -ShieldHeight - 76;

            Rectangle sideShape = new Rectangle(-5, shieldOffsetY, 10, ShieldHeight + 76);

            RigidBody leftShield = new RigidBody(this, sideShape);
            leftShield.Position = Position - m_vShieldOffset;
            RigidBody rightShield = new RigidBody(this, sideShape);
            rightShield.Position = Position + m_vShieldOffset;

            RigidBody topShield = new RigidBody(this, new Rectangle(0, shieldOffsetY, ShieldWidth, 10));
            topShield.Position = Position - m_vShieldOffset;

            leftShield.CollisionType = leftShield.CollideWith = CollisionMask.TRIGGER;
            rightShield.CollisionType = rightShield.CollideWith = CollisionMask.TRIGGER;
            topShield.CollisionType = topShield.CollideWith = CollisionMask.TRIGGER;

            m_bodies.Add(leftShield);
            m_bodies.Add(rightShield);
            m_bodies.Add(topShield);

        }
        /// <summary>
        /// Switches every body in m_bodies together; Reset and ShieldDown turn them off, and
        /// ShieldUp turns them on once the height is full.
        /// </summary>
        private void EnableBody(bool i_bEnable)
        {
            foreach(RigidBody body in m_bodies)
                body.Enabled = i_bEnable;
        }
        #endregion
        /// <summary>
        /// Destroys each body created by CreateBody and then empties the list.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            for (int i = 0; i < m_bodies.Count; ++i)
            {
                m_bodies[i].Destroy();
            }
            m_bodies.Clear();
        }

        /// <summary>
        /// The offset is set before base.Init so that the Position reassignment and the base setup
        /// see the right half-width, even if the ShieldWidth setter never ran.
        /// </summary>
        public override void Init()
        {
            m_vShieldOffset = new Vector3(m_iShieldWidth / 2, 0, 0);
            Position = Position;

            // The beam path is set before base.Init; the light is given the shield's AnimationSet
            // and initialised only after base.Init has run.
            m_shieldBeamFX.AnimationSetPath = SHIELDBEAM_FX;

            base.Init();

            m_shieldLight.AnimationSetPath = AnimationSet;
            m_shieldLight.Init();

            // The boss list is taken once from the active scene, so bosses added after Init are
            // not seen by the Idle and ShieldUp checks.
            mBosses = Scene2d.Active.GameObject2dList
                        .Where(p => p.m_gameObject is IBossShieldActivator)
                        .Select(p => p.m_gameObject as IBossShieldActivator)
                        .ToList();

            // Subscribes to Died messages, which ProcessMessage uses to drop dead players.
            LinkMessage((int)MessageType.Died);
        }

        /// <summary>
        /// Returns the shield to a lowered Idle state: height 0, light hidden on animation 0, no
        /// tracked players and bodies disabled.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // In editor mode the beam keeps its visibility.
            if (!ContextManager.Singleton.EditorMode)
                m_shieldBeamFX.Visible = false;

            m_fShieldHeight = 0;

            m_shieldLight.Reset();
            m_shieldLight.Visible = false;
            m_shieldLight.CurrentAnimation = 0;

            mPlayers.Clear();

            EnableBody(false);

            m_fsm.SetState((byte)States.Idle);
        }

        /// <summary>
        /// Possible shield activators in the scene, filled once in Init.
        /// </summary>
        List<IBossShieldActivator> mBosses;
        /// <summary>
        /// Players inside Zone this frame; Tick rebuilds it while deployed, PostTick consumes it,
        /// and Reset and ShieldDown clear it.
        /// </summary>
        List<Player> mPlayers = new List<Player>();
        /// <summary>
        /// Advances both effect animations every frame. Only while deployed, it rebuilds mPlayers
        /// from scratch with each living player whose body is enabled and whose position lies
        /// inside Zone.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_shieldBeamFX.Tick(i_fDeltaTime);
            m_shieldLight.Tick(i_fDeltaTime);

            if (IsDeployed)
            {
                Rectangle zone = Zone;
                mPlayers.Clear();
                for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; ++i)
                {
                    Player player = PlayerSpawner.Singleton.Players[i];
                    if (player.IsAlive && player.BodyComponent.Enabled && zone.Contains(player.Position)) mPlayers.Add(player);
                }
            }
        }

        /// <summary>
        /// Runs after Tick has gathered the players. Unless DisablePlayerLock is set, each tracked
        /// player's X is clamped to at least Zone.Left plus its collision box width and at most
        /// Zone.Right minus that width. With Zone from 460 to 540 and a box width of 20, the player
        /// stays between 480 and 520. If the zone is narrower than two box widths, the left bound
        /// wins. Each tracked player then gets a DidDamage message, whether or not the lock is on.
        /// </summary>
        public override void PostTick(float i_fDeltaTime)
        {
            base.PostTick(i_fDeltaTime);

            if (IsDeployed)
            {
                if (!DisablePlayerLock)
                {
                    Rectangle zone = Zone;
                    foreach (Player player in mPlayers)
                    {
                        int widthCenter = player.CollisionBox.Width;
                        if (player.Position.X < zone.Left + widthCenter) player.Position2D = new Vector2(zone.Left + widthCenter, player.Position.Y);
                        else if (player.Position.X > zone.Right - widthCenter) player.Position2D = new Vector2(zone.Right - widthCenter, player.Position.Y);
                    }
                }

                for (int i = 0; i < mPlayers.Count; ++i)
                {
                    Player player = mPlayers[i];
                    SendMessage(player, (int)MessageType.DidDamage, null);
                }
            }
        }

        /// <summary>
        /// A Died message from a player removes it from mPlayers, so PostTick neither clamps nor
        /// messages it; every message then reaches the base handler.
        /// </summary>
        public override void ProcessMessage(ParisObject sender, int messageType, Paris.Engine.Messaging.MessageExtraInfo param)
        {
            if (sender is Player && messageType == (int)MessageType.Died)
            {
                mPlayers.Remove(sender as Player);
            }

            base.ProcessMessage(sender, messageType, param);
        }

        #region Render
        /// <summary>
        /// After the base render, draws the current shield animation frame again at Position2D
        /// moved left by the half-width.
        /// </summary>
        public override void Render()
        {
            base.Render();

            Vector2 horizontalOffset = new Vector2(m_vShieldOffset.X, m_vShieldOffset.Y);
            Animator.Render(Position2D - horizontalOffset, GetRenderPriority(), Animator.CurrentAnimation, Animator.CurrentFrameID);

        }

        /// <summary>
        /// Draws Zone in one colour while deployed and in another otherwise.
        /// </summary>
        public override void RenderDebug()
        {
            if(IsDeployed)
                Renderer.Singleton.DrawRectangle(Zone, Color.Peru);
            else
                Renderer.Singleton.DrawRectangle(Zone, Color.Tomato);
            base.RenderDebug();
        }
        #endregion

        #region Collision
        /// <summary>
        /// A deflectable contact is handled once per DamageID: friendly ones are deflected, others
        /// are killed, and false is returned. A repeat hit with an already processed DamageID, and
        /// every other contact, goes to the base handler.
        /// </summary>
        public override bool OnCollision(RigidBody i_bodyContact)
        {
            if (i_bodyContact.Owner is IDeflectable)
            {
                IDeflectable contact = i_bodyContact.Owner as IDeflectable;
                DamageInfo info = contact.GetAttackBoxDamageInfo();

                //avoid deflecting the same bullet twice
                if (!HitAlreadyProcessed(info.DamageID))
                {
                    AddHitToProcessed(info.DamageID);

                    if (contact.IsFriendly)
                        contact.Deflect();
                    else
                        contact.Kill();

                    return false;
                }
            }
            return base.OnCollision(i_bodyContact);
        }
        #endregion

        #region Editor
        /// <summary>
        /// Extends the base selection rectangle leftward by the full ShieldWidth.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            Rectangle fin = base.GetSelectionZone();
            fin.X -= ShieldWidth;
            fin.Width += ShieldWidth;
            return fin;
        }

        /// <summary>
        /// Draws the shield at full ShieldHeight whatever the state, and adds a red circle at
        /// Position when the object is selected.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();
            RenderShield(ShieldHeight);

            if (Selected)
            {
                Paris.Engine.Graphics.Renderer r = Paris.Engine.Graphics.Renderer.Singleton;
                r.DrawCircle(this.Position2D, 10f, Color.Red);
            }
        }
        #endregion
        #region Specials
        /// <summary>
        /// Draws the beam posts, the roof and the two lights for a shield of the given height. The
        /// anchors are the tops of the left and right posts: Position2D shifted by minus or plus
        /// the half-width in X and by minus the height in Y. Beams and roof appear only when
        /// m_shieldBeamFX is visible; the lights are always drawn at the anchors with animation 0.
        /// </summary>
        private void RenderShield(float i_fHeight)
        {
            Vector2 horizontalOffset = new Vector2(-m_vShieldOffset.X, m_vShieldOffset.Y - i_fHeight);
            Vector2 oppositeHorizontalOffset = new Vector2(m_vShieldOffset.X, m_vShieldOffset.Y - i_fHeight);
            float renderPriority = GetRenderPriority();

            if (m_shieldBeamFX.Visible)
            {
                Vector2 beamSize = new Vector2(m_shieldBeamFX.CurrentFrame.rect.Width, m_shieldBeamFX.CurrentFrame.rect.Height);
                Vector2 stretch = beamSize;
                Vector2 basePos = Position2D;
                // Tiles each post from its top downward, one frame height per step, shortening the
                // last tile to the height that is left. Example: height 200 and a 64-high frame
                // give y = 204, 140, 76 and 12, so four tiles per post with the last stretched to
                // 12. Left and right tiles share stretch and frame and differ only in anchor and
                // one boolean argument.
                for (float y = i_fHeight + 4; y >= 0; y -= beamSize.Y)
                {
                    if (beamSize.Y > y)
                        stretch.Y = y;
                    m_shieldBeamFX.AnimationData.Render(basePos + horizontalOffset, stretch, m_shieldBeamFX.CurrentAnimation, m_shieldBeamFX.CurrentFrameID, 0, true, false, 0, renderPriority, Color.White, null); 
                    m_shieldBeamFX.AnimationData.Render(basePos + oppositeHorizontalOffset, stretch, m_shieldBeamFX.CurrentAnimation, m_shieldBeamFX.CurrentFrameID, 0, false, false, 0, renderPriority, Color.White, null);
                    basePos.Y += beamSize.Y;
                }

                float roofWidth = ShieldWidth;

                stretch = beamSize;
                // The roof starts 16 to the right of and 71 above the top of the left post.
                basePos = Position2D + horizontalOffset - new Vector2(-16, 71);
                // Tiles are rotated by -1.5708 radians, about -90 degrees, so the frame height
                // lies along X and the step is beamSize.Y. Example: width 80 and a 64-high frame
                // give x = 80 and 16, so two tiles, the second stretched to 16.
                for (float x = roofWidth; x >= 0; x -= beamSize.Y)
                {
                    if (beamSize.Y > x)
                        stretch.Y = x;
                    m_shieldBeamFX.AnimationData.Render(basePos, stretch, m_shieldBeamFX.CurrentAnimation, m_shieldBeamFX.CurrentFrameID, 0, true, false, -1.5708f, renderPriority, Color.White, null); 
                    basePos.X += beamSize.Y;
                }
            }

            m_shieldLight.Render(Position2D + horizontalOffset, renderPriority, 0, m_shieldLight.CurrentFrameID);
            m_shieldLight.Render(Position2D + oppositeHorizontalOffset, renderPriority, 0, m_shieldLight.CurrentFrameID, 0, false, false, Color.White);
        }
        #endregion
        #region States
        /// <summary>
        /// Waits on the Inactive animation. Each Tick it checks the bosses in list order and
        /// deploys as soon as one is fighting, not captured, and has its DetectionPosition inside
        /// Zone.
        /// </summary>
        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Anims.Inactive;
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        Rectangle zone = Zone;

                        for (int i = 0; i < mBosses.Count; ++i)
                        {
                            IBossShieldActivator boss = mBosses[i];

                            if (boss.IsFighting && !boss.IsCaptured && zone.Contains(boss.DetectionPosition))
                            {
                                m_fsm.ChangeState((byte)States.Deploy);
                                break; 
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Plays the deploy animation forward. The area checked before playing sounds is the
        /// visibility zone widened left by ShieldWidth and made taller by ShieldHeight.
        /// </summary>
        public void StateDeploy(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Anims.Deploy;
                        
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        Rectangle camRect = this.GetVisibilityZone();
                        Rectangle visiRect = new Rectangle(camRect.X - ShieldWidth, camRect.Y, camRect.Width + ShieldWidth, camRect.Height + ShieldHeight);

                        // A servo sound plays on frames 1, 4, 7, 11 and 15. It is gated on
                        // HasJustChangedFrame so it fires when a frame is entered rather than on
                        // every tick the frame lasts, and only if the enlarged area is on screen.
                        if ((Animator.CurrentFrameID == 1
                                    || Animator.CurrentFrameID == 4
                                    || Animator.CurrentFrameID == 7
                                    || Animator.CurrentFrameID == 11
                                    || Animator.CurrentFrameID == 15)
                            && Animator.HasJustChangedFrame
                            && Scene2d.Active.IsVisibleOnScreen(visiRect))
                            AudioManager.Singleton.PlaySound((int)SndID.BossShieldServo);

                        // At the end of the animation the shield goes up, with an activation sound
                        // under the same visibility check.
                        if (Animator.Finished)
                        {
                            m_fsm.ChangeState((byte)States.ShieldUp);

                            if (Scene2d.Active.IsVisibleOnScreen(visiRect))
                                AudioManager.Singleton.PlaySound((int)SndID.BossShieldActivate);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The constructor restarts the height at 0 and shows the lights; Tick raises the height
        /// and keeps watching the bosses; Render draws the shield at its current height.
        /// </summary>
        public void StateShieldUp(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Anims.ShieldUp;
                        m_fShieldHeight = 0;

                        m_shieldLight.Visible = true;

                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        // Grows by SHIELD_SPEED per second and clamps to ShieldHeight; at 60
                        // frames per second and height 200 that is about 4.17 per frame over 0.8
                        // seconds. Only on reaching full height are the bodies enabled and the
                        // beams shown from their first animation.
                        if (m_fShieldHeight < ShieldHeight)
                        {
                            m_fShieldHeight += i_fDeltaTime * SHIELD_SPEED;
                            if (m_fShieldHeight >= ShieldHeight)
                            {
                                m_fShieldHeight = ShieldHeight;
                                this.EnableBody(true);

                                m_shieldBeamFX.Visible = true;
                                m_shieldBeamFX.CurrentAnimation = 0;
                            }
                        }
                        
                        
                        // Counts fighting bosses whose DetectionPosition is inside Zone; capture
                        // is not checked here. This runs even while the shield is still rising, so
                        // the shield can drop to ShieldDown part way up.
                        Rectangle zone = Zone;
                        int mBossesFightzone = 0;
                        for (int i = 0; i < mBosses.Count; ++i)
                        {
                            IBossShieldActivator boss = mBosses[i];
                            if (zone.Contains(boss.DetectionPosition) && boss.IsFighting) { mBossesFightzone++; }
                        }

                        // The shield comes down once no boss fights inside, whether or not the lock is on.
                        if (mBossesFightzone == 0)
                        {
                            m_fsm.ChangeState((byte)States.ShieldDown);
                        }
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Render:
                    {
                        RenderShield(m_fShieldHeight);
                        break;
                    }
            }
        }

        /// <summary>
        /// Keeps the ShieldUp animation but disables the bodies and hides the beams at once. Tick
        /// then lowers the drawn height at SHIELD_SPEED until it reaches 0 and moves to Retreat.
        /// </summary>
        public void StateShieldDown(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Anims.ShieldUp;
                        this.EnableBody(false);

                        m_shieldBeamFX.Visible = false;

                        // Cleared here because Tick stops rebuilding the list once IsDeployed is
                        // false.
                        mPlayers.Clear();

                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        m_fShieldHeight -= i_fDeltaTime * SHIELD_SPEED;
                        if (m_fShieldHeight <= 0)
                        {
                            m_fShieldHeight = 0;
                            m_fsm.ChangeState((byte)States.Retreat);
                        }
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Render:
                    {
                        RenderShield(m_fShieldHeight);
                        break;
                    }
            }
        }

        /// <summary>
        /// Plays the deploy animation backwards, hides the lights, and plays the deactivation sound
        /// if the enlarged area is visible. Servo sounds repeat on the same frame numbers, and Idle
        /// is re-entered when the reversed animation finishes, ready to deploy again.
        /// </summary>
        public void StateRetreat(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Anims.Deploy;
                        Animator.PlayReversed();

                        m_shieldLight.Visible = false;
                        Rectangle camRect = this.GetVisibilityZone();
                        Rectangle visiRect = new Rectangle(camRect.X - ShieldWidth, camRect.Y, camRect.Width + ShieldWidth, camRect.Height + ShieldHeight);
                        if (Scene2d.Active.IsVisibleOnScreen(visiRect))
                            AudioManager.Singleton.PlaySound((int)SndID.BossShieldDeactivate);
                        break;
                    }
                case Paris.System.FSM.FSM.StateStep.Tick:
                    {
                        Rectangle camRect = this.GetVisibilityZone();
                        Rectangle visiRect = new Rectangle(camRect.X - ShieldWidth, camRect.Y, camRect.Width + ShieldWidth, camRect.Height + ShieldHeight);  
                        if ((Animator.CurrentFrameID == 1
                                    || Animator.CurrentFrameID == 4
                                    || Animator.CurrentFrameID == 7
                                    || Animator.CurrentFrameID == 11
                                    || Animator.CurrentFrameID == 15)
                            && Animator.HasJustChangedFrame
                            && Scene2d.Active.IsVisibleOnScreen(visiRect))
                            AudioManager.Singleton.PlaySound((int)SndID.BossShieldServo);
                        if (Animator.Finished)
                        {
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
