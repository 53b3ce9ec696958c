/*
 * Runs a rescuable hostage as a state machine. In an ordinary level, Reset leaves it tied in Idle.
 * A player hit, or a friendly projectile owned by a player, sends it through Freed (or Fall when
 * hanging) and on to ThankYou, then to IdleFree, where it broadcasts a Freed message. In an HQ
 * level, Reset puts it straight into IdleFree and keeps it active only if the save marks its
 * backer as rescued. While in IdleFree, a talkable hostage reports player contact through
 * InNPCRange and answers NPCMenu events with the Talk state. The ThankYou state records the rescue
 * in each local player's save and can unlock an achievement.
 */
#region Usings

using FNA = Microsoft.Xna.Framework;

using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Audio;
using Paris.Engine.System.Networking;
using Paris.Engine.Physic;

using Paris.Damage;

using Paris.Engine.Messaging;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Localisation;

using Paris.Game.Actor.Projectiles;
using Paris.Game.Actor.Objects;

using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Game.System;

using Paris.AnimationData;

using FSM = Paris.System.FSM;

#endregion

namespace Paris.Game.Actor
{
    public class Hostage : Character, ITalkableCharacter
    {
        /// <summary>
        /// Count is 6 and bounds both the achievement loop and the indexes into BackersSaved, while
        /// None (7) marks a hostage with no backer slot; the values before Count are array indexes
        /// and must stay dense from 0.
        /// </summary>
        public enum BackerHostage
        {
            NeoConzell = 0,
            PendletonWard,
            RyanB,
            ScottGuy,
            TonLuong,
            DJArchangel,

            Count,
            None
        }

        /// <summary>
        /// Numbering starts at 2, so Freed through Talk take byte ids 2 to 7, Count is 8, and
        /// Custom reuses 8 so a subclass can keep numbering from there; AddStates registers the six
        /// states in this same order.
        /// </summary>
        protected enum HostageStates
        {
            Freed = 2,
            ThankYou,
            IdleFree,
            Spawned,
            Fall,
            Talk,

            Count,
            Custom = Count
        }

        /// <summary>
        /// Set once when ThankYou starts and read on each Render step, so the text stays put even
        /// if the sprite's frame changes.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 m_thankYouPos;

        private bool m_bHangingHostage = false;

        /// <summary>
        /// Becomes true the first time IdleFree starts, which keeps the Freed message to one
        /// broadcast; Reset clears it or reloads it from the save.
        /// </summary>
        private bool m_bFreed = false;

