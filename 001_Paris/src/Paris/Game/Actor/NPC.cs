/*
 * Defines a non-player character that players talk to through a menu, with its visibility gated by
 * the host's save progress. Init registers four FSM states, links end-of-level messages and works
 * out NpcType. Reset recomputes visibility and the per-player unseen-dialog flags, then returns to
 * Idle. Tick repeats the visibility check until a host save is available, then advances the FSM
 * and the side animations. MenuEvent moves the FSM through Menu, Talk and GoodBye back to Idle,
 * while Render and RenderMinimap draw the camp, the body, the new-dialog arrow and the objective
 * icon.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.System;
using Paris.System.FSM;
using System;
using System.ComponentModel;
using System.Linq;

namespace Paris.Game.Actor
{
    public class NPC : AnimatedTrigger, ITalkableCharacter
    {
        /// <summary>
        /// Custom equals Count, so a subclass can number its own states starting right after the
        /// four base ones.
        /// </summary>
        protected enum States
        {
            Idle,
            Menu,
            Talk,
            GoodBye,
            Count,
            Custom = Count
        }

        #region Fields

        private const string MINIMAP_ICON = @"2d\Animations\Menu\ObjectiveMapIcon\Objectivemapicon";
        private const string NEWDIALOG_ICON = @"2d\Animations\Menu\NewTalkArrow\Newtalkarrow";
        /// <summary>
        /// Its states are registered in Init in the same order as the States enum, and every state
        /// change casts an enum value to byte.
        /// </summary>
        protected FSM mFsm = new FSM();
        /// <summary>
        /// Seconds spent in the Talk state; it is reset when that state is entered.
        /// </summary>
        protected float mTimer = 0.0f;

        protected const float TALK_TIME = 3.5f; // Time in seconds

        private bool mFaceLeftOnStart = false;

        protected AnimatedObject2d mCampAnim = new AnimatedObject2d();

        /// <summary>
        /// Controls drawing and whether contacts are handled. It is recomputed in Reset, and in
        /// Tick while no host save has been found.
        /// </summary>
        protected bool m_bVisible = true;
        /// <summary>
        /// Stays false while the last visibility check found no host save, which makes Tick repeat
        /// the check every frame.
        /// </summary>
        protected bool m_bPlayerWasLoadedToSetVisibility = false;
        private AnimatedObject2d m_minimapIcon = new AnimatedObject2d();
        private AnimatedObject2d m_newDialogIcon = new AnimatedObject2d();
        #endregion

        #region properties

        public enum GiftType
        {
            None = 0,
            Kickstarter,
            TributeReceiver,
            TributeBarrel,
            TributeMagazine,
            SuperTimeForce
        }

        public enum Types
        {
            Gunsmith = 0,
            Colonel,
            ShopKeeper,
            Bobby,
            KnifeExpert,
            FashionDesigner,
            RadioOperator,
            Cook,
            Nurse,
            Spy,
            TalkingNPC,
            Count,
            None
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Line of text this NPC will give the first time he talk to.")]
        public LocID Tutorial { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Text ID for talking, used only by generic NPC.")]
        public LocID TalkText { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("NPC name, only for generic NPC.")]
        public LocID NpcName { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("True means the camp need to be there even though the NPC is not.")]
        public bool IsCampPresentIfAbsent { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Offset from the NPC which to draw the camp.")]
        public Vector2 CampOffset { get; set; }

        private GiftType m_giftType = GiftType.None;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Gift given when first talk to NPC.")]
        public GiftType Gift
        {
            get
            {
                return m_giftType;
            }

            set
            {
                m_giftType = value;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Camp animation project.")]
        [FilePath("2d\\Animations\\GameObjects\\Camp", "JSON (.json)|*.json")]
        public string CampAnimationProject { get { return mCampAnim.AnimationSetPath; } set { mCampAnim.AnimationSetPath = value; } }

        public bool IsMissionObjective { get; set; }
        
        public Types NpcType
        {get;private set;}

        /// <summary>
        /// Holds one flag per player ID (0..3), true when that player still has unseen dialog lines
        /// at their rank; RefreshNPCDialogLeft fills it.
        /// </summary>
        private bool[] m_playerDialogLeftState = new bool[4];

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Look to the left")]
        public bool LookLeft
        {
            get
            {
                return mFaceLeftOnStart;
            }
            set
            {
                mFaceLeftOnStart = value;
                // The flip is applied at once here and again in Reset, so the facing set on the
                // instance survives a reset.
                Animator.HorizontalFlipped = mFaceLeftOnStart;
            }
        }

        public virtual bool ShowDialogArrow { get { return true; } }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Idle Animation")]
        public virtual int IdleAnimation { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Blink Animation")]
        public virtual int BlinkAnimation { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Goodbye Animation")]
        public virtual int GoodbyeAnimation { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Talk Animation")]
        public virtual int TalkAnimation { get; set; }
        #endregion

        public NPC()
        {
            IsMissionObjective = false;

            NpcType = Types.TalkingNPC;

            IdleAnimation = 0;
            BlinkAnimation = 1;
            GoodbyeAnimation = 2;
            TalkAnimation = 3;

            TalkText = LocID.Count;

            IsCampPresentIfAbsent = false;
            CampOffset = Vector2.Zero;
        }

        #region methods
        /// <summary>
        /// Inits this dude
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Restricts the body's collisions to the player mask.
            BodyComponent.CollideWith = CollisionMask.PLAYER;

            // The camp animation is initialised only when a camp project path is set; UpdateAnim
            // and Render check the same condition.
            if (!String.IsNullOrEmpty(mCampAnim.AnimationSetPath))
                mCampAnim.Init();

            // States are added in States enum order (Idle, Menu, Talk, GoodBye), matching the byte
            // values passed to SetState and ChangeState.
            mFsm.Init();
            mFsm.AddState(new FSM.State(StateIdle));
            mFsm.AddState(new FSM.State(StateMenu));
            mFsm.AddState(new FSM.State(StateTalk));
            mFsm.AddState(new FSM.State(StateGoodBye));
            
            // These three messages reach ProcessMessage, which disables the body for each of them.
            LinkMessage((int)MessageType.Win);
            LinkMessage((int)MessageType.StartingMission);
            LinkMessage((int)MessageType.LevelEnded);

            Types npcType;
            if (GetType() != typeof(NPC))
            {
                // A subclass takes its type from its class name, matched case-sensitively, so
                // RadioOperator becomes Types.RadioOperator. A name not found in Types keeps
                // TalkingNPC.
                if (Enum.TryParse<Types>(GetType().Name, out npcType))
                    NpcType = npcType;
            }
            else if (Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None)
            {
                // A plain NPC uses the last segment of its animation set path, matched
                // case-insensitively, so a path ending in \cook gives Types.Cook. With no
                // backslash, LastIndexOf returns -1 and the whole string is used.
                String name = AnimationSet.Substring(AnimationSet.LastIndexOf('\\') + 1);
                if (Enum.TryParse<Types>(name, true, out npcType))
                    NpcType = npcType;
            }

            m_minimapIcon.AnimationSetPath = MINIMAP_ICON;
            m_newDialogIcon.AnimationSetPath = NEWDIALOG_ICON;
            // The dialog icon gets its position only here in this class.
            m_newDialogIcon.SetPosition( Position);
        }

        /// <summary>
        /// Resets the NPC
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            Animator.HorizontalFlipped = mFaceLeftOnStart;

            mCampAnim.Reset();
            // In the editor, visibility is not recomputed; Render treats the NPC as visible there
            // anyway.
            if (!ContextManager.Singleton.EditorMode)
                m_bVisible = HasRequirementsToBeShown();

            // The camp animation depends on m_bVisible, so it is updated after visibility.
            UpdateAnim();

            RefreshNPCDialogLeft();

            // Every reset returns the FSM to Idle, whose constructor step plays IdleAnimation.
            mFsm.SetState((byte)States.Idle);

        }

        /// <summary>
        /// Maps NpcType to its table of line IDs, indexed first by rank. It returns null for
        /// TalkingNPC and any other type without a table, which leaves every dialog flag false.
        /// </summary>
        private LocID[][] GetTalkList()
        {
            switch (NpcType)
            {
                case Types.Bobby:
                    return NPCTalkLines.BOBBYNPCLINES;
                case Types.Gunsmith:
                    return NPCTalkLines.GUNSMITHNPCLINES;
                case Types.Colonel:
                    return NPCTalkLines.COLONELNPCLINES;
                case Types.ShopKeeper:
                    return NPCTalkLines.SHOPKEEPERNPCLINES;
                case Types.KnifeExpert:
                    return NPCTalkLines.KNIFEEXPERTNPCLINES;
                case Types.FashionDesigner:
                    return NPCTalkLines.FASHIONDESIGNERSNPCLINES;
                case Types.RadioOperator:
                    return NPCTalkLines.RADIOOPERATORNPCLINES;
                case Types.Cook:
                    return NPCTalkLines.COOKNPCLINES;
                case Types.Nurse:
                    return NPCTalkLines.NURSENPCLINES;
                case Types.Spy:
                    return NPCTalkLines.SPYNPCLINES;
            }

            return null;
        }

        public void RefreshNPCDialogLeft()
        {
            LocID[][] listDialogID = GetTalkList();

            // All four flags are cleared first, so a slot with no matching local player or save
            // reads false.
            for (int i = 0; i < 4; i++)
                m_playerDialogLeftState[i] = false;
            for (int i = 0; i < 4; i++)
            {
                if (listDialogID != null)
                {
                    // Only the first four entries of the players list are examined, and only local
                    // players whose save is a SaveGame.
                    if (i < PlayerManager.Singleton.Players.Count)
                    {
                        PlayerInfo info = PlayerManager.Singleton.Players[i];
                        if (info.IsLocalPlayer && info.Save!=null && info.Save is SaveGame)
                        {
                            SaveGame save = (SaveGame)info.Save;
                            // The rank derived from rank points selects the row of lines; a single
                            // unseen line at that rank is enough to raise the flag.
                            Ranks trueRank = PlayerSettings.GetRank(save.m_iRankPoints);
                            foreach (LocID id in listDialogID[(int)trueRank])
                            {
                                if (!save.WasNPCDialogSeen(id))
                                    m_playerDialogLeftState[info.PlayerID] = true;
                            }
                        }
                    }
                }
            }
        }

        public bool HasDialogToView(int playerID)
        {
            // This reads the cached flag only; the value stays the same until RefreshNPCDialogLeft
            // runs again.
            return m_playerDialogLeftState[playerID];
        }

        protected virtual bool HasRequirementsToBeShown()
        {
            PlayerInfo host = PlayerManager.Singleton.HostPlayer;
            // A missing host or save counts as visible, but it leaves
            // m_bPlayerWasLoadedToSetVisibility false so that Tick repeats this check.
            SaveGame save = host == null ? null : (SaveGame)PlayerManager.Singleton.HostPlayer.Save;
            m_bPlayerWasLoadedToSetVisibility = save != null;
            if (!m_bPlayerWasLoadedToSetVisibility)
                return true;
            switch (NpcType)
            {
                case Types.Gunsmith:
                    Ranks rank = PlayerSettings.GetRank(save.m_iRankPoints);
                    // Shown once mission 271 is completed, then hidden only when the rank is
                    // Captain or higher, 335 is completed and 337 is not.
                    return save.IsMissionCompleted(271) && (rank < Ranks.Captain || save.IsMissionCompleted(335) == false || save.IsMissionCompleted(337) == true);

                case Types.KnifeExpert:
                    return save.IsMissionCompleted(275);

                case Types.Cook:
                    return save.IsMissionCompleted(307);

                case Types.Nurse:
                    // Hidden only in the span after 469 is completed and before 489 is completed.
                    return !save.IsMissionCompleted(469) || save.IsMissionCompleted(489);
            }
            // Other types, including TalkingNPC, are shown as soon as a save exists.
            return true;
        }

        /// <summary>
        /// Message processor
        /// </summary>
        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            switch ((MessageType)i_messageType)
            {
                case MessageType.Win:
                case MessageType.LevelEnded:
                case MessageType.StartingMission:
                    // Disables the body component on a win, at level end or at mission start.
                    BodyComponent.Enabled = false;
                    break;
            }
        }

        private void UpdateAnim()
        {
            // With a camp set, the camp uses animation 1 when the camp stays for an absent NPC,
            // the NPC is visible and the set has a second animation; otherwise it uses 0. If the
            // camp stays and the NPC is visible but the set has only one animation, the current
            // animation is left unchanged.
            if (!String.IsNullOrEmpty(mCampAnim.AnimationSetPath))
            {
                if (IsCampPresentIfAbsent && m_bVisible)
                {
                    if ((int)mCampAnim.AnimationCount > 1)
                        mCampAnim.CurrentAnimation = 1;
                }
                else
                {
                    mCampAnim.CurrentAnimation = 0;
                }
            }
        }
        /// <summary>
        /// Update the dude anim
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            m_newDialogIcon.Tick(i_fDeltaTime);
            // Until a host save has been seen, visibility is recomputed every frame. When the
            // check finally finds a save, UpdateVisibility refreshes the camp animation.
            if (!m_bPlayerWasLoadedToSetVisibility)
            {
                m_bPlayerWasLoadedToSetVisibility = false;
                //check if mission was completed
                m_bVisible = HasRequirementsToBeShown();

                if (m_bPlayerWasLoadedToSetVisibility)
                    UpdateVisibility();
            }
            base.Tick(i_fDeltaTime);

            mFsm.Tick(i_fDeltaTime);

            mCampAnim.Tick(i_fDeltaTime);
            m_minimapIcon.Tick(i_fDeltaTime);
        }

        /// <summary>
        /// Called from Tick once visibility becomes known; subclasses can extend it beyond the camp
        /// animation update.
        /// </summary>
        protected virtual void UpdateVisibility()
        {
            UpdateAnim();
        }

        /// <summary>
        /// Uninits this dude
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            mFsm.Uninit();

            mCampAnim.Uninit();
        }

        /// <summary>
        /// Renders this dude
        /// </summary>
        public override void Render()
        {
            // The editor draws the NPC whether or not its requirements are met.
            bool bVisible = m_bVisible || ContextManager.Singleton.EditorMode;
            // The camp is drawn when the NPC is visible or when the camp stays for an absent NPC.
            // It is placed at the NPC's 2D position shifted by CampOffset, using the NPC's render
            // priority minus float.Epsilon.
            if (!String.IsNullOrEmpty(mCampAnim.AnimationSetPath) && (bVisible || IsCampPresentIfAbsent))
            {
                mCampAnim.SetPosition(ParisMath.Offset(Position2D, CampOffset));
                mCampAnim.Render(GetRenderPriority()-float.Epsilon);
            }

            if (bVisible)
            {
                base.Render();

                mFsm.Render();

                // The arrow is checked against the first follower of the active camera; if that
                // follower is not a Player, no arrow is drawn.
                Player player = Scene2d.Active.CurrentCamera.Followers.FirstOrDefault() as Player;
                if(player != null && HasDialogToView(player.PlayerInfo.PlayerID) && ShowDialogArrow)
                {
                    m_newDialogIcon.Render(GetRenderPriority());
                }
            }
        }

        /// <summary>
        /// Renders the dude in a minimap coordinate
        /// </summary>
        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);
            // Only mission objectives get an icon, and only when the converted position lies
            // inside the minimap zone.
            if (IsMissionObjective)
            {
                Vector2 posConverted = GetMinimapConvertedPos(i_fScale);
                if (i_zone.Contains((int)posConverted.X, (int)posConverted.Y))
                {
                    m_minimapIcon.SetPosition(posConverted);
                    m_minimapIcon.Render();
                }
            }
        }

        /// <summary>
        /// Called when the dude collided
        /// </summary>
        public override bool OnCollision(RigidBody i_bodyContact)
        {
            // A hidden NPC returns false without notifying the player or calling the base handler.
            if (!m_bVisible)
                return false;

            if (i_bodyContact.Owner != null && i_bodyContact.Owner is Player)
            {
                Player play = i_bodyContact.Owner as Player;

                // Each contact with a player reports this NPC through InNPCRange before the base
                // handling runs.
                play.InNPCRange(this);
            }

            return base.OnCollision(i_bodyContact);
        }

        #region FSM callback
        /// <summary>
        /// Event from the NPC Menu
        /// </summary>
        public virtual void MenuEvent(NPCMenu.Event evt)
        {
            // Enter and Talk switch only when the FSM is not already in that state, so repeating
            // them does not rerun the constructor step, which would restart the talk timer. Quit
            // always goes to GoodBye, even from GoodBye.
            switch (evt)
            {
                case NPCMenu.Event.Enter:
                    if (!mFsm.IsInState((byte)States.Menu))
                        mFsm.ChangeState((byte)States.Menu);
                    break;
                case NPCMenu.Event.Talk:
                    if (!mFsm.IsInState((byte)States.Talk))
                        mFsm.ChangeState((byte)States.Talk);
                    break;
                case NPCMenu.Event.Quit:
                    mFsm.ChangeState((byte)States.GoodBye);
                    break;
            }
        }

        public virtual void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = IdleAnimation;
                    break;
            }
        }

        public virtual void StateMenu(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    break;

                case FSM.StateStep.Tick:
                    // Menu sets no animation on entry, so the current one plays out; after that,
                    // the blink animation is set each time the current one ends.
                    if (Animator.Finished)
                        Animator.CurrentAnimation = BlinkAnimation;
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public virtual void StateTalk(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = TalkAnimation;
                    mTimer = 0.0f;
                    break;

                case FSM.StateStep.Tick:
                    mTimer += deltaTime;
                    // With a deltaTime of 0.5 s, the seventh tick reaches exactly 3.5, which is
                    // not greater than TALK_TIME. The eighth tick reaches 4.0 and switches to
                    // Menu.
                    if (mTimer > TALK_TIME)
                        mFsm.ChangeState((byte)States.Menu);
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public virtual void StateGoodBye(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = GoodbyeAnimation;
                    break;

                case FSM.StateStep.Tick:
                    // Idle is entered only after the goodbye animation has finished.
                    if (Animator.Finished)
                        mFsm.ChangeState((byte)States.Idle);
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion
        #endregion
    }
}
