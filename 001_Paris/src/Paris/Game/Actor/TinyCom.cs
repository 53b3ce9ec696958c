/*
 * Runs a two-form boss built from a wall of 28 by 12 small screens, four plugs and a door, which
 * moves between fight spots. In the first form, one plug appears, fires electric puffs and takes
 * the hits; the HP setter holds HP at 1 or more, and reaching 1 sends the boss to Transform, which
 * switches to the second form. In the second form, six parts are the targets, and the boss cycles
 * through Idle, PreviewNextBlock and Attack. Each cycle plays a pattern of stomp and missile
 * blocks from an easy or a hard table, chosen by how many parts are alive. Screen art comes from a
 * loaded AnimProject: each Animator frame holds a palette index per cell, mPaletteToAnim turns
 * that colour into the cell's own animation, and a helper scene object draws the wall. WritePacket
 * and ReadPacket move the form, pattern, block, timers, active plug and part links in one fixed
 * order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using System.IO;
using Paris.Engine.GameObject;
using System.Linq;
using Paris.Engine.System.Networking;
using Paris.Engine.Scene;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Damage;
using Paris.Game.Actor.Projectiles;
using Paris.System.FSM;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.System.Helper;
using Paris.AnimationData;
using System;

namespace Paris.Game.Actor
{
    public class TinyCom : Boss
    {
        /// <summary>
        /// Init and Reset add it to the scene as a separate object at UnderPlayfield priority; its
        /// Render does nothing but call TinyCom.RenderScreen.
        /// </summary>
        private class DummyClassForHax : GameObject2d
        {
            private TinyCom mForward;

            public DummyClassForHax(TinyCom forward)
            {
                mForward = forward;
            }

            public override PrioritySettings.Priority ObjectPriority
            {
                get { return PrioritySettings.Priority.UnderPlayfield; }
            }

            public override void Render()
            {
                mForward.RenderScreen();
            }
        }

        /// <summary>
        /// Content loaded in Init. Animations hold per-frame screen maps whose Name matches a
        /// Tinycom_screenAnimList name, ignoring case, and Palette turns a map byte into a Color.
        /// </summary>
        public class AnimProject
        {
            public List<Animation> Animations;
            public List<Color> Palette;

            public AnimProject() { }
        }

        /// <summary>
        /// Used as a key in mPaletteToAnim. The default struct equality compares all four channels,
        /// so two colours that differ only in alpha are different keys. The constructor takes alpha
        /// first.
        /// </summary>
        public struct Color
        {
            public byte A, R, G, B;

            public Color(byte a, byte r, byte g, byte b)
            {
                A = a;
                B = b;
                G = g;
                R = r;
            }
        }
        public struct Animation
        {
            public string Name;
            public List<Frame> Frames;
        }
        public struct Frame
        {
            public float Duration;
            /// <summary>
            /// Indexed [column, row] by a screen's grid position; each byte is an index into
            /// AnimProject.Palette.
            /// </summary>
            public byte[,] Data;
        }

        /// <summary>
        /// One cell of the screen wall. Every cell draws through the same boss Animator and reads
        /// one static clock, so all cells step their animations together.
        /// </summary>
        private class LittleScreen
        {
            public LittleScreen(Paris.Engine.Graphics.Animations.AnimatedObject2d baseObj, Point position)
            {
                mBaseObj = baseObj;
                Position = position;
            }

            /// <summary>
            /// Advances the shared clock by at most one GlobalFrame step per call, once more than
            /// 1/25 s has built up; the leftover stays in msTime. Example: 0.03 s then 0.02 s gives
            /// 0.05, which makes one step and carries 0.01.
            /// </summary>
            public static void Tick(float deltatime)
            {
                msTime += deltatime;
                if (msTime > (1f / 25f))
                {
                    msTime -= (1f / 25f);
                    ++GlobalFrame;
                }
            }

            private static float msTime = 0f;
            /// <summary>
            /// A byte, so it wraps back to 0 after 255.
            /// </summary>
            public static byte GlobalFrame { get; private set; }
            public AnimationData.Tinycom_screenAnimList Animation { get; set; }
            public Point Position { get; private set; }
            /// <summary>
            /// Example: GlobalFrame 37 on an 8-frame animation gives frame 5. A zero FrameCount
            /// would make this integer modulo throw.
            /// </summary>
            public int Frame { get { return GlobalFrame % FrameCount; } }
            /// <summary>
            /// Reads the frame count of this cell's current Animation from the shared base object's
            /// animation list.
            /// </summary>
            public int FrameCount { get { return mBaseObj.AnimationData.AnimationList[(int)Animation].frame.Count; } }

            private Engine.Graphics.Animations.AnimatedObject2d mBaseObj;
        }

        /// <summary>
        /// Values start at 8, after the base states, and AddStates registers them in this same
        /// order. Custom equals Count (13), the first free value for further states.
        /// </summary>
        protected enum TinyComStates
        {
            Hurt = 8,
            Transform,
            PreviewNextBlock,
            Attack,
            BlendScreenAnimation,
            Count,
            Custom = Count,
        };

        private abstract class AttackNode
        {
            /// <summary>
            /// How long the Attack state waits before firing this node, counted by mNodeTimer from
            /// the previous node. With zero, the node fires on the first tick it is reached.
            /// </summary>
            public virtual float Delay { get; set; }
        }
        private class StompNode : AttackNode
        {
            /// <summary>
            /// One flag per plug, in mPlugs and PLUG_OFFSET order: true stomps that plug and false
            /// retracts it.
            /// </summary>
            public bool[] StompPosition;
            public float Duration = DEFAULT_STOMP_DURATION;
        }
        private class MissileNode : AttackNode
        {
            /// <summary>
            /// MissileFromLeft picks the fight-zone edge the missile starts from and the sign of
            /// its speed; MissileHeight picks a row above Position, 48 units per row.
            /// </summary>
            public bool MissileFromLeft;
            public int MissileHeight;
        }
        
        /// <summary>
        /// Cast to int to index ATTACK_BLOCKS, so the entries there must stay in the same order as
        /// this enum.
        /// </summary>
        private enum AttackBlockTypes
        {
            Stomp1,
            Stomp2,
            Stomp3,
            Stomp4,
            Stomp5,
            Stomp6,
            Stomp7,
            Stomp8,
            Missile1,
            Missile2,
            Missile3,
            Missile4,
            Wait,
        }

        private class AttackBlock
        {
            public List<AttackNode> Nodes;
            /// <summary>
            /// The screen animation shown while this block is previewed, and set again when one of
            /// its stomp nodes fires.
            /// </summary>
            public Paris.AnimationData.Tinycom_screenAnimList Anim = Paris.AnimationData.Tinycom_screenAnimList.IndexAttack;
            /// <summary>
            /// Read by StateAttack as the wait before the block's first node.
            /// </summary>
            public float Delay = 0f; // How long should we wait before starting the next block?
        }

        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared timer that most state constructors reset; each state uses it for its own wait or
        /// timeout.
        /// </summary>
        protected float mTimer;

        //////////////////////////////
        // Define Constants
        //////////////////////////////
        static readonly float FIRSTFORM_ELECTRIC_PUFF_RAW_DMG = 12f;
        static readonly float FIRSTFORM_ELECTRIC_PUFF_ELM_DMG = 16f;

        static readonly float CLONING_PLUG_DMG_RAW = 16f;
        static readonly float CLONING_PLUG_DMG_ELM = 16f;

        static readonly float STOMP_PLUG_DMG_RAW = 32f;
        static readonly float STOMP_PLUG_DMG_ELM = 16f;

        /// <summary>
        /// Negative, so both Left + offset and Right - offset place a missile 44 units outside the
        /// fight zone.
        /// </summary>
        static readonly float MISSILE_OFFSET = -44f;
        static readonly float MISSILE_HEIGHT_DISTANCE = 48f;
        static readonly float MISSILE_SPEED = 150f;
        static readonly float MISSILE_DMG_RAW = 16f;
        static readonly float MISSILE_DMG_ELM = 16f;

        /// <summary>
        /// Grid cells of the six parts inside the screen wall. They are scaled by a cell size and
        /// added to the ScreenRect corner; for example, (7, 3) at 16 units becomes (112, 48).
        /// </summary>
        static readonly Point[] PART_OFFSET = new Point[]
        {
            new Point(7, 3),
            new Point(9, 1),
            new Point(11, 3),
            new Point(15, 3),
            new Point(17, 1),
            new Point(19, 3),
        };

        /// <summary>
        /// X offsets of the four plugs from the boss position, indexed like mPlugs and
        /// StompPosition.
        /// </summary>
        static readonly Vector3[] PLUG_OFFSET = new Vector3[]
        {
            new Vector3(-170, 0, 0),
            new Vector3(-058, 0, 0),
            new Vector3(054, 0, 0),
            new Vector3(166, 0, 0),
        };

        static readonly float DEFAULT_WAIT_NODE = 2.0f;
        static readonly float DEFAULT_STOMP_DURATION = 0.75f;
        static readonly float DEFAULT_MISSILE_DELAY = 0.65f;

        /// <summary>
        /// Each stomp block holds one node. Each missile block holds four nodes, fired one per tick
        /// unless a node sets a Delay. The Wait block keeps the default IndexAttack Anim and has no
        /// nodes, so it only adds its 2 s block delay.
        /// </summary>
        private static readonly AttackBlock[] ATTACK_BLOCKS = new AttackBlock[]
        {
            // Stomps
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack01,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ false, true,  true,  true  } }}

            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack02,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ true,  false,  true,  true  } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack03,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ true,  true,  false, true  } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack04,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ true,  true,  true,  false } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack05,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ true,  false, false, true  } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack06,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ false, true,  true,  false } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack07,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ false, true , false, true  } }}
            },
            new AttackBlock() {
                Anim = AnimationData.Tinycom_screenAnimList.IndexStompingattack08,
                Nodes = new List<AttackNode>(){ new StompNode(){ StompPosition = new bool[]{ true,  false, true,  false } }}
            },

            // Missiles
            new AttackBlock() {
                Anim = Paris.AnimationData.Tinycom_screenAnimList.IndexMissileattack01,
                Nodes = new List<AttackNode>()
                {
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 3 },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 2 },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 1 },
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 0 }
                }
            },
            new AttackBlock() {
                Anim = Paris.AnimationData.Tinycom_screenAnimList.IndexMissileattack02,
                Nodes = new List<AttackNode>()
                {
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 3 },
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 2 },
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 1 },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 0 }
                }
            },
            new AttackBlock() {
                Anim = Paris.AnimationData.Tinycom_screenAnimList.IndexMissileattack03,
                Nodes = new List<AttackNode>()
                {
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 0 },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 1, Delay = DEFAULT_MISSILE_DELAY },
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 2, Delay = DEFAULT_MISSILE_DELAY },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 3, Delay = DEFAULT_MISSILE_DELAY }
                }
            },
            new AttackBlock() {
                Anim = Paris.AnimationData.Tinycom_screenAnimList.IndexMissileattack04,
                Nodes = new List<AttackNode>()
                {
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 0 },
                    new MissileNode() { MissileFromLeft = false,  MissileHeight = 1, Delay = DEFAULT_MISSILE_DELAY },
                    new MissileNode() { MissileFromLeft = false, MissileHeight = 2, Delay = DEFAULT_MISSILE_DELAY },
                    new MissileNode() { MissileFromLeft = true,  MissileHeight = 3, Delay = DEFAULT_MISSILE_DELAY }
                }
            },
            new AttackBlock() {
                Delay = DEFAULT_WAIT_NODE,
                Nodes = new List<AttackNode>() // Wait block
            }
        };

        /// <summary>
        /// Used while more than three parts are alive. Each row is one pattern: a sequence of
        /// AttackBlockTypes that are previewed and then executed in order.
        /// </summary>
        private static readonly AttackBlockTypes[][] ATTACK_PATTERNS_EASY = new AttackBlockTypes[][]
        {
            new AttackBlockTypes[] { AttackBlockTypes.Stomp5, AttackBlockTypes.Missile4 },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp6, AttackBlockTypes.Missile3 },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp7, AttackBlockTypes.Missile2 },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp8, AttackBlockTypes.Missile1 },

            new AttackBlockTypes[] { AttackBlockTypes.Stomp6, AttackBlockTypes.Wait, AttackBlockTypes.Stomp5, AttackBlockTypes.Wait },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp8, AttackBlockTypes.Wait, AttackBlockTypes.Stomp7, AttackBlockTypes.Wait },

            new AttackBlockTypes[] { AttackBlockTypes.Missile4, AttackBlockTypes.Missile3 },
            new AttackBlockTypes[] { AttackBlockTypes.Missile4, AttackBlockTypes.Missile1 },
        };

        /// <summary>
        /// Used once three or fewer parts are alive.
        /// </summary>
        private static readonly AttackBlockTypes[][] ATTACK_PATTERNS_HARD = new AttackBlockTypes[][]
        {
            new AttackBlockTypes[] { AttackBlockTypes.Stomp1, AttackBlockTypes.Wait, AttackBlockTypes.Stomp2, AttackBlockTypes.Wait, AttackBlockTypes.Stomp3, AttackBlockTypes.Wait, AttackBlockTypes.Stomp4, AttackBlockTypes.Wait },

            new AttackBlockTypes[] { AttackBlockTypes.Stomp1, AttackBlockTypes.Missile4 },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp4, AttackBlockTypes.Missile4 },

            new AttackBlockTypes[] { AttackBlockTypes.Missile2, AttackBlockTypes.Wait, AttackBlockTypes.Missile4, AttackBlockTypes.Missile3 },

            new AttackBlockTypes[] { AttackBlockTypes.Stomp2, AttackBlockTypes.Missile2 },
            new AttackBlockTypes[] { AttackBlockTypes.Stomp3, AttackBlockTypes.Missile3 },

            new AttackBlockTypes[] { AttackBlockTypes.Stomp5, AttackBlockTypes.Wait, AttackBlockTypes.Stomp2, AttackBlockTypes.Wait, AttackBlockTypes.Stomp3, AttackBlockTypes.Missile4 },
        };

        #region Members

        /// <summary>
        /// True only in the editor after Reset; StateEnter2F turns it on, and RenderScreen draws
        /// nothing while it is false.
        /// </summary>
        private bool mScreensVisible = false;

        private bool mFirstForm;

        /// <summary>
        /// Passed through AdjustMaxHPForMultiplayer when the six parts are spawned.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [DisplayName("Screen Part HP")]
        [Description("HP for each screen in the second form.")]
        public int PartMaxHP { get; set; }

        private DummyClassForHax mDummy;
        private MegaBigExplosionFX mExplosionFX;

        /// <summary>
        /// 28 columns by 12 rows, each cell 16 units square inside ScreenRect.
        /// </summary>
        private LittleScreen[,] mScreens = new LittleScreen[28, 12];
        private Engine.Graphics.Animations.AnimatedObject2d mDoor = new Engine.Graphics.Animations.AnimatedObject2d();
        /// <summary>
        /// Alternate spots plus the initial position; Reset rebuilds it, and FightSpots also
        /// rebuilds it in the editor.
        /// </summary>
        private List<Vector2> mAllSpots = new List<Vector2>();
        private List<TinyComPart> mParts = new List<TinyComPart>();
        /// <summary>
        /// Cleared at each block preview. The last attack block waits until none of these missiles
        /// is still active.
        /// </summary>
        private List<TinyComMissile> mSpawnedMissiles = new List<TinyComMissile>();
        private List<TinyComPlug> mPlugs = new List<TinyComPlug>();
        /// <summary>
        /// The plug the first form appears from, shoots from and is hit through. StateWaitToEnter
        /// chooses it, ReadPacket can set it, and the damage, hit box and homing members all read
        /// it.
        /// </summary>
        private TinyComPlug mPlug;
        private AnimProject mScreenAnimationData = new AnimProject();
        private Dictionary<Color, AnimationData.Tinycom_screenAnimList> mPaletteToAnim = new Dictionary<Color, AnimationData.Tinycom_screenAnimList>();

        private bool mIsIntroDone = false;

        /// <summary>
        /// Target animation for StateBlendScreenAnimation; after the blend, the Destructor step
        /// makes it the Animator's animation.
        /// </summary>
        private AnimationData.Tinycom_screenAnimList mNextAnimationBlend = AnimationData.Tinycom_screenAnimList.IndexAttack;
        private float mBlendTimer = 0f;
        /// <summary>
        /// Width of the outer band of screens that the blend may change; it grows by one on each
        /// blend step.
        /// </summary>
        private int mBlendRange = 0;

        /// <summary>
        /// Time since the last node fired, compared against the current node's Delay.
        /// </summary>
        private float mNodeTimer = 0f;
        /// <summary>
        /// Raw block index. It can run past the end of the pattern, so reads go through
        /// CurrentAttackBlock, which clamps it.
        /// </summary>
        private int mCurrentAttackBlock = 0;
        private int mCurrentNode = 0;

        private int mAttackPattern = 0;

        /// <summary>
        /// The scene's floor animation with the matching set path, found in Init, or null when
        /// there is none; it is drawn under each other fight spot.
        /// </summary>
        private Engine.Graphics.Animations.AnimatedObject2d mFloorPart;

        private Game.Actor.GameCutscene.Cutscene mGameCutscene;
        #endregion

        private AttackBlockTypes[][] GetPatterns()
        {
            // Picks the easy table while four to six parts are alive and the hard table at three
            // or fewer, so the same indices can name different rows as parts die.
            return (PartsAlive > 3) ? (ATTACK_PATTERNS_EASY) : (ATTACK_PATTERNS_HARD);
        }

        #region Temp accessors
        private AttackBlock GetCurrentBlock()
        {
            // Both indices are clamped. For example, mAttackPattern 8 against the 7-row hard table
            // reads row 6.
            AttackBlockTypes[][] pattern = GetPatterns();

            AttackBlockTypes[] pat = pattern[CurrentAttackPattern];
            AttackBlockTypes atbt = pat[CurrentAttackBlock];
            return ATTACK_BLOCKS[(int)atbt];
        }

        private bool IsWaitBlock()
        {
            AttackBlockTypes[][] pattern = GetPatterns();

            AttackBlockTypes[] pat = pattern[CurrentAttackPattern];
            return (pat[CurrentAttackBlock] == AttackBlockTypes.Wait);
        }

        private AttackNode GetCurrentNode()
        {
            AttackBlock block = GetCurrentBlock();

            // Null once every node of the block has fired; StateAttack reads that null as the
            // signal to move to the next block.
            return (mCurrentNode < block.Nodes.Count) ? (block.Nodes[mCurrentNode]) : null;
        }

        private float GetCurrentDelay()
        {
            return GetCurrentBlock().Delay;
        }

        private int GetBlockCount()
        {
            AttackBlockTypes[][] pattern = GetPatterns();

            return pattern[CurrentAttackPattern].Length;
        }

        private bool IsLastBlock()
        {
            AttackBlockTypes[][] pattern = GetPatterns();

            // Compares the raw, unclamped index, so it is also true past the end. Example: with 4
            // blocks, indices 3 and 4 both count as last.
            return mCurrentAttackBlock >= pattern[CurrentAttackPattern].Length - 1;
        }

        public override string BossMusicTrackName
        {
            get { return "14_Tiny_Computer"; }
        }


        protected override bool IsBig { get { return true; } }
        public override bool DisapearOnDeath { get { return false; } }
        public override bool HasDynamicBoxes { get { return true; } }

        /// <summary>
        /// Keeps reads inside the table chosen now, because the table can change between two calls
        /// when parts die.
        /// </summary>
        private int CurrentAttackPattern { get { AttackBlockTypes[][] pattern = GetPatterns(); return ParisMath.Clamp(mAttackPattern, 0, pattern.Length - 1); } }
        /// <summary>
        /// Clamps against the length of the pattern row chosen now.
        /// </summary>
        private int CurrentAttackBlock { get { AttackBlockTypes[][] pattern = GetPatterns(); int CountBlock = pattern[CurrentAttackPattern].Length; return ParisMath.Clamp(mCurrentAttackBlock, 0, CountBlock - 1); } }
        #endregion

        /// <summary>
        /// Outside the editor and while in the first form, any value of 0 or less is stored as 1,
        /// so the boss cannot die there; StateIdle1F watches for HP &lt;= 1 to start the Transform.
        /// </summary>
        public override int HP { set { if (!Engine.Context.ContextManager.Singleton.EditorMode && mFirstForm && value <= 0) value = 1; base.HP = value; } }

        /// <summary>
        /// 28 × 16 by 12 × 16 gives 448 by 192, centred on Position.X, with its bottom edge 16
        /// above Position.Y. Example: Position (1000, 500) gives X = 776 and Y = 292.
        /// </summary>
        protected Rectangle ScreenRect
        {
            get
            {
                Rectangle rect = new Rectangle(0, 0, mScreens.GetLength(0) * 16, mScreens.GetLength(1) * 16);
                rect.X = (int)Position.X - rect.Width / 2;
                rect.Y = (int)Position.Y - rect.Height - 16;
                return rect;
            }
        }

        private IEnumerable<Vector2> FightSpots
        {
            get
            {
                // In the editor the list is rebuilt on every read from AlternateSpots and
                // Position2D, so edited spots show up at once; in play it keeps the list Reset
                // built.
                if (Engine.Context.ContextManager.Singleton.EditorMode)
                {
                    mAllSpots = AlternateSpots.Select(p => p.Vector).ToList();
                    mAllSpots.Add(Position2D);
                }
                return mAllSpots;
            }
        }

        private int PartsAlive
        {
            get
            {
                int count = 0;
                // Counts the parts that are not dead. The list is empty until parts are spawned or
                // read from a packet, so the count is 0 before then.
                for (int i = 0; i < mParts.Count; ++i) if (!mParts[i].IsDead) ++count;
                return count;
            }
        }

        public override Vector3 HomingTargetPosition
        {
            // Reads mPlug with no null check, so it needs a plug to have been chosen.
            get { return mPlug.GetVulnerabilityBox().Center.ToVector3(); }
        }

        public override bool IsValidHomingTarget
        {
            get
            {
                // Empty whenever mPlug is null or its animator is hidden, through
                // GetVulnerabilityBox.
                return !GetVulnerabilityBox().IsEmpty;
            }
        }

        protected override Vector2 RenderHPPosition
        {
            get
            {
                // In the first form, the HP bar sits 2 units above the plug's vulnerability box,
                // centred on it; in every other case it returns Vector2.Zero.
                if (mFirstForm && mPlug != null)
                {
                    Rectangle bb = mPlug.GetVulnerabilityBox();
                    return new Vector2(bb.Center.X, bb.Top - 2); 
                }

                return Vector2.Zero;
            }
        }

        public bool ShowParts { get; private set; }

        public override void Init()
        {
            // base.Init runs first, so Animator exists when the screen grid below is built.
            base.Init();

            // Registers the helper object that draws the screen wall at UnderPlayfield priority.
            mDummy = new DummyClassForHax(this);
            mDummy.Init();
            Scene2d.Active.AddGameObject(new Engine.Graphics.Playfield.GameObjectLayer.GameObjectData(mDummy));

            mDoor.AnimationSetPath = "2d\\Animations\\GameObjects\\Boss\\Tinycom\\Tinycom_Doors\\Tinycom_Doors";
            mDoor.Init();

            // Finds the first BasicAnimatedGameObject in the scene whose animator uses this set
            // path, or null.
            mFloorPart = Scene2d.Active.GetGameObjectsOfType<BasicAnimatedGameObject>().Select(x => x.Animator).FirstOrDefault(x => x.AnimationSetPath == "2d\\Animations\\Cutscene\\ArcCell\\Arccell");

            mGameCutscene = Scene2d.Active.GetGameObjectsOfType<GameCutscene.ComputerCrash>().FirstOrDefault();

            // Every cell shares the boss Animator and keeps only its own grid position.
            for (int i = 0; i < mScreens.GetLength(0); ++i) for (int j = 0; j < mScreens.GetLength(1); ++j) mScreens[i, j] = new LittleScreen(Animator, new Point(i, j));

            mScreenAnimationData = Engine.Context.ContextManager.Singleton.LoadContent<AnimProject>("2d\\Actor2d\\Boss\\TinyComExtraData");

            // Palette colours mapped to cell animations. Every colour found in the loaded palette
            // data must be a key here, or GetAnimationForScreen throws KeyNotFoundException.
            mPaletteToAnim.Add(new Color(255, 255, 187, 137), AnimationData.Tinycom_screenAnimList.Whiteredscreen);
            mPaletteToAnim.Add(new Color(255, 000, 000, 000), AnimationData.Tinycom_screenAnimList.Blackscreen);
            mPaletteToAnim.Add(new Color(255, 214, 069, 024), AnimationData.Tinycom_screenAnimList.Redscreen);
            mPaletteToAnim.Add(new Color(255, 032, 034, 044), AnimationData.Tinycom_screenAnimList.Blackscreen);
            mPaletteToAnim.Add(new Color(255, 035, 061, 104), AnimationData.Tinycom_screenAnimList.Bluescreen);
            mPaletteToAnim.Add(new Color(000, 255, 255, 255), AnimationData.Tinycom_screenAnimList.Blackscreen);

            mPaletteToAnim.Add(new Color(255, 106, 173, 204), AnimationData.Tinycom_screenAnimList.Smallnoise02);
            mPaletteToAnim.Add(new Color(255, 056, 092, 139), AnimationData.Tinycom_screenAnimList.Smallnoise04);
            mPaletteToAnim.Add(new Color(255, 070, 114, 161), AnimationData.Tinycom_screenAnimList.Smallnoise03);
            mPaletteToAnim.Add(new Color(255, 089, 146, 184), AnimationData.Tinycom_screenAnimList.Smallnoise01);
            mPaletteToAnim.Add(new Color(255, 159, 207, 216), AnimationData.Tinycom_screenAnimList.Whitebluescreen);

            // Pool sizes: 4 plugs, 6 parts, 10 missiles, 8 puffs and 32 debris pieces.
            MegaBigExplosionFX.AllocateInstances(1);

            GameObjectPoolManager.Singleton.AddPool(Game.Actor.DebrisFX.DEBRIS_PROJECT_PATH, 32);
            GameObjectPoolManager.Singleton.AddPool(Game.Actor.TinyComPlug.ACTOR_PROJECT, 4);
            GameObjectPoolManager.Singleton.AddPool(Game.Actor.TinyComPart.ACTOR_PROJECT, 6);
            GameObjectPoolManager.Singleton.AddPool("Bullets\\ElementalPuff", 8);
            GameObjectPoolManager.Singleton.AddPool(Game.Actor.Projectiles.TinyComMissile.TINYCOM_MISSILE_PROJECT, 10);

            UpdateViewZone(ViewDistance);

            // Moves the loot drop point 48 units left of the default pickup offset.
            m_dropLootOffset = ParisMath.Offset(Pickup.PICKUP_DROP_OFFSET, -48, 0);
        }

        public override void Uninit()
        {
            base.Uninit();

            mDoor.Uninit();
        }

        protected override void AddStates()
        {
            base.AddStates();

            // Registered in TinyComStates order, Hurt (8) through BlendScreenAnimation (12).
            m_fsm.AddState(new FSM.State(StateHurt));
            m_fsm.AddState(new FSM.State(StateTransform));
            m_fsm.AddState(new FSM.State(StatePreviewNextBlock));
            m_fsm.AddState(new FSM.State(StateAttack));
            m_fsm.AddState(new FSM.State(StateBlendScreenAnimation));
        }

        protected override void UpdatePriority()
        {
            base.UpdatePriority();

            // Keeps the cutscene object 0.001 below the boss's render priority.
            if (mGameCutscene != null) mGameCutscene.RenderPriority = GetRenderPriority() - 0.001f;
        }

        public override void Reset()
        {
            // Set before base.Reset, so the HP setter already holds HP at 1 or more for the first
            // form.
            mFirstForm = true;

            mPlugs.Clear();
            // Spawns a new set of four plugs, one at each PLUG_OFFSET, on every reset;
            // StateWaitToEnter and StateEnter2F later reposition them.
            for (int i = 0; i < 4; ++i)
            {
                TinyComPlug plug = TinyComPlug.Spawn(this, Position + PLUG_OFFSET[i]);
                mPlugs.Add(plug);
            }

            base.Reset();

            // Adds the screen-wall helper back if it is no longer in the scene's object list, then
            // runs its Init again.
            if (!Scene2d.Active.GameObject2dList.Any(x => x.m_gameObject == mDummy))
            {
                mDummy.Init();
                Scene2d.Active.AddGameObject(new Engine.Graphics.Playfield.GameObjectLayer.GameObjectData(mDummy));
            }

            Animator.CurrentAnimation = (int)Paris.AnimationData.Tinycom_screenAnimList.IndexStartup;

            mDoor.Reset();
            mDoor.Visible = true;

            mIsIntroDone = false;

            // Every cell starts on Bluescreen until an animation frame remaps it.
            foreach (LittleScreen screen in mScreens)
            {
                screen.Animation = Paris.AnimationData.Tinycom_screenAnimList.Bluescreen;
            }

            mAllSpots = AlternateSpots.Select(p => p.Vector).ToList();
            mAllSpots.Add(InitialPosition.ToVector2());

            // The wall stays hidden in play until the second form opens the door.
            mScreensVisible = Engine.Context.ContextManager.Singleton.EditorMode;
            ShowParts = false;

            // Equal to the table length, which lies at or past the end of the table chosen now.
            // Reads are clamped, and SelectAttackPattern's retry loop only rejects this exact
            // value.
            mAttackPattern = GetPatterns().Length;

            // Parts are spawned again in StateWaitToEnter's Destructor on the host.
            mParts.Clear();

            if (mGameCutscene != null) mGameCutscene.Position = Position;

            Animator.Visible = false;

            mTimer = 0f;

        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);

            // Remaps all cells only when the Animator has just reached a new frame and the
            // animation has more than one frame; a one-frame animation is mapped once by whoever
            // sets it.
            if (Animator.HasJustChangedFrame && Animator.CurrentAnimationFrameCount > 1)
            {
                UpdateLittleScreenAnimations();
            }

            // Runs every tick, so the cells keep animating between remaps.
            LittleScreen.Tick(deltaTime);
        }

        private void UpdateLittleScreenAnimations()
        {
            // Looks up the map for the Animator's current animation and frame; when no animation
            // with that name exists, no cell changes.
            Frame? newFrame = GetFrameData((AnimationData.Tinycom_screenAnimList)Animator.CurrentAnimation, Animator.CurrentFrameID);
            if (newFrame != null)
            {
                for (int i = 0; i < mScreens.GetLength(0); ++i) for (int j = 0; j < mScreens.GetLength(1); ++j)
                    {
                        LittleScreen cur = mScreens[i, j];
                        cur.Animation = GetAnimationForScreen(cur.Position, (Frame)newFrame);
                    }
            }
        }

        private AnimationData.Tinycom_screenAnimList GetAnimationForScreen(Point pos, Frame frame)
        {
            // Map byte to palette colour to cell animation. Example: a byte of 2 reads Palette[2],
            // and mPaletteToAnim gives that colour's screen animation.
            Color c = mScreenAnimationData.Palette[(int)frame.Data[pos.X, pos.Y]];

            return mPaletteToAnim[c];
        }

        private Frame? GetFrameData(AnimationData.Tinycom_screenAnimList anim, int frameIdx)
        {
            // Matches the enum name against AnimProject names, ignoring case. An out-of-range
            // frameIdx makes the Frames list indexer throw.
            string animName = anim.ToString().ToLower();
            int animIndex = mScreenAnimationData.Animations.FindIndex(0, x => x.Name.ToLower() == animName);

            if (animIndex >= 0)
            {
                Frame newFrame = mScreenAnimationData.Animations[animIndex].Frames[frameIdx];
                return newFrame;
            }

            return null;
        }

        #region GameObject2d override
        public override Game.Data.GunRange GetGunRange()
        {
            return Game.Data.GunRange.Long;
        }
        public override Rectangle GetAttackBox()
        {
            // With no plug, or a hidden one, there is nothing to hit or be hit by.
            if (mPlug == null || !mPlug.Animator.Visible) return Rectangle.Empty;

            return mPlug.GetAttackBox();
        }
        public override Rectangle GetVulnerabilityBox()
        {
            if (mPlug == null || !mPlug.Animator.Visible) return Rectangle.Empty;

            return mPlug.GetVulnerabilityBox();
        }
        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // Each damage ID is handled once, and hits are ignored while dying.
            if (HitAlreadyProcessed(dmg.DamageID) || IsDying) return false;

            // Plug animations 0 and 4 ignore hits entirely, so the second form, which parks plugs
            // on 4, only reacts while a plug is playing another animation, such as during a stomp.
            if (mPlug != null && mPlug.Animator.CurrentAnimation != 0 && mPlug.Animator.CurrentAnimation != 4) //TinycomClonedplugIdle
            {
                Rectangle hitFromBox = hurtFrom.GetAttackBox();
                Rectangle plugBox = mPlug.GetVulnerabilityBox();

                // Only the first form takes damage, and only when the attack box overlaps the
                // plug's vulnerability box.
                if (mFirstForm && !plugBox.IsEmpty && hitFromBox.Intersects(plugBox))
                {
                    return base.DoDamage(hurtFrom, dmg);
                }
                
                // Any other hit on the plug's attack box is deflected back and reports no damage.
                if (hitFromBox.Intersects(mPlug.GetAttackBox()))
                {
                    DeflectDamage(hurtFrom, dmg);
                    return false;
                }

            }

            return false;
        }
        protected override void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);
            // Passes the hurt reaction on to the visible first-form plug as well.
            if (mFirstForm && mPlug != null && mPlug.Animator.Visible)
            {
                mPlug.DoHurt(i_dmg);
            }
        }
        /// <summary>
        /// Empty override: this class starts no zone damage.
        /// </summary>
        protected override void StartZoneDamage()
        {
        }
        #endregion
        public override void Render()
        {
            m_fsm.Render();

            RenderHP();

            // The spot the boss stands on now; in the editor, the live Position is used instead.
            Vector3 mExcept = ContextManager.Singleton.EditorMode ? Position : GetSpotPosition();

            // Render doors & screen
            float priority = GetRenderPriority() - 0.003f;

            // Door bounds come from frame 0 of animation 0, moved to the frame's own offset and
            // then to each spot for the visibility test.
            Engine.Graphics.Animations.AnimatedObject2dData.Frame doorFrame = mDoor.AnimationData.AnimationList[0].frame[0];
            Rectangle doorRect = doorFrame.rect;
            doorRect.X = (int)doorFrame.pos.X;
            doorRect.Y = (int)doorFrame.pos.Y;


            foreach (Vector2 spot in FightSpots)
            {
                // In the second form, the spot within 10 units (squared distance 100) of the
                // current one is skipped, because the state Render steps draw its door. In the
                // first form, every spot gets a door.
                if (!mFirstForm && Math.Abs((spot.ToVector3() - mExcept).LengthSquared()) < (10f * 10f)) { }
                else
                {
                    // The shared door animator is hidden or shown per spot, before each draw.
                    mDoor.Visible = (Scene2d.Active.IsVisibleOnScreen(doorRect.OffsetExt(spot)));

                    mDoor.Render(spot, GetRenderPriority(), 0, 0, 0, mDoor.HorizontalFlipped, mDoor.VerticalFlipped, mDoor.AnimColor);

                    if (mFloorPart != null)
                        mFloorPart.Render(ParisMath.Offset(spot, 0, 17), GetRenderPriority());

                    // Render plugs
                    for (int i = 0; i < 4; ++i)
                    {
                        TinyComPlug plug = mPlugs[i];
                        Vector3 offset = PLUG_OFFSET[i];
                        Vector2 shiftedPosition = spot + offset.ToVector2();
                        // Draws the four live plugs' current frames again at every other spot,
                        // only outside the editor and only when on screen.
                        if (!Engine.Context.ContextManager.Singleton.EditorMode && Engine.Scene.Scene2d.Active.IsVisibleOnScreen(plug.Animator.GetCurrentFrameRect(false).OffsetExt(shiftedPosition)))
                            plug.Animator.Render(shiftedPosition, priority, 0, 0, 0, false, false, Microsoft.Xna.Framework.Color.White);
                    }

                }
            }
        }

        public void RenderScreen()
        {
            // Records whether the wall is on screen; in StateDead, the black screen is also gated
            // on this flag.
            Animator.Visible = Scene2d.Active.IsVisibleOnScreen(ScreenRect);

            if (mScreensVisible && Animator.Visible)
            {
                Rectangle rect = ScreenRect;
                float priority = PrioritySettings.GetRenderPriority(PrioritySettings.Priority.UnderPlayfield);

                // 336 draws per frame: the shared Animator is moved to each 16-unit cell and drawn
                // with that cell's animation and frame. Afterwards, it stays at the last cell's
                // position.
                for (int k = 0; k < mScreens.GetLength(0); ++k)
                {
                    int x = rect.X + k * 16;
                    for (int l = 0; l < mScreens.GetLength(1); ++l)
                    {
                        int y = rect.Y + l * 16;
                        LittleScreen cur = mScreens[k, l];

                        Animator.SetPosition(new Vector2(x, y));
                        Animator.Render(priority, (int)cur.Animation, cur.Frame);
                    }
                }
            }
        }

        public override Rectangle GetVisibilityZone()
        {

            Engine.Graphics.Animations.AnimatedObject2dData.Frame doorFrame = mDoor.CurrentFrame;
            // The door's current frame, offset from Position, serves as the visibility zone.
            Rectangle doorVisibility = new Rectangle((int)(Position.X + doorFrame.pos.X), (int)(Position.Y + doorFrame.pos.Y), doorFrame.rect.Width, doorFrame.rect.Height);

            return doorVisibility;
        }
        public override Rectangle GetSelectionZone() { return ScreenRect; }

        public void ScreenDestroyed()
        {
            // Queues Hurt at most once: nothing is added while Hurt is running or is already the
            // next state.
            if (!m_fsm.IsInState((byte)TinyComStates.Hurt) && GetNextState() != (States)TinyComStates.Hurt)
                InsertNextState((byte)TinyComStates.Hurt);
        }

        private bool StartAnimationBlend(AnimationData.Tinycom_screenAnimList nextAnim)
        {
            // Starts a blend only when the target differs from the current animation. The return
            // value tells the caller that the state has changed and that it should stop.
            if (Animator.CurrentAnimation != (int)nextAnim)
            {
                mNextAnimationBlend = nextAnim;
                m_fsm.ChangeState((byte)TinyComStates.BlendScreenAnimation);

                return true;
            }
            return false;
        }

        private void SelectAttackPattern()
        {
            // Draws random rows until one differs from the current pattern, then restarts at block
            // 0. The loop never ends if the table has one row equal to mAttackPattern.
            int prevAttackPattern;
            do
            {
                prevAttackPattern = (int)GetRandom()%GetPatterns().Length;
            } while (prevAttackPattern == mAttackPattern);

            mAttackPattern = (int)prevAttackPattern;
            mCurrentAttackBlock = 0;
        }

        public override bool CanNetworkChangeToState(byte i_newState)
        {
            // While Hurt, network changes are accepted only to PreviewNextBlock or Dead, the two
            // states Hurt leaves to on its own.
            if (m_fsm.IsInState((byte)TinyComStates.Hurt))
                return i_newState == (byte)TinyComStates.PreviewNextBlock || i_newState == (byte)States.Dead;

            return true;
        }

        #region Serialization
        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);

            // Field order here must match ReadPacket. Pattern and block are written as single
            // bytes, so values above 255 are truncated.
            writer.Write(mFirstForm);
            writer.Write((byte)mAttackPattern);
            writer.Write((byte)mCurrentAttackBlock);
            writer.Write(mNodeTimer);
            writer.Write(mTimer);

            // No active plug gives -1, which the byte cast turns into 0xFF; ReadPacket reads 0xFF
            // back as null.
            int plugIndex = mPlugs.IndexOf(mPlug);
            writer.Write((byte)plugIndex);

            // The plug count is not sent; the reader assumes the same number of plugs, in the same
            // order.
            for (int i = 0; i < mPlugs.Count; ++i)
            {
                TinyComPlug plug = mPlugs[i];
                plug.WritePacket(writer);
            }

            Helpers.WriteObjectLinks(writer, mParts);
        }
        public override bool ReadPacket(BinaryReader reader)
        {
            bool f = base.ReadPacket(reader);

            mFirstForm = reader.ReadBoolean();
            mAttackPattern = reader.ReadByte();
            mCurrentAttackBlock = reader.ReadByte();
            mNodeTimer = reader.ReadSingle();
            mTimer = reader.ReadSingle();

            int plugIndex = reader.ReadByte();
            // Reads back the plug index; 0xFF means null, and any other value must be a valid
            // index into mPlugs.
            if (plugIndex != 0xFF) mPlug = mPlugs[plugIndex]; else mPlug = null;
            for (int i = 0; i < mPlugs.Count; ++i)
            {
                TinyComPlug plug = mPlugs[i];
                plug.ReadPacket(reader);
            }

            // Replaces the parts list with the linked objects; StateEnter2F needs six entries
            // here.
            mParts = Helpers.ReadObjectLinks<TinyComPart>(reader);

            return f;
        }
        #endregion

        #region States
        //////////////////////////////
        // STATES
        //////////////////////////////
        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            // Runs before the boss enters. It hides the door contents, refills HP, picks the
            // first-form plug, and on the host spawns the six parts as it leaves.
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mDoor.CurrentAnimation = 0;
                    mDisplayHPWithAnalyser = false;
                    BodyComponent.Enabled = false;
                    HP = MaxHP;

                    StopZoneDamage();
                    // Picks the first-form plug from mPlugs by a random offset from index 1.
                    mPlug = mPlugs[1 + (int)GetRandom() % 2];

                    if (!ContextManager.Singleton.EditorMode)
                    {
                        // Outside the editor, each plug is disabled, placed at its offset and
                        // reset to animation 0, which DoDamage ignores.
                        for (int i = 0; i < 4; ++i)
                        {
                            // Dont render plugs
                            mPlugs[i].BodyComponent.Enabled = false;
                            mPlugs[i].Position = Position + PLUG_OFFSET[i];
                            mPlugs[i].Animator.CurrentAnimation = 0;
                        }
                    }
                    break;

                case FSM.StateStep.Tick:
                    mDoor.Tick(deltaTime);

                    base.StateWaitToEnter(stateStep, deltaTime);
                    break;
                case FSM.StateStep.Render:
                    mDoor.Visible = IsVisibleOnScreen;
                    mDoor.SetPosition(Position);
                    mDoor.Render(GetRenderPriority());
                    break;
                case FSM.StateStep.Destructor:
                    // Only the host spawns parts; clients get them through ReadPacket's object
                    // links.
                    if (NetworkManagerBase.Singleton.IsHost)
                    {
                        for (int i = 0; i < 6; ++i)
                        {
                            // Places parts on an 18-unit grid from the ScreenRect corner;
                            // StateEnter2F later moves them to a 16-unit grid.
                            Vector3 pos = new Vector3(PART_OFFSET[i].X * 18, PART_OFFSET[i].Y * 18, 0);
                            pos.X += ScreenRect.X;
                            pos.Y += ScreenRect.Y;
                            TinyComPart part = TinyComPart.Spawn(pos, AdjustMaxHPForMultiplayer(PartMaxHP), this, i);

                            mParts.Add(part);
                        }
                        foreach (TinyComPart part in mParts) part.HP = part.MaxHP;
                    }
                    break;
                default:
                    break;
            }
        }

        public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
        {
            // The same FSM states run different code per form; StateTransform clears mFirstForm to
            // switch over.
            if (mFirstForm) StateEnter1F(stateStep, deltaTime);
            else StateEnter2F(stateStep, deltaTime);
        }

        public override void StateExit(FSM.StateStep stateStep, float deltaTime)
        {
            if (mFirstForm) StateExit1F(stateStep, deltaTime);
            else StateExit2F(stateStep, deltaTime);
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            if (mFirstForm) StateIdle1F(stateStep, deltaTime);
            else StateIdle2F(stateStep, deltaTime);
        }

        public void StateEnter1F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Existing comment names animation 1; Idle follows once it finishes.
                    mPlug.Animator.CurrentAnimation = 1; //TinycomCloningplugAppears
                    BodyComponent.Enabled = true;
                    // A fixed DamageID of Int32.MinValue is given to the body attack info.
                    m_attackBoxDmgInfo = new MKDamageInfo(this, CLONING_PLUG_DMG_RAW, CLONING_PLUG_DMG_ELM, BodyElementalDamageType)
                    {
                        DamageID = Int32.MinValue
                    };
                    break;

                case FSM.StateStep.Tick:
                    if (mPlug.Animator.Finished)
                    {
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;
                case FSM.StateStep.Render:
                    break;
            }
        }

        public void StateExit1F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Hides the HP readout while the plug plays its leaving animation (3).
                    mDisplayHPWithAnalyser = false;
                    mPlug.Animator.CurrentAnimation = 3; //TinycomCloningplugLeaving
                    break;

                case FSM.StateStep.Tick:
                    if (mPlug.Animator.Finished)
                    {
                        // Once the plug has left, the boss moves to another spot and enters again,
                        // still in the first form and with the same mPlug.
                        FindOtherSpot();
                        Position = GetSpotPosition();
                        m_fsm.ChangeState((byte)BossStates.Enter);
                    }
                    break;
                case FSM.StateStep.Render:
                    break;
                default:
                    break;
            }
        }

        public void StateIdle1F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mTimer = 0f;

                    // Shows HP through the analyser only while the first form idles.
                    mDisplayHPWithAnalyser = true;

                    if (mPlug != null)
                    {
                        mPlug.Animator.CurrentAnimation = 2; //TinycomCloningplugIdle
                    }
                    break;
                case FSM.StateStep.Tick:
                    // Because the HP setter stops at 1 in the first form, HP reaching 1 is the
                    // defeat signal and starts Transform.
                    mTimer += deltaTime;

                    // Check if first form is beaten
                    if (HP <= 1)
                    {
                        m_fsm.ChangeState((byte)TinyComStates.Transform);
                    }

                    // Shoots at most once per 1.2 s, and only on a frame change of the plug
                    // animation, so the real gap can be a little longer.
                    if (mPlug.Animator.HasJustChangedFrame && mTimer >= 1.2f)
                    {
                        mTimer = 0f;
                        
                        // Spawn offsets for the two puffs. Normalised and scaled to 225, (-38,
                        // -32) gives a velocity near (-172, -145) and (48, -32) gives one near
                        // (187, -125).
                        Vector3[] offs = new Vector3[]
                        {
                            new Vector3(-38, -32, 0),
                            new Vector3(48, -32, 0),
                        };

                        MKDamageInfo dmg = new MKDamageInfo(this, FIRSTFORM_ELECTRIC_PUFF_RAW_DMG, FIRSTFORM_ELECTRIC_PUFF_ELM_DMG, ElementalType.Electrical, DamageType.Normal);

                        for (int i = 0; i < 2; ++i)
                        {
                            Vector3 vel = offs[i];
                            vel.Normalize();
                            vel *= 225;
                            // The position argument is offs[i] shifted by the plug's displacement
                            // from the boss Position.
                            ShootElementalPuff(offs[i] - Position + mPlug.Position2D.ToVector3(), vel, dmg);
                            // The second puff gets a new MKDamageInfo built from the first instead
                            // of sharing the same instance.
                            dmg = new MKDamageInfo(dmg);
                        }

                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.BossChargeBegin);
                    }
                    break;
                case FSM.StateStep.Render:
                    break;
                default:
                    break;
            }
        }

        public void StateTransform(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Rectangle pbox = mPlug.GetVulnerabilityBox();
                    // A 3-second explosion over the plug's box, drawn at the plug's priority.
                    mExplosionFX = MegaBigExplosionFX.SpawnWithTimer(pbox, 3f, BigExplosionFX.Patterns.EliminatorDeath);
                    mExplosionFX.RenderPriority = mPlug.GetRenderPriority();

                    mDisplayHPWithAnalyser = false;
                    mTimer = 0f;
                    break;
                case FSM.StateStep.Tick:
                    // Steps on the plug's animation: any other animation waits for the explosion
                    // to end; Destroyed plays and then waits 3 s; a DestroyedIdle plug restarts
                    // that animation every 2 s.
                    switch ((AnimationData.Tinycom_plugAnimList)mPlug.Animator.CurrentAnimation)
                    {
                        case AnimationData.Tinycom_plugAnimList.TinycomCloningplugDestroyedIdle:
                            mTimer += deltaTime;
                            if (mTimer > 2.0f)
                            {
                                mTimer = 0f;
                                mPlug.Animator.CurrentAnimation = (int)AnimationData.Tinycom_plugAnimList.TinycomCloningplugDestroyedIdle;
                            }
                            break;
                        case AnimationData.Tinycom_plugAnimList.TinycomCloningplugDestroyed:
                            if (mPlug.Animator.Finished)
                            {
                                mTimer += deltaTime;
                                if (mTimer > 3.0f)
                                {
                                    // Clears mFirstForm first, so HP = MaxHP is no longer held by
                                    // the first-form rule, and Enter then runs StateEnter2F.
                                    mFirstForm = false;
                                    HP = MaxHP;
                                    m_fsm.ChangeState((byte)BossStates.Enter);
                                }
                            }
                            break;
                        default:
                            if (!mExplosionFX.Active)
                            {
                                // Switches the plug to Destroyed and throws 32 metal and 32 glass
                                // debris pieces in all directions, upward-biased by -UnitY.
                                mPlug.Animator.CurrentAnimation = (int)AnimationData.Tinycom_plugAnimList.TinycomCloningplugDestroyed;
                                Rectangle plugBox = mPlug.GetVulnerabilityBox();
                                DebrisFX.Spawn(DebrisFX.Materials.Metal, 32, 500, plugBox, -Vector3.UnitY, (float)(Math.PI * 2.0));
                                DebrisFX.Spawn(DebrisFX.Materials.Glass, 32, 500, plugBox, -Vector3.UnitY, (float)(Math.PI * 2.0));
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Render:
                    break;
            }
        }

        public void StateEnter2F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Door animation 1 opens; the screen wall becomes visible from here on.
                    mDoor.CurrentAnimation = 1;
                    mScreensVisible = true;
                    mTimer = 0f;

                    // Every plug is enabled and parked on animation 4, which DoDamage ignores.
                    for (int i = 0; i < 4; ++i)
                    {
                        mPlugs[i].BodyComponent.Enabled = true;
                        mPlugs[i].Position = Position + PLUG_OFFSET[i];
                        mPlugs[i].Animator.CurrentAnimation = 4;
                    }

                    // The first entry plays IndexStartup; later entries, once mIsIntroDone is set,
                    // start straight on IndexIdle.
                    Animator.CurrentAnimation = (mIsIntroDone) ? ((int)Paris.AnimationData.Tinycom_screenAnimList.IndexIdle) :
                        ((int)Paris.AnimationData.Tinycom_screenAnimList.IndexStartup);
                    UpdateLittleScreenAnimations();

                    ShowParts = false;

                    // Move parts to their locations
                    for (int i = 0; i < 6; ++i)
                    {
                        // Aligns the six parts to the 16-unit screen cells. This indexes
                        // mParts[0..5], so it needs six parts in the list.
                        Vector3 pos = new Vector3(PART_OFFSET[i].X * 16, PART_OFFSET[i].Y * 16, 0);
                        pos.X += ScreenRect.X;
                        pos.Y += ScreenRect.Y;
                        mParts[i].Position = pos;
                    }
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.TinyComDoorOpen);
                    break;
                case FSM.StateStep.Tick:
                    {
                        mDoor.Tick(deltaTime);
                        // Nothing advances until the door animation has finished.
                        if (mDoor.Finished)
                        {
                            // Startup is held for 1 s after the door opens, then switches to
                            // IndexOff. When an animation other than Startup finishes, the wall
                            // goes to IndexIdle and the boss to Idle.
                            if(Animator.CurrentAnimation == (int)AnimationData.Tinycom_screenAnimList.IndexStartup)
                            {
                                mTimer += deltaTime;
                                if(mTimer > 1.0f)
                                {
                                    Animator.CurrentAnimation = (int)AnimationData.Tinycom_screenAnimList.IndexOff;
                                    UpdateLittleScreenAnimations();
                                }
                            }
                            else if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)AnimationData.Tinycom_screenAnimList.IndexIdle;
                                UpdateLittleScreenAnimations();
                                m_fsm.ChangeState((byte)States.Idle);
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {
                        mDoor.Visible = IsVisibleOnScreen;
                        mDoor.SetPosition(Position);
                        mDoor.Render(GetRenderPriority());
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Marks the intro as played and starts the escape countdown from EscapeDelay.
                    mIsIntroDone = true;
                    m_fEscapeTimer = EscapeDelay;
                    base.StateEnter(stateStep, deltaTime);
                    break;
            }
        }

        public void StateExit2F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        base.StateExit(stateStep, deltaTime);
                        // Every later stay uses an EscapeDelay of 165, set as the door starts
                        // closing (animation 2).
                        EscapeDelay = 165f;
                        mDoor.CurrentAnimation = 2;
                        ShowParts = false;

                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.TinyComDoorClose);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        mDoor.Tick(deltaTime);
                        if (mDoor.Finished)
                        {
                            // After the door closes, the boss moves to another spot, takes the
                            // cutscene object with it, and enters again.
                            FindOtherSpot();
                            Position = GetSpotPosition();
                            if (mGameCutscene != null) mGameCutscene.Position = Position;
                            
                            m_fsm.ChangeState((byte)BossStates.Enter);
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {
                        mDoor.Visible = IsVisibleOnScreen;
                        mDoor.SetPosition(Position);
                        mDoor.Render(GetRenderPriority() - 0.001f);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    base.StateExit(stateStep, deltaTime);
                    break;
                default:
                    break;
            }
        }

        public void StateIdle2F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // If the wall is not yet on IndexIdle, the constructor stops here and the
                    // blend runs first. The blend returns to Idle, and this constructor then
                    // finishes with the plug, parts and pattern setup.
                    if (StartAnimationBlend(AnimationData.Tinycom_screenAnimList.IndexIdle))
                        return;

                    mPlug.Animator.CurrentAnimation = 4; //TinycomClonedplugIdle
                    ShowParts = true;

                    // Each Idle entry picks a new pattern, different from the previous one.
                    SelectAttackPattern();
                    break;
                case FSM.StateStep.Tick:

                    // A Hurt queued by ScreenDestroyed is taken at once.
                    if (GetNextState() == (States)TinyComStates.Hurt)
                    {
                        GotoNextState();
                    }

                    // Check escape condition
                    if (m_fEscapeTimer <= 0)
                    {
                        // Check if we have alternate spots
                        if (HasAlternateSpots)
                        {
                            m_fsm.ChangeState((byte)BossStates.Exit);
                        }
                    }

                    mTimer += deltaTime;
                    // After 5 s of idling, the queue is replaced with PreviewNextBlock.
                    if (mTimer > 5f) // Timeout
                    {
                        ClearNextStates();
                        AppendNextState((byte)TinyComStates.PreviewNextBlock);
                        GotoNextState();
                    }

                    // Check if dead
                    if (PartsAlive == 0)
                    {
                        // With no parts alive, the boss goes to Dead.
                        m_fsm.ChangeState((byte)States.Dead);
                    }
                    break;
                case FSM.StateStep.Render:
                    break;
                default:
                    break;
            }
        }

        public void StatePreviewNextBlock(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Shows the animation of the block at the clamped index and clears the
                        // missile list before any attack fires.
                        AttackBlock curBlock = GetCurrentBlock();

                        Animator.CurrentAnimation = (int)curBlock.Anim;

                        mTimer = 0f;
                        mSpawnedMissiles.Clear();

                        ShowParts = false;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        mTimer += deltaTime;
                        // Moves on once the animation has finished and at least 0.6 s has passed.
                        if (Animator.Finished && mTimer > 0.6f)
                        {
                            bool waitBlock;
                            do
                            {
                                // Skips Wait blocks unless they are last. Example, {Stomp6, Wait,
                                // Stomp5, Wait}: after block 0 it skips 1 to preview 2, then
                                // previews 3 with the default IndexAttack, then 4 reaches the
                                // count, resets to 0 and starts Attack.
                                ++mCurrentAttackBlock;
                                waitBlock = !IsLastBlock() && IsWaitBlock();
                            } while (waitBlock);

                            // Past the end, the same pattern is executed from block 0; otherwise
                            // the preview state is entered again for the next block.
                            if (mCurrentAttackBlock >= GetBlockCount())
                            {
                                mCurrentAttackBlock = 0;
                                m_fsm.ChangeState((byte)TinyComStates.Attack);
                            }
                            else
                            {
                                m_fsm.ChangeState((byte)TinyComStates.PreviewNextBlock);
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {
                    }
                    break;
            }
        }

        public void StateAttack(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Clears the block timer, node timer and node index.
                        mTimer = 0f;
                        mNodeTimer = 0f;
                        mCurrentNode = 0;
                        ShowParts = false;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // First waits out the block Delay; the nodes run only after that.
                        if (mTimer < GetCurrentDelay())
                        {
                            mTimer += deltaTime;
                        }
                        else
                        {
                            AttackNode node = GetCurrentNode();
                            if (node != null)
                            {
                                // Waits out the node's own Delay on mNodeTimer, then fires the
                                // node and moves to the next one. At most one node fires per tick.
                                if (mNodeTimer < node.Delay)
                                {
                                    mNodeTimer += deltaTime;
                                }
                                else
                                {
                                    mNodeTimer = 0f;
                                    if (node is MissileNode)
                                    {
                                        MissileNode missileNode = node as MissileNode;

                                        // Row height from Position. Example: height 3 gives
                                        // Position.Y - 144 - 24, which is Position.Y - 168; height
                                        // 0 gives Position.Y - 24.
                                        float yCor = Position.Y - missileNode.MissileHeight * MISSILE_HEIGHT_DISTANCE - MISSILE_HEIGHT_DISTANCE / 2.0f;
                                        Rectangle fightZone = GetFightZone();
                                        
                                        // From the left, the missile starts 44 units left of the
                                        // fight zone and moves at +150; from the right, it starts
                                        // 44 units right of the zone and moves at -150.
                                        Vector3  
                                            missilePos = new Vector3((missileNode.MissileFromLeft) ? (fightZone.Left + MISSILE_OFFSET) : (fightZone.Right - MISSILE_OFFSET), yCor, 0);
                                        float   missileVel = MISSILE_SPEED * ((missileNode.MissileFromLeft) ? (1) : (-1));

                                        MKDamageInfo dmg = new MKDamageInfo(this, MISSILE_DMG_RAW, MISSILE_DMG_ELM, ElementalDamageType, DamageType.Normal);
                                        mSpawnedMissiles.Add(TinyComMissile.Spawn(missilePos, missileVel, dmg));

                                        // The door zone shifted 44 units right decides whether the
                                        // launch sound plays.
                                        Rectangle vizone = new Rectangle(GetVisibilityZone().X - (int)MISSILE_OFFSET, GetVisibilityZone().Y, GetVisibilityZone().Width, GetVisibilityZone().Height);

                                        if(Scene2d.Active.IsVisibleOnScreen(vizone))
                                            AudioManager.Singleton.PlaySound((int)SndID.TinyComMissileAppear);
                                    }
                                    else if (node is StompNode)
                                    {
                                        // A stomp replays the block animation on the wall and
                                        // remaps the cells at once.
                                        Animator.CurrentAnimation = (int)GetCurrentBlock().Anim;
                                        UpdateLittleScreenAnimations();

                                        for (int i = 0; i < 4; ++i)
                                        {
                                            StompNode stompNode = node as StompNode;
                                            bool stomp = stompNode.StompPosition[i];
                                            TinyComPlug plug = mPlugs[i];
                                            if (stomp)
                                            {
                                                MKDamageInfo dmg = new MKDamageInfo(this, STOMP_PLUG_DMG_RAW, STOMP_PLUG_DMG_ELM, ElementalType.Electrical, DamageType.Normal)
                                                {
                                                    DamageID = Int32.MinValue
                                                };
                                                // Each stomp gets a new damage info with the fixed
                                                // DamageID Int32.MinValue.
                                                plug.Stomp(dmg);
                                            }
                                            else
                                            {
                                                plug.Retract();
                                            }
                                        }
                                    }

                                    ++mCurrentNode;
                                }
                            }
                            else
                            {
                                // Wait for missiles to die
                                if (!IsLastBlock())
                                {
                                    // Blocks after the first skip the preview and run straight
                                    // into Attack again with the next index.
                                    ++mCurrentAttackBlock;
                                    m_fsm.ChangeState((byte)TinyComStates.Attack);
                                }
                                else if (!mSpawnedMissiles.Any(m => m.Active))
                                {
                                    // After the last block, and once no spawned missile is active,
                                    // all plugs retract and the queued next state is taken.
                                    foreach (TinyComPlug plug in mPlugs) plug.Retract();
                                    GotoNextState();
                                }
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {

                    }
                    break;
            }
        }

        public void StateBlendScreenAnimation(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        mBlendRange = 1;
                        mBlendTimer = 0;

                        // The Animator is paused for the blend, so only the cell animations change
                        // while it runs.
                        Animator.Paused = true;
                        ShowParts = false;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        mBlendTimer += deltaTime;

                        // One blend step every 0.1 s.
                        if (mBlendTimer > 0.1f)
                        {
                            IEnumerable<LittleScreen> screens = mScreens.Cast<LittleScreen>();
                            // Uses frame 0 of the target animation; Value throws if AnimProject
                            // has no animation of that name.
                            Frame frame = GetFrameData(mNextAnimationBlend, 0).Value;

                            // Eligible cells lie in the outer band of width mBlendRange + 1 and
                            // still differ from the target. At range 1 on the 28 × 12 grid, the
                            // band is 336 - 24 × 8 = 144 cells.
                            IEnumerable<LittleScreen> pickFromScreens = screens.Where(x => !(x.Position.X > mBlendRange && x.Position.X < (mScreens.GetLength(0) - 1 - mBlendRange) && x.Position.Y > mBlendRange && x.Position.Y < (mScreens.GetLength(1) - 1 - mBlendRange))).Where(x => x.Animation != GetAnimationForScreen(x.Position, frame));

                            // Half of the eligible cells, rounded up. Example: 144 eligible gives
                            // 72 and 7 gives 4. When none are eligible, the blend goes back to the
                            // state it came from.
                            int amtToPick = (int)Math.Ceiling(pickFromScreens.Count() * 0.5f);
                            if (amtToPick == 0)
                            {
                                m_fsm.ChangeState(m_fsm.PreviousState);
                                break;
                            }

                            while (amtToPick > 0)
                            {
                                // Count and ElementAt run both filters again on each call, so a
                                // cell already set to its target drops out and every pick is a
                                // different cell. Because amtToPick starts at or below the
                                // eligible count, the list is never empty here.
                                LittleScreen screen = pickFromScreens.ElementAt((int)(GetRandom() % pickFromScreens.Count()));
                                screen.Animation = GetAnimationForScreen(screen.Position, frame);

                                --amtToPick;
                            }

                            mBlendTimer = 0f;
                            // The band widens by one per step; by range 5, the row test covers all
                            // 12 rows, so every cell is eligible.
                            ++mBlendRange;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        // Sets the target animation on the Animator and remaps all cells to it,
                        // which also fixes cells the blend did not reach.
                        Animator.CurrentAnimation = (int)mNextAnimationBlend;
                        UpdateLittleScreenAnimations();
                    }
                    break;
            }

        }

        public void StateHurt(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Shows the stunned screen, disables the body and selects a new pattern.
                        Animator.CurrentAnimation = (int)Paris.AnimationData.Tinycom_screenAnimList.IndexStunned;
                        UpdateLittleScreenAnimations();
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.Explosion);
                        mTimer = 0f;

                        BodyComponent.Enabled = false;

                        ShowParts = false;
                        SelectAttackPattern();
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        const int AFTERHURT_TIME = 3;

                        mTimer += deltaTime;
                        if (mTimer > AFTERHURT_TIME)
                        {
                            // After 3 s, the boss previews the new pattern while parts remain, and
                            // otherwise dies.
                            if (PartsAlive > 0) m_fsm.ChangeState((byte)TinyComStates.PreviewNextBlock);
                            else m_fsm.ChangeState((byte)States.Dead);
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {

                    }
                    break;
            }
        }

        #region Dead
        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Blends the wall to IndexDeath first; the blend returns here and this
                    // constructor runs again.
                    if (StartAnimationBlend(AnimationData.Tinycom_screenAnimList.IndexDeath))
                        return;
                    // The die message is sent only when there is no crash cutscene or no current
                    // mission.
                    m_sendDieMessageOnDeath = mGameCutscene == null || Game.Data.MissionData.CurrentMission == null;
                    base.StateDead(stateStep, deltaTime);
                    mTimer = 0f;

                    break;
                case FSM.StateStep.Tick:
                    // Waits for animation 9 to finish, plus 3 s, then closes the door (animation
                    // 2). When the door has closed, it triggers a cutscene that is waiting and
                    // finishes the base dead state.
                    if (Animator.CurrentAnimation == 9 && Animator.Finished)
                    {
                        mTimer += deltaTime;

                        if (mTimer > 3.0f)
                        {
                            mDoor.Tick(deltaTime);
                            if (mDoor.CurrentAnimation != 2)
                            {
                                mDoor.CurrentAnimation = 2;

                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.TinyComDoorClose);
                            }
                            else if (mDoor.Finished)
                            {
                                if (mGameCutscene != null && mGameCutscene.IsWaitingForTrigger) mGameCutscene.Trigger();
                                base.StateDead(stateStep, deltaTime);
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Render:
                    {
                        mDoor.Visible = IsVisibleOnScreen;
                        mDoor.SetPosition(Position);
                        mDoor.Render(GetRenderPriority() - 0.001f);

                        // After animation 9 ends, one Blackscreen frame is drawn 16 right and 80
                        // down from the ScreenRect corner, just above the boss priority.
                        if (Animator.CurrentAnimation == 9 && Animator.Finished)
                        {
                            Rectangle rect = ScreenRect;
                            Animator.SetPosition(new Vector3(rect.X + 16, rect.Y + 80, 0));
                            Animator.Render(GetRenderPriority() + 0.001f, (int)AnimationData.Tinycom_screenAnimList.Blackscreen, 0);
                        }
                    }
                    break;
            }
        }
        #endregion
        #endregion
    }
}
