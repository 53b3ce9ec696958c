/*
 * Drives a boss enemy that stays hidden and invulnerable until a player steps into the fight zone
 * around its current spot, then appears, fights and may later leave for another spot. Behaviour
 * runs on the inherited state machine, which gains WaitToEnter, Enter, Exit, Walk and Turn states.
 * Subclasses chain states through a front-first queue that GotoNextState drains and that falls
 * back to Idle when empty. Spots are numbered 0 for InitialPosition and 1..N for AlternateSpots;
 * the current spot decides the fight zone, the position after Reset or Exit, the shield and the
 * minimap icon. Reset must run before spot changes, because it collects the scene's BossShield
 * objects that UpdateShield searches. In network play the host sends the spot, the target X and
 * the state queue, and only the host finishes a walk.
 */
using System.Collections.Generic;
using System.Linq;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Engine.Types;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using System.IO;
using System;
using Paris.Engine.System.Achievements;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Subclasses supply the death flash frames and their own states; in a networked session the
    /// host alone decides when the state is sent.
    /// </summary>
    public abstract class Boss : Enemy, IBossShieldActivator
    {
        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        public const string BOSS_MINIMAP_ICON = @"2d\Animations\Menu\BossMapIcon\Bossmapicon";
        /// <summary>
        /// Drawn once per spot on the minimap; the highlighted animation (index 1) marks the spot
        /// the boss currently holds.
        /// </summary>
        AnimatedObject2d m_bossMinimapIcon = new AnimatedObject2d();
        /// <summary>
        /// Uses the boss's own animation set, so it can redraw the boss's current frame with the
        /// hurt blink tint on top.
        /// </summary>
        protected AnimatedObject2d m_overlay = new AnimatedObject2d();

        /// <summary>
        /// These byte values go straight to the FSM as state ids; Custom gives subclasses the first
        /// id after these states.
        /// </summary>
        protected enum BossStates
        {
            WaitToEnter = 3,
            Enter = 4,
            Exit = 5,
            Walk = 6,
            Turn = 7,
            Count = 8,
            Custom = 8,
        }

        public Boss()
        {
            IsFound = false;
            SkipEnteringAnim = false;
            AlternateSpots = new List<PropertyVector2>();
            // FightZone is relative to the spot: it reaches 256 left and right of it, 224 above
            // and 16 below.
            FightZone = new Microsoft.Xna.Framework.Rectangle(-256, -224, 512, 240);
            // Measured in the same units as the delta time that Tick subtracts from the escape
            // timer.
            EscapeDelay = 90;
        }

        public override void Init()
        {
            base.Init();
            m_overlay.AnimationSetPath = Animator.AnimationSetPath;
            m_overlay.Init();

            m_bossMinimapIcon.AnimationSetPath = BOSS_MINIMAP_ICON;
            // Registers for transceiver messages so ProcessMessage receives UseTransceiver.
            UpdateViewZone(120, 1f);

            LinkMessage((int)MessageType.UseTransceiver);
        }

        /// <summary>
        /// Returning null turns off both the death screen flashes and the over-flash render
        /// priority.
        /// </summary>
        protected virtual List<DieSequenceFlashFrame> FlashSequence { get { return null; } }
        public override bool DisapearOnDeath { get { return false; } }

        /// <summary>
        /// Strictly below 30% of MaxHP and still alive: with MaxHP 100, HP 29 is weak and HP 30 is
        /// not.
        /// </summary>
        public bool IsWeak { get { return ((float)HP < ((float)MaxHP * HURT_FLASH_RATIO)) && HP > 0; } }

        public override bool IsCaptured
        {
            // All four must hold, so a stunned, weak capture target counts only after its body
            // component has been switched off.
            get { return IsStunned && IsWeak && IsCaptureMissionTarget && !BodyComponent.Enabled; }
        }

        public float EscapeDelay { get; set; }

        public virtual string BossMusicTrackName
        {
            get { return "07_Boss"; }
        }

        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        public virtual bool IsBreakingBackground
        {
            get { return m_fsm.IsInState((byte)BossStates.Enter) || m_fsm.IsInState((byte)BossStates.Exit); }
        }

        public override Microsoft.Xna.Framework.Rectangle ViewZone
        {
            // Clipping to the fight zone stops the boss from noticing anything outside its arena
            // around the current spot.
            get { return Microsoft.Xna.Framework.Rectangle.Intersect(GetFightZone(), base.ViewZone); }
        }

        public override PrioritySettings.Priority ObjectPriority
        {
            get
            {
                if (m_fsm.IsInState((byte)States.Dead)
                    && FlashSequence != null)
                {
                    // m_iDeathSequenceID is int.MaxValue when the current frame has no flash
                    // entry, so this bound check fails and the base priority is used.
                    if (m_iDeathSequenceID < FlashSequence.Count && FlashSequence[m_iDeathSequenceID].RenderBossOverFlash)
                    {
                        return PrioritySettings.Priority.OverPlayfield;
                    }
                }

                return base.ObjectPriority;
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            if (IsWeak) {
                // The blink gets faster as HP drops: at 15 of 100 HP it is 0.15 × 0.15 = 0.0225,
                // and it never goes below one 1/60 step.
                m_overlay.BlinkTime = MathHelper.Max(((float)HP / (float)MaxHP) * HURT_FLASH_TIMER, 1.0f / 60.0f);
            }

            m_overlay.Tick(i_fDeltaTime);
            m_bossMinimapIcon.Tick(i_fDeltaTime);

            // The escape countdown runs only once the boss is found, a player has reached the zone
            // since the last enter or exit, and there is another spot to flee to.
            if (IsFound && m_bVisitedZone && m_fEscapeTimer > 0f && HasAlternateSpots) m_fEscapeTimer -= i_fDeltaTime;
            base.Tick(i_fDeltaTime);
        }

        public override bool ShouldUpdateNetwork
        {
            get
            {
                // While playing online, clients never send and the host sends only on ticks where
                // the FSM has changed.
                if (NetworkManager.Singleton.CurrentNetState == NetworkSessionState.Playing)
                    return m_fsm.HasChanged && NetworkManager.Singleton.IsHost;
                return base.ShouldUpdateNetwork;
            }
        }

        public override bool HasRespawn
        {
            get { return false; }
        }

        protected override bool IsBig
        {
            get { return true; }
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, Paris.Engine.Messaging.MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);
            switch ((MessageType)i_messageType) 
            {
                case MessageType.UseTransceiver:
                    // The parameter is cast directly, so any UseTransceiver sender must pass a
                    // TransceiverParamInfo.
                    Game.Data.TransceiverCall call = ((Game.Data.TransceiverParamInfo)i_param).Call;
                    if (call == TransceiverCall.CadillacBoss) IsFound = true;
                    break;
            }
        }
        
        public bool HasAlternateSpots
        {
            get { return AlternateSpots.Count > 0; }
        }

        /// <summary>
        /// Set when the boss exits; StateDead reads it so the unlock there happens only for a boss
        /// that never escaped.
        /// </summary>
        protected bool m_bEscapedOnce = false;
        protected virtual void FindNewSpot()
        {
            // Picks from Count + 1 slots, 0 being InitialPosition: with two alternate spots,
            // GetRandom() % 3 yields 0, 1 or 2.
            m_iCurrentSpot = GetRandom() % (AlternateSpots.Count + 1);
            log.Debug("New Spot: " + m_iCurrentSpot);

            // Needs m_shields, which Reset fills before calling this method.
            UpdateShield();
        }

        /// <summary>
        /// Queue of follow-up states; GotoNextState takes from the front and returns Idle when it
        /// is empty.
        /// </summary>
        private List<Character.States> m_nextStates = new List<States>();
        /// <summary>
        /// Cleared on Exit, so after moving the escape timer pauses until a player reaches the new
        /// spot.
        /// </summary>
        protected bool m_bVisitedZone = false;



        public override void Uninit()
        {
            base.Uninit();
            m_overlay.Uninit();
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateWaitToEnter));
            m_fsm.AddState(new FSM.State(StateEnter));
            m_fsm.AddState(new FSM.State(StateExit));
            m_fsm.AddState(new FSM.State(StateWalk));
            m_fsm.AddState(new FSM.State(StateTurn));
        }
        
        /// <summary>
        /// Clears any queued states left over from before the reset.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            ClearNextStates();

            // Gathered before FindNewSpot because UpdateShield searches this list.
            m_shields = Scene2d.Active.GetGameObjectsOfType<BossShield>().ToList();
            FindNewSpot();
            if (!ContextManager.Singleton.EditorMode)
            {
                // In the editor the boss stays where it was placed, since the spot position there
                // is simply Position.
                Position = GetSpotPosition();
                if (BodyComponent != null) BodyComponent.Reset();
            }
            
            IsFound = false;
            m_bVisitedZone = false;

            m_overlay.Reset();
            m_overlay.CurrentAnimationTexture = 1;
            // The overlay starts invisible; only its blink swaps in the red hurt color.
            m_overlay.AnimColor = Color.Transparent;
            m_overlay.BlinkColor = HURT_FLASH_COLOR;
            m_overlay.BlinkType = AnimatedObject2d.BlinkTypes.ColorSwap;

            // Refills the escape timer and forgets any earlier escape, so a reset boss behaves
            // like a new one.
            m_fEscapeTimer = EscapeDelay;
            m_bEscapedOnce = false;

            mDisplayHPWithAnalyser = false;

            // Only the host forces a network sync of this object.
            ForceNetworkSync = NetworkManager.Singleton.IsHost;

            // Every reset ends hidden in WaitToEnter, waiting for a player to reach the zone.
            m_fsm.SetState((byte)BossStates.WaitToEnter);
        }

        public override void Render()
        {
            base.Render();

            // Unlike IsWeak this check is inclusive, so the overlay also shows at exactly 30% HP,
            // but never while entering or exiting.
            if (Animator.Visible && IsUnderFlashRatio &&
                (!m_fsm.IsInState((byte)BossStates.Exit)
                && !m_fsm.IsInState((byte)BossStates.Enter)))
            {
                m_overlay.SetPosition(Animator.Position2D);
                m_overlay.HorizontalFlipped = Animator.HorizontalFlipped;
                // Redraws the boss's current animation and frame at a priority just offset from
                // the boss's own, so the tint sits on the sprite.
                m_overlay.Render(GetRenderPriority() - 0.0009999999f, Animator.CurrentAnimation, Animator.CurrentFrameID);
            }
        }

        public override void RenderMinimap(Microsoft.Xna.Framework.Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);

            // The current spot is highlighted when the boss is found or when the first player
            // followed by the camera carries a Tracker mod.
            bool displayPerformance = IsFound;
            Player p = Scene2d.Active.CurrentCamera.Followers.FirstOrDefault() as Player;
            if (p != null && p.Invntry.GetModFXCount(ModFX.Tracker) > 0) displayPerformance = true;
            Vector2 vPos = new Vector2(InitialPosition.X, InitialPosition.Y) * i_fScale;
            if (i_zone.Contains((int)vPos.X, (int)vPos.Y))
            {
                // Spot 0 is InitialPosition; once the boss is dead or captured, the icon for its
                // current spot is hidden while the other spots stay drawn.
                var showIcon = m_iCurrentSpot == 0;
                if (!showIcon || (!IsDead && !IsCaptured))
                    m_bossMinimapIcon.AnimationData.Render(vPos, (showIcon && displayPerformance) ? 1 : 0, m_bossMinimapIcon.CurrentFrameID
                        , 0, false, false, 0, 1.0f, Color.White, null);
            }          

            for (int altIndex = 0; altIndex < AlternateSpots.Count; ++altIndex)
            {
                vPos = AlternateSpots[altIndex].Vector * i_fScale;
                if (i_zone.Contains((int)vPos.X, (int)vPos.Y)) 
                {
                    // Alternate spot indices are shifted by one: m_iCurrentSpot 2 matches
                    // AlternateSpots[1].
                    var showIcon = m_iCurrentSpot == altIndex + 1;
                    if (!showIcon || (!IsDead && !IsCaptured))
                        m_bossMinimapIcon.AnimationData.Render(vPos, (showIcon && displayPerformance) ? 1 : 0, m_bossMinimapIcon.CurrentFrameID
                            , 0, false, false, 0, 1.0f, Color.White, null);
                }
            }
        }

        protected override int AdjustMaxHPForMultiplayer(int max)
        {
            // The boost table is indexed by player count minus one and clamped to its last entry:
            // three players with a two-entry table use index 1. With no players or in the editor,
            // max is returned unchanged.
            if (!ContextManager.Singleton.EditorMode &&
                PlayerManager.Singleton.Players.Count > 0)
                max = (int)(max * PlayerSettings.BOSS_MULTIPLAYER_HP_BOOST[Math.Min(PlayerManager.Singleton.Players.Count - 1, PlayerSettings.BOSS_MULTIPLAYER_HP_BOOST.Length - 1)]);
            return max;
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected)
            {
                Renderer r = Renderer.Singleton;
                r.DrawRectangle(GetFightZone(), Color.Purple);
                // Each alternate spot shows a link from the boss, a marker circle and the fight
                // zone it would have there.
                foreach (Vector2 vPos in AlternateSpots.Select((PropertyVector2 p) => p.Vector))
                {
                    r.DrawLine(Position2D, vPos, 2, Color.Snow);
                    r.DrawCircle(vPos, 25f, 15, Color.Snow);
                    r.DrawRectangle(ParisMath.OffsetExt(FightZone, vPos), Color.Purple);
                }
            }
        }

        [GameObjectAttributes(Paris.Engine.GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Alternative spawn spot")]
        public List<PropertyVector2> AlternateSpots { get; set; }

        [GameObjectAttributes(Paris.Engine.GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Zone to start fight")]
        public Microsoft.Xna.Framework.Rectangle FightZone { get; set; }

        [GameObjectAttributes(Paris.Engine.GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Alternative spawn spot")]
        public bool SkipEnteringAnim { get; set; }

        internal virtual Microsoft.Xna.Framework.Rectangle GetFightZone() {
            // The relative FightZone is shifted to the current spot: at spot (1000, 500) the
            // default zone covers x 744 to 1256 and y 276 to 516.
            return ParisMath.OffsetExt(FightZone, GetSpotPosition());
        }

        protected bool IsPlayerInZone(Microsoft.Xna.Framework.Rectangle rect)
        {
            // Tests each player's collision rectangle placed at its position; inactive players
            // never count.
            for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; ++i)
            {
                Player p = PlayerSpawner.Singleton.Players[i];
                Rectangle vulnerability = ParisMath.OffsetExt(p.BodyComponent.CollisionRect, p.Position);
                if (p.Active && rect.Intersects(vulnerability)) return true;
            }
            return false;
        }

        public bool IsUnderFlashRatio { get { return ((float)HP <= ((float)MaxHP * HURT_FLASH_RATIO)) && HP > 0; } }

        /// <summary>
        /// False while hidden or leaving, so the boss is not treated as fighting in those phases.
        /// </summary>
        public virtual bool IsFighting { get { return !IsCaptured && !IsDead && !IsDying && !m_fsm.IsInState((byte)BossStates.WaitToEnter) && !m_fsm.IsInState((byte)BossStates.Exit); } }

        public virtual bool HasPlayerInZone {
            get {
                // When the current spot has a shield, its zone stands in for the fight zone.
                Microsoft.Xna.Framework.Rectangle rect = (m_shield != null) ? m_shield.Zone : GetFightZone();
                return IsPlayerInZone(rect);
            }
        }

        protected void AppendNextState(byte state) { m_nextStates.Add((States)state); }
        /// <summary>
        /// Puts the state at the front so it runs before anything already queued.
        /// </summary>
        protected void InsertNextState(byte state) { m_nextStates.Insert(0, (States)state); }
        protected States GetNextState() { return (m_nextStates.Count == 0) ? States.Idle : (States)m_nextStates[0]; }
        protected void ClearNextStates() { m_nextStates.Clear(); }
        protected void GotoNextState()
        {
            States state = GetNextState();
            // Removes only when something was queued; an empty queue still changes to Idle.
            if(m_nextStates.Count > 0) m_nextStates.RemoveAt(0);
            m_fsm.ChangeState((byte)state);
        }

        protected void ClampTargetPos()
        {
            Microsoft.Xna.Framework.Rectangle zone = GetFightZone();
            Microsoft.Xna.Framework.Point center = zone.Center;
            // Shrinks the zone by half the body width on each side, keeping the whole body inside:
            // with 744..1256 and width 100 the target stays within 794..1206.
            zone.Inflate(-BodyComponent.CollisionRect.Width / 2, 0);

            // Only cz, the horizontal target the walk state moves toward, is clamped.
            cz = ParisMath.Clamp(cz, zone.Left, zone.Right);
        }

        public override void RenderDebug()
        {
            base.RenderDebug();
            Renderer.Singleton.DrawRectangle(GetFightZone(), Color.LightBlue.WithAlpha(0.1f));
            Renderer.Singleton.DrawCircle(new Vector2(cz, GetSpotPosition().Y), 10f, Color.AliceBlue);
        }

        public override float GetRenderPriority()
        {
            if (m_fsm.IsInState((byte)States.Dead) 
                && FlashSequence != null)
            {
                if (m_iDeathSequenceID < FlashSequence.Count && FlashSequence[m_iDeathSequenceID].RenderBossOverFlash)
                {
                    // During flash frames marked RenderBossOverFlash, the fixed priority keeps the
                    // boss visible over the screen flash.
                    return 0.02f;
                }
            }

            return base.GetRenderPriority();
        }

        protected bool ShouldChangeDirectionToGoToState(float posX)
        {
            // True when the target side differs from the facing: target to the right while facing
            // right gives true XOR true = false, so no turn is needed.
            return (posX > Position.X) ^ IsFacingRight;
        }

        protected void ShouldChangeDirectionToGoToState(byte i_followUpToTurnState)
        {
            // Queues the requested state behind a Turn, so it runs once the turn animation has
            // flipped the sprite.
            if (ShouldChangeDirectionToGoToState(cz))
            {
                AppendNextState(i_followUpToTurnState);
                m_fsm.ChangeState((byte)BossStates.Turn);
            }
            else
            {
                m_fsm.ChangeState(i_followUpToTurnState);
            }
        }

        public override bool DoDamage(GameObject2d i_hurtFrom, Paris.Damage.DamageInfo i_dmg)
        {
            // The boss cannot be hurt while hidden, entering or exiting.
            if ((m_fsm.IsInState((byte)BossStates.Exit) || m_fsm.IsInState((byte)BossStates.Enter)) || m_fsm.IsInState((byte)BossStates.WaitToEnter)) return false;
            // A normal player hitting from outside the fight zone only sees a solid-hit effect,
            // and the damage id is recorded as processed so that hit counts as handled.
            if (i_hurtFrom is Player && !(i_hurtFrom is ExosuitPlayer) && !ParisMath.Contains(GetFightZone(), i_hurtFrom.Position))
            {
                AddHitToProcessed(i_dmg.DamageID);
                GameFX.Spawn(GameFX.Types.HitSolid, i_hurtFrom.GetAttackBox(), GetVulnerabilityBox());
                return false;
            }
            return base.DoDamage(i_hurtFrom, i_dmg);
        }

        protected void AimClosestPlayer()
        {
            // With no player in the zone, the target falls back to the spot's X, which is what
            // IsEscaping compares against.
            if (UpdateTarget(true))
            {
                cz = GetTargetPlayer().Position.X;
            }
            else
            {
                cz = GetSpotPosition().X;
            }
        }

        protected override bool UpdateTarget(bool thruwall = false)
        {
            // 0xFF means no target; it stays so unless some live player's vulnerability box
            // touches the fight zone.
            TargetPlayerID = 0xFF;
            Microsoft.Xna.Framework.Rectangle fightZone = GetFightZone();
            Player p = null;
            float distance = 0f;
            for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; ++i)
            {
                Player curP = PlayerSpawner.Singleton.Players[i];
                if (curP.IsAlive && fightZone.Intersects(curP.GetVulnerabilityBox()))
                {
                    // Squared distance is enough to compare which player is nearest, and it avoids
                    // a square root.
                    float newDist = (curP.Position - this.Position).LengthSquared();
                    if (p == null || newDist < distance)
                    {
                        p = curP;
                        distance = newDist;
                    }
                }
            }

            if (p != null) TargetPlayerID = p.PlayerNetID;

            return TargetPlayerID != 0xFF;
        }

        /// <summary>
        /// Set by the transceiver call or by a player entering the fight zone; Reset clears it.
        /// </summary>
        public bool IsFound {
            get;
            protected set;
        }

        public override void WritePacket(BinaryWriter writer)
        {
            // The field order here must match ReadPacket exactly: spot, target X, base data,
            // EscapeDelay, then the queue.
            writer.Write((byte)m_iCurrentSpot);
            writer.Write(cz);
            base.WritePacket(writer);
            writer.Write(EscapeDelay);

            // The count is one byte, so at most 255 queued states are sent.
            byte stateCount = (byte)Math.Min(255, m_nextStates.Count);
            writer.Write(stateCount);
            for (int i = 0; i < stateCount; ++i)
                writer.Write((byte)m_nextStates[i]);
        }

        public override bool ReadPacket(BinaryReader reader)
        {
            m_iCurrentSpot = reader.ReadByte();
            cz = reader.ReadSingle();
            // Keeps the received target X, because it is written back after the base data is read.
            float oldCZ = cz;//ensure position precisely
            bool res = base.ReadPacket(reader);
            // On failure the escape delay and the state queue are left unread and unchanged.
            if (!res) return res;
            EscapeDelay = reader.ReadSingle();
            cz = oldCZ;

            m_nextStates.Clear();
            var count = reader.ReadByte();
            // Rebuilds the queue in the host's order, replacing anything queued locally.
            for (int i = 0; i < count; ++i)
                AppendNextState(reader.ReadByte());
            return res;
        }


        protected float GetDistanceToTarget()
        {
            // Signed by the walk direction, so a result of zero or less means the target was
            // reached or passed: walking right with cz 500 and X 510 gives -10.
            return BodyComponent.Displacement.MaxSpeed.X > 0 ? cz - Position.X : Position.X - cz;
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    break;
                case FSM.StateStep.Tick:
                    bool playerInside = IsPlayerInZone(GetFightZone());
                    // Staying idle with a player in the zone marks the boss found and lets the
                    // escape timer run.
                    IsFound |= playerInside;
                    if (playerInside) m_bVisitedZone = true;
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public bool IsEscaping {
            get {
                // The boss escapes only once the timer has run out and it has been sent back to
                // its own spot's X; this exact compare works because AimClosestPlayer copies that
                // value into cz.
                return HasAlternateSpots && m_fEscapeTimer <= 0 && cz == GetSpotPosition().X;
            }
        }

        protected override bool IsCameraShakingOnDeath
        {
            get { return false; }
        }

        public virtual void StateWaitToEnter(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The sprite stays hidden and frozen until the entry, except when it skips the
                    // entry animation or runs in the editor.
                    if (!SkipEnteringAnim && !ContextManager.Singleton.EditorMode)
                    {
                        Animator.Visible = false;
                        Animator.Paused = true;
                    }
                    BodyComponent.Enabled = false;
                    HP = MaxHP;
                    break;
                case FSM.StateStep.Tick:
                    if (IsPlayerInZone(GetFightZone()))
                    {
                        IsFound = true;
                        m_bVisitedZone = true;
                        if (SkipEnteringAnim)
                        {
                            // Skipping the entry starts the fight straight away, doing what
                            // Enter's tick and destructor would do, and turns first if the target
                            // is on the other side.
                            ClearNextStates();
                            UpdateTarget(false);
                            m_fEscapeTimer = EscapeDelay;
                            BodyComponent.Enabled = true;
                            StartZoneDamage();
                            if (IsFacingRight ^ IsTargetOnRight()) AppendNextState((byte)BossStates.Turn);
                            GotoNextState();
                        }
                        else
                        {
                            m_fsm.ChangeState((byte)BossStates.Enter);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    mDisplayHPWithAnalyser = true;
                    UpdateTarget(false);
                    // Faces the target before the entry animation begins.
                    if (!SkipEnteringAnim) HorizontalFlipped = !IsTargetOnRight();
                    break;
            }
        }

        public virtual void StateEnter(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.Visible = true;
                    Animator.Paused = false;
                    
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished) {
                        // Zone damage starts only after the full entry animation has played.
                        StartZoneDamage();
                        m_fsm.ChangeState((byte)States.Idle);
                    } 
                    break;
                case FSM.StateStep.Render:
                    if(UseAlphaBlendingOnExit) {
                        float renderPriority = GetRenderPriority() + 0.0009999999f;
                        Color col = new Color(24, 24, 36);
                        // The dark copy fades out as the entry plays: at 25% of the animation its
                        // alpha is 255 × 0.75 = 191.
                        col.A = (byte)(255f * (1.0f - Animator.GetCurrentAnimTimeRatio()));
                        Animator.Render(renderPriority - 0.02f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, col);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    BodyComponent.Enabled = true;
                    // Each arrival restarts the escape countdown.
                    m_fEscapeTimer = EscapeDelay;
                    break;
            }
        }

        protected virtual bool UseAlphaBlendingOnExit { get { return false; } }

        public virtual void StateExit(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Stops zone damage and turns off the body first, so the leaving boss neither
                    // hurts nor gets hit.
                    StopZoneDamage();
                    m_bEscapedOnce = true;
                    m_bVisitedZone = false;
                    BodyComponent.Enabled = false;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished) {
                        // Only after the exit animation ends does the boss move, then it plays
                        // Enter at the new spot.
                        FindOtherSpot();
                        Position = GetSpotPosition();

                        Microsoft.Xna.Framework.Rectangle box = ParisMath.OffsetExt(CollisionBox, this);

                        // Picks the shield again from the collision box at the position it
                        // actually took.
                        m_shield = m_shields.FirstOrDefault(x => x.Zone.Intersects(box));
                        m_fsm.ChangeState((byte)BossStates.Enter);
                    }
                    break;
                case FSM.StateStep.Render:
                    if (UseAlphaBlendingOnExit) {
                        float renderPriority = GetRenderPriority() + 0.0009999999f;
                        Color col = new Color(24, 24, 36);
                        // The reverse of Enter's fade: the dark copy grows more opaque as the exit
                        // plays.
                        col.A = (byte)(255f * Animator.GetCurrentAnimTimeRatio());
                        Animator.Render(renderPriority - 0.02f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, col);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public virtual bool IsDoneDying
        {
            // Also true for an inactive boss, so a removed boss counts as done.
            get { return (IsCaptured || (IsDead && m_bDead)) || !Active; }
        }

        public virtual void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // When already at the target X the current facing is kept.
                    if(cz != Position.X) Animator.HorizontalFlipped = cz < Position.X;
                    ClampTargetPos();
                    break;
                case FSM.StateStep.Tick:
                    if (GetDistanceToTarget() <= 0)
                    {
                        // Arrival is settled only on the host; clients follow through the synced
                        // state.
                        if (NetworkManager.Singleton.IsHost)
                        {
                            // Snaps X exactly onto the target to remove any overshoot.
                            Position = new Microsoft.Xna.Framework.Vector3(cz, Position.Y, Position.Z);
                            if (IsEscaping) m_fsm.ChangeState((byte)BossStates.Exit);
                            else GotoNextState();
                        }
                    }
                    else if (BodyComponent.HasCollidedWithPlayfieldOnX)
                    {
                        // A wall stops the walk early and moves on to the queued state.
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Leaving the walk always stops movement, whatever state comes next.
                    SetWalkSpeed(0f, 0f, 0f);
                    break;
            }
        }

        public virtual void StateTurn(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    break;
                case FSM.StateStep.Tick:
                    if(Animator.Finished) {
                        // The flip happens only when the turn animation ends, so the turn frames
                        // play with the old facing.
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

       

        public override void StateLand(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                   // The base land logic runs only on enter and exit; the tick is replaced by the
                   // boss's own.
                   base.StateLand(i_stateStep, i_fDeltaTime);
                    break;
                case FSM.StateStep.Tick:
                    // A boss that lands with no HP left goes straight to death instead of to the
                    // queued state.
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                    }
                    else if (Animator.Finished) {
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    base.StateLand(i_stateStep, i_fDeltaTime);
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Starts with no flash entry selected until UpdateScreenFlash finds a matching
                    // frame.
                    m_iDeathSequenceID = int.MaxValue;
                    // Re-entering Dead from Dead does not count the kill again.
                    if (m_fsm.PreviousState != (byte)States.Dead)
                    {
                        StatsManager.Singleton.IncrementStatAll(3, 1f);
                        if (!m_bEscapedOnce && HasAlternateSpots)
                            AchievementManager.Singleton.UnlockAchievementAll(3);
                    }
                    break;
                case FSM.StateStep.Tick:
                    UpdateScreenFlash();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public Vector3 DetectionPosition {  
            get {
                return ParisMath.OffsetExt(CollisionBox, this).Center.ToVector3();
            }
        }

        public override bool ShouldTick
        {
            get { return true; }
        }

        protected int m_iCurrentSpot = 0;
        protected float m_fEscapeTimer = 0f;
        /// <summary>
        /// Steps forward cyclically a random 1..N times, counting only slots other than the start,
        /// so it never stays on the current spot. With three slots, starting at 1 and 3 steps: 2,
        /// 0, skip 1, 2.
        /// </summary>
        protected void FindOtherSpot()
        {
            int possibilityCount = AlternateSpots.Count() + 1;
            if (possibilityCount > 1)
            {
                byte steps = (byte)((GetRandom() % possibilityCount) + 1);
                int curSpot = m_iCurrentSpot;
                while (steps > 0)
                {
                    ++m_iCurrentSpot;
                    if (m_iCurrentSpot >= (AlternateSpots.Count() + 1)) m_iCurrentSpot = 0;
                    if (curSpot != m_iCurrentSpot) --steps;
                }
            }

            UpdateShield();
        }

        public virtual Microsoft.Xna.Framework.Vector3 GetSpotPosition()
        {
            // The editor always uses the placed position, so zones drawn there follow the object.
            if (ContextManager.Singleton.EditorMode) return Position;
            else if (m_iCurrentSpot == 0 || m_iCurrentSpot > AlternateSpots.Count)
            {
                // Any index past the alternate spots falls back to InitialPosition as well.
                return InitialPosition;
            }
            else
            {
                // Alternate spots lie at depth 0.
                return new Microsoft.Xna.Framework.Vector3(AlternateSpots[m_iCurrentSpot - 1].X, AlternateSpots[m_iCurrentSpot - 1].Y, 0f);
            }
        }

        int m_iDeathSequenceID = 0;
        protected void UpdateScreenFlash()
        {
            if (FlashSequence != null)
            {
                if (Animator.HasJustChangedFrame)
                {
                    // Every new frame first turns the flash off, so a color lasts only for its own
                    // frame.
                    Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;
                    int frameID = Animator.CurrentFrameID;
                    m_iDeathSequenceID = int.MaxValue;
                    for (int i = 0; i < FlashSequence.Count; ++i)
                    {
                        if (frameID == FlashSequence[i].FrameID)
                        {
                            m_iDeathSequenceID = i;
                            Scene2d.Active.FlashColor = FlashSequence[m_iDeathSequenceID].FlashColor;
                            return;
                        }
                    }
                }

                // Also clears the flash when the death animation ends on a listed frame.
                if (Animator.Finished) Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;
            }
        }

        BossShield m_shield;
        List<BossShield> m_shields;
        protected void UpdateShield() {
            // Uses the collision box placed at the spot, so a shield is picked even before the
            // boss has moved there; it is null when no shield zone overlaps.
            Microsoft.Xna.Framework.Rectangle box = ParisMath.OffsetExt(CollisionBox, GetSpotPosition());
            m_shield = m_shields.FirstOrDefault(x => x.Zone.Intersects(box));
        }

        /// <summary>
        /// Maps a death animation frame to the screen flash color and says whether the boss is
        /// drawn over that flash.
        /// </summary>
        public struct DieSequenceFlashFrame
        {
            public DieSequenceFlashFrame(int i_iFrameID, Color i_flashColor, bool i_bRenderOverFlash = false)
            {
                FlashColor = i_flashColor;
                FrameID = i_iFrameID;
                RenderBossOverFlash = i_bRenderOverFlash;
            }

            public int FrameID;
            public Color FlashColor;
            public bool RenderBossOverFlash;
        }

        /// <summary>
        /// Half-transparent red that the overlay blinks with.
        /// </summary>
        public static readonly Color HURT_FLASH_COLOR = new Color(Color.Red, 128);
        public static readonly float HURT_FLASH_TIMER = 0.15f;
        public static readonly float HURT_FLASH_RATIO = 0.3f;
    }
}