        // Thank you sound played when rescued
        private SndID m_thanksSound = SndID.Custom;
        /// <summary>
        /// Played in StateThankYou, and only while the hostage is visible on screen.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class), global::System.ComponentModel.Category("Class"), global::System.ComponentModel.Description("Sound played when saved.")]
        public SndID ThanksSnd
        {
            get { return m_thanksSound; }
            set { m_thanksSound = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class), global::System.ComponentModel.Category("Class"), global::System.ComponentModel.Description("Does the hostage has a talk option.")]
        public bool CanTalk { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class), global::System.ComponentModel.Category("Class"), global::System.ComponentModel.Description("Name of the NPC to display in talk box.")]
        public LocID NpcName { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance), global::System.ComponentModel.Category("Instance"), global::System.ComponentModel.Description("Hostage talk text.")]
        public LocID TalkText { get; set; }

        /// <summary>
        /// Always returns LocID.Count.
        /// </summary>
        public LocID Tutorial { get { return LocID.Count; } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class), global::System.ComponentModel.Category("Class"), global::System.ComponentModel.Description("Can this hostage be killed.")]
        public bool CanBeKilled { get; set; }

        public NPC.Types NpcType { get { return NPC.Types.TalkingNPC; } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class), global::System.ComponentModel.Category("Class"), global::System.ComponentModel.Description("Is the hostage hanging from something.")]
        public bool HangingHostage { get { return m_bHangingHostage; } set { m_bHangingHostage = value; } }

        #region Network

        /// <summary>
        /// The host forces an update on the frame its state machine changes, but only while the
        /// hostage is active; otherwise the base rule decides.
        /// </summary>
        public override bool ShouldUpdateNetwork
        {
            get
            {
                return (m_fsm.HasChanged && Active &&
                    NetworkManagerBase.Singleton.IsHost) ||
                    base.ShouldUpdateNetwork;
            }
        }
        /// <summary>
        /// On the host, a frame with a state change is sent reliably, whether the hostage is active
        /// or not, so a state switch such as freeing is not lost like an ordinary unreliable
        /// update.
        /// </summary>
        public override bool SendReliable
        {
            get
            {
                return (m_fsm.HasChanged &&
                    NetworkManagerBase.Singleton.IsHost) ||
                    base.SendReliable;
            }
        }

        #endregion

        #region overrides

        public override bool FlashOnDeath
        {
            get { return true; }
        }

        /// <summary>
        /// A hostage counts as available only while it is neither dead nor freed, so it stops
        /// counting once IdleFree has run or the save marked it rescued.
        /// </summary>
        public override bool IsHostageAvailable
        {
            get { return !m_bDead && !m_bFreed; }
        }

        protected override void AddStates()
        {
            // The base states are registered first, then the six hostage states in HostageStates
            // order from Freed to Talk.
            base.AddStates();
            m_fsm.AddState(new FSM.FSM.State(StateFreed));
            m_fsm.AddState(new FSM.FSM.State(StateThankYou));
            m_fsm.AddState(new FSM.FSM.State(StateIdleFree));
            m_fsm.AddState(new FSM.FSM.State(StateSpawn));
            m_fsm.AddState(new FSM.FSM.State(StateFall));
            m_fsm.AddState(new FSM.FSM.State(StateTalk));
        }

        // Return the backer counterpart for the hostage
        public BackerHostage GetBackerHostage()
        {
            // Maps the NPC name to a backer slot; any other name, the gunsmith included, gives
            // None, which the callers treat as having no save entry.
            switch (NpcName)
            {
                case LocID.npcNeoConzell:
                    return BackerHostage.NeoConzell;

                case LocID.npcPendletonWard:
                    return BackerHostage.PendletonWard;

                case LocID.npcRyanB:
                    return BackerHostage.RyanB;

                case LocID.npcScottGuy:
                    return BackerHostage.ScottGuy;

                case LocID.npcTonLuong:
                    return BackerHostage.TonLuong;

                case LocID.npcDJArchangel:
                    return BackerHostage.DJArchangel;
            }

            return BackerHostage.None;
        }

        // Ask the save game if we alreay freed the hostage
        private bool IsFreedOnStart()
        {
            // Hub levels (LevelType.None) always report not freed.
            if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.None)
                return false; // can't to this in the hub

            PlayerInfo info = PlayerManager.Singleton.HostPlayer;

            // In the editor, or with no host player, the hostage counts as already freed, so in an
            // HQ level Reset makes it active.
            if (ContextManager.Singleton.EditorMode || null == info)
                return true;    // if no save game is laoded, we free them

            SaveGame save = (SaveGame)info.Save;
            // A missing save or a hostage with no backer counts as not freed, which keeps the
            // array index below in range.
            if (save == null || GetBackerHostage() == BackerHostage.None)
                return false;

            return save.BackersSaved[(int)GetBackerHostage()];
        }

        /// <summary>
        /// The hostage is tagged as ENEMY so attacks can reach DoDamage, but it collides with
        /// nothing by default, so it never blocks or pushes other bodies.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();

            if (null != BodyComponent)
            {
                BodyComponent.CollisionType = CollisionMask.ENEMY;
                BodyComponent.CollideWith = CollisionMask.NONE;

                if (HangingHostage)
                {
                    // A hanging hostage needs playfield contact so StateFall can see
                    // PlayfieldCollision.Y and know it has landed.
                    BodyComponent.CollideWith |= CollisionMask.PLAYFIELD; // to pick platform
                    BodyComponent.PlayfieldType = PlayfieldMask.NONE;
                }

                if (false == ContextManager.Singleton.EditorMode &&
                    Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ)
                {
                    // In a real HQ level the box becomes 96 wide and 16 tall, running from x -48
                    // to 48 and y -16 to 0; this is the area in which players touch the hostage to
                    // talk.
                    CollisionBox = new Microsoft.Xna.Framework.Rectangle(-48, -16, 96, 16);
                }
            }
        }

        public override void Init()
        {
            base.Init();

            // The masks are ORed into whatever is already set, so ENEMY is kept; only talkable
            // hostages get the HOSTAGE type and player contact, which OnCollision needs.
            if (CanTalk && null != BodyComponent)
            {
                BodyComponent.CollisionType |= CollisionMask.HOSTAGE;
                BodyComponent.CollideWith |= CollisionMask.PLAYER;
            }
        }

        // Override of the base class method
        public override CollisionMask GetVulnerabilityType() { return CollisionMask.ENEMY; }

        /// <summary>
        /// A spawned hostage skips Idle and goes straight to the BeingfreedC clip, then to
        /// ThankYou.
        /// </summary>
        public override void JustSpawned()
        {
            base.JustSpawned();
            m_fsm.ChangeState((byte)HostageStates.Spawned);
        }

        public override bool DoDamage(GameObject2d i_hurtFrom, Paris.Damage.DamageInfo i_dmg)
        {
            // Damage is ignored unless the hostage is still tied in Idle, and it is always ignored
            // on a networked client, so only the host decides a rescue.
            if (m_fsm.IsInState((byte)States.Idle) == false ||
                (NetworkManagerBase.Singleton.IsConnected && NetworkManagerBase.Singleton.IsHost == false))
                return false; // don't allow to be rescued in a host/client setting

            if (null != i_hurtFrom)
            {
                bool bPlayerInvolved = false;
                int iPlayerId = -1;

                // A hit counts as a player's rescue if it comes from a friendly projectile whose
                // owner is a Player, or from a Player directly; an enemy projectile or other
                // object falls through to the kill check.
                if ((i_hurtFrom is Projectile) &&
                     ((Projectile)i_hurtFrom).IsFriendly)
                {
                    GameObject2d owner = ((Projectile)i_hurtFrom).Owner;
                    if (null != owner && owner is Player)
                    {
                        iPlayerId = ((Player)owner).PlayerNetID;
                        bPlayerInvolved = true;
                    }
                }
                else if (i_hurtFrom is Player)
                {
                    iPlayerId = ((Player)i_hurtFrom).PlayerNetID;
                    bPlayerInvolved = true;
                }

                // saving me
                if (bPlayerInvolved)
                {
                    // A PlayerNetID of -1 still frees the hostage but credits no player with the
                    // HostagesSaved stat.
                    if (-1 != iPlayerId)
                    {
                        StatsManagerBase.Singleton.IncrementStat(iPlayerId, (int)GameStatsID.HostagesSaved, 1);
                    }

                    // Show the whiteflash on hurtflash
                    ApplyWhiteFlashFX();

                    // Add damage ID to the processed hits
                    AddHitToProcessed(i_dmg.DamageID);

                    // A hanging hostage first drops under gravity (Fall); any other hostage plays
                    // its freed clip at once.
                    if (HangingHostage)
                        m_fsm.ChangeState((byte)HostageStates.Fall);
                    else
                        m_fsm.ChangeState((byte)HostageStates.Freed);
                    // Returning true after the state change means base damage never runs, so a
                    // rescue never hurts the hostage.
                    return true;
                }

                // A non-player hit on a hostage that can't be killed is ignored; one that can be
                // killed takes normal damage below.
                if (CanBeKilled == false)
                {
                    return false; // you can't be killed, well
                }
            }

            // be killed
            return base.DoDamage(i_hurtFrom, i_dmg);
        }

        public override void Reset()
        {
            base.Reset();

            if (null != BodyComponent)
            {
                // Turns off any gravity left over from an interrupted Fall, so a reused hostage
                // does not keep dropping.
                BodyComponent.Displacement.Enabled = false;
            }

            // The sprite is flipped when FaceRightOnStart is false.
            Animator.HorizontalFlipped = !FaceRightOnStart;

            // HQ hostages start out free and become active only if the save says they were
            // rescued. m_bFreed is assigned after SetState, so it takes the save's value whatever
            // the IdleFree constructor did.
            if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ)
            {
                m_fsm.SetState((byte)HostageStates.IdleFree);
                m_bFreed = IsFreedOnStart();
                Active = m_bFreed;
            }
            else
            {
                m_bFreed = false;
                m_fsm.SetState((byte)States.Idle);
            }
        }

        public override bool OnCollision(RigidBody i_bodyContact)
        {
            // Talking is offered only once the hostage is free, and only to players; the base
            // handler runs in every case.
            if (m_fsm.IsInState((byte)HostageStates.IdleFree))
            {
                if (CanTalk &&
                    null != i_bodyContact.Owner &&
                    i_bodyContact.Owner is Player)
                {
                    Player player = i_bodyContact.Owner as Player;
                    player.InNPCRange(this);
                }
            }

            return base.OnCollision(i_bodyContact);
        }

        public virtual void MenuEvent(NPCMenu.Event evt)
        {
            // Every menu event is ignored for a hostage with CanTalk off.
            if ( !CanTalk )
                return;

            switch (evt)
            {
                case NPCMenu.Event.Talk:
                    // The guard stops a repeated Talk event from restarting the state and its
                    // clip.
                    if ( !m_fsm.IsInState((byte)HostageStates.Talk) )
                        m_fsm.ChangeState( (byte)HostageStates.Talk );
                    break;
                case NPCMenu.Event.Quit:
                    // Quit only changes the clip; the return to IdleFree is handled by StateTalk
                    // when that clip ends, or at once for the gunsmith idle loop.
                    if (m_fsm.IsInState((byte)HostageStates.Talk))
                    {   // back to idle
                        if (NpcName == LocID.npcGunsmith)
                            Animator.CurrentAnimation = (int)GunsmithhostageAnimList.Idle;
                        else
                            Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedA;
                    }
                    break;
            }
        }

        public override void StateIdle(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Base Idle behaviour runs first, then this replaces the clip: a hanging hostage shows
            // the tied idle, any other the tied parachute pose.
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    if (HangingHostage)
                        Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithHostageIdletied;
                    else
                        Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteTied;
                    break;
                case FSM.FSM.StateStep.Tick:
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Reached from DoDamage for hostages that don't hang; it plays the Talk clip once, then
        /// moves to ThankYou.
        /// </summary>
        public void StateFreed(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.Talk;
                    break;
                case FSM.FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)HostageStates.ThankYou);
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateIdleFree(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.Idle;
                    // A Freed message goes to all listeners only on the first entry into IdleFree;
                    // a later return from Talk does not repeat it.
                    if (false == m_bFreed)
                    {
                        m_bFreed = true;

                        SendMessageAll((int)MessageType.Freed, null);
                    }
                    break;
                case FSM.FSM.StateStep.Tick:
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateThankYou(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithHostageThankyou;

                    // Text is placed 2 pixels above the top of the current frame, centred on the
                    // hostage's X.
                    m_thankYouPos = new Microsoft.Xna.Framework.Vector2(Position.X, Animator.GetCurrentFrameRect(true).Top - 2);

                    // The thanks sound plays only when the hostage is on screen, the same as the
                    // death voice in StateDead.
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)ThanksSnd);
                    break;
                case FSM.FSM.StateStep.Render:
                    // draw thank you !

                    Renderer renderer = Renderer.Singleton;
                    string sThankYou = LocManager.Singleton.GetString((int)LocID.npcHostageThanks);
                    // Drawn on every Render step while in ThankYou, so the text vanishes as soon
                    // as the state moves to IdleFree.
                    renderer.DrawTextAligned((int)HUDSubMenu.FONT_ID, m_thankYouPos, sThankYou, FNA.Color.White, Renderer.Alignement.Centered);
                    break;
                case FSM.FSM.StateStep.Tick:
                    if (Animator.Finished)
                    {
                        m_fsm.ChangeState((byte)HostageStates.IdleFree);
                    }
                    // The backer bookkeeping runs on every ThankYou tick, the finishing one
                    // included, so it still happens on the tick the state changes.
                    BackerHostage backer = GetBackerHostage();
                    // Increment achievement AFTER change state to prevent "coop shit achievement" bug
                    if (backer != BackerHostage.None)
                    {
                        // Only local players' saves are written; remote players in a session are
                        // skipped.
                        foreach (Player player in PlayerSpawner.Singleton.Players)
                        {
                            if (null != player.PlayerInfo && player.PlayerInfo.IsLocalPlayer == true)
                            {
                                // to change the theme regardless if all are saved
                                player.CurrentSave.BackersSaved[(int)backer] = true;

                                // All slots from 0 to Count-1 (six backers) must be true; for
                                // example, if five are saved, rescuing the sixth makes allSaved
                                // true and unlocks Liberator for that player.
                                bool allSaved = true;
                                for (int b = 0; b < (int)BackerHostage.Count; ++b)
                                {
                                    if (player.CurrentSave.BackersSaved[b] == false)
                                        allSaved = false;
                                }

                                if (allSaved == true)
                                    AchievementManager.Singleton.UnlockAchievement((int)(AchievementID.Liberator), (int)player.PlayerNetID);
                            }
                        }
                    }
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }
        
        // Dont want the backers to be spawned by JustSpawn
        public void StateSpawn(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Plays the last stage of the freeing clip once and then thanks the player, without
            // the tied Idle or the fall.
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedC;
                    break;
                case FSM.FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)HostageStates.ThankYou);
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateFall(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    // Gravity is switched on here and off in the Destructor, so it acts only while
                    // falling.
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedA;
                    // activate the gravity
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.Enabled = true;
                    break;
                case FSM.FSM.StateStep.Tick:
                    // The fall is driven by the current clip: A plays once, B loops until the body
                    // hits the ground (PlayfieldCollision.Y not zero), and C plays once before
                    // ThankYou.
                    switch ((GunsmithhostageAnimList)Animator.CurrentAnimation)
                    {
                        case GunsmithhostageAnimList.GunsmithParachuteBeingfreedA:
                            if (Animator.Finished)
                                Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedB;
                            break;
                        case GunsmithhostageAnimList.GunsmithParachuteBeingfreedB:
                            if (BodyComponent.PlayfieldCollision.Y != 0)
                                Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedC;
                            break;
                        case GunsmithhostageAnimList.GunsmithParachuteBeingfreedC:
                            if (Animator.Finished)
                                m_fsm.ChangeState((byte)HostageStates.ThankYou);
                            break;
                    }
                    break;
                case FSM.FSM.StateStep.Destructor:
                    // disable the gravity
                    BodyComponent.Displacement.Enabled = false;
                    break;
            }
        }

        // The NPC will talk, its look nice
        public void StateTalk(FSM.FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    // The gunsmith plays its Talk clip, while other hostages show the tied idle
                    // while talking.
                    if (NpcName == LocID.npcGunsmith)
                        Animator.CurrentAnimation = (int)GunsmithhostageAnimList.Talk;
                    else
                        Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithHostageIdletied;
                    break;
                case FSM.FSM.StateStep.Tick:
                    // Talk only ends once the Quit menu event has switched to BeingfreedA and that
                    // clip has finished, or has switched to the gunsmith idle loop; any other clip
                    // keeps the hostage in Talk.
                    if ((Animator.Finished && Animator.CurrentAnimation == (int)GunsmithhostageAnimList.GunsmithParachuteBeingfreedA) ||
                        Animator.CurrentAnimation == (int)GunsmithhostageAnimList.Idle)
                        m_fsm.ChangeState((byte)HostageStates.IdleFree);
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Base death handling runs first; then the clip is set to the tied idle held on its
            // last frame, and the death voice plays only when the hostage is visible.
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)GunsmithhostageAnimList.GunsmithHostageIdletied;
                    Animator.CycleOnLastFrame = true;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.VO_MaleHostage_Death);
                    break;
                case FSM.FSM.StateStep.Tick:
                    break;
                case FSM.FSM.StateStep.Destructor:
                    break;
            }
        }
            #endregion
        }
}
