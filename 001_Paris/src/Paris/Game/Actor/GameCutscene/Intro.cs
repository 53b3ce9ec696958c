/*
 * Plays the scripted intro cutscene and streams its largest animations in and out in the
 * background. Init starts a low-priority worker thread and registers every cast; casts added
 * through AddDelayedCast hold only a path until they are needed. Reset unloads delayed casts,
 * replaces both queues and installs the timeline, in which ManageAsset steps push
 * DelayedAnimatedObject instances onto the loading or unloading queue. The worker drains those
 * queues by calling LoadNow and UnloadNow, while Render on a visible delayed object waits for its
 * mLoaded flag. Tick handles skipping, and Uninit stops the worker, so Init must come before any
 * queued step and Uninit ends the run.
 */
using System;
using Paris.Game.Actor;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Context;
using Paris.System.Input;
using Paris.Engine.Audio;
using Paris.Game.Data;
using static Paris.Engine.Graphics.Renderer;
using System.Threading;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace Paris.Game.Actor.GameCutscene
{
	/// <summary>
	/// Cutscene whose timeline is built in Reset; its casts come from Init and its worker thread
	/// runs from Init until Uninit.
	/// </summary>
	public class Intro : Cutscene
	{
		/// <summary>
		/// Read in two places: Reset picks the final activity from it when the list is built, and
		/// Tick uses it to choose between returning to the title screen and skipping to the intro
		/// mission. It must therefore be set before Reset runs, and Uninit clears it again.
		/// </summary>
		public static bool InTitleScreen = false;

		/// <summary>
		/// Moves its target cast up and down around a fixed Y value for as long as it is ticked,
		/// because IsDone is always false.
		/// </summary>
		protected class IslandShake
			: Cutscene.Activity
		{
			float mStartPos;
			float mSpeed;
			float mMaxSpeed;
			float mAccel;

			public IslandShake(string castName)
				: base(castName, BlockType.None)
			{
			}

			public override void Start(ICast anim)
			{
				base.Start(anim);
				// The centre of the motion is 8 units below the cast's Y at start, so on the first
				// tick posDiff is about 8 and the direction is reversed at once.
				mStartPos = mTarget.Position.Y - 8.0f;
				mSpeed = 3.0f;
				mMaxSpeed = 20.0f;
				mAccel = 60.0f;
			}


			public override void Tick(float deltatime)
			{
				base.Tick(deltatime);
				// Speed moves toward mMaxSpeed by mAccel * deltatime each tick, in the direction
				// of the sign of the gap. Example: speed 3, max 20, accel 60, deltatime 1/60 gives
				// speed 4.
				mSpeed += mAccel * deltatime * ((float)(Math.Sign(mMaxSpeed - mSpeed)));
				mSpeed = ParisMath.Clamp(mSpeed, mSpeed, mMaxSpeed);
				// Position changes only along Y, by speed times elapsed time.
				mTarget.Position += Vector3.UnitY * mSpeed * deltatime;

				// Once the cast is more than 2 units from mStartPos, the target speed becomes 20
				// pointing back toward it. The cast then decelerates, turns, overshoots past the
				// other side and flips again, which makes the swing. Example: posDiff 2.5 sets
				// mMaxSpeed to -20.
				float posDiff = mTarget.Position.Y - mStartPos;
				if (Math.Abs(posDiff) > 2f)
				{
					mMaxSpeed = 20 * Math.Sign(-posDiff);
					mAccel = 60.0f;
				}
			}
            /// <summary>
            /// Never reports done, so the target keeps moving while the cutscene ticks this
            /// activity.
            /// </summary>
            public override bool IsDone
            {
                get { return false; }
            }
		}

		/// <summary>
		/// Ends the non-title run by setting mission 0, marking MissionData as on the intro and
		/// going to the intro level. This matches the start-press branch of Tick. It uses an empty
		/// cast name.
		/// </summary>
		protected class GotoIntro
			: Cutscene.Activity
		{
			public GotoIntro()
				: base("", Cutscene.Activity.BlockType.None)
			{

			}

			public override void Start(ICast anim)
			{
				base.Start(anim);
                GameInfo.Singleton.CurrentMission = 0;
				MissionData.OnIntro = true;
				MissionData.INTRO_LEVEL.GoToMission();
			}

            /// <summary>
            /// Never reports done; it is the last entry of the timeline when InTitleScreen was
            /// false at Reset.
            /// </summary>
            public override bool IsDone
            {
                get 
			    { 
				    return false;
			    }
            }
		}

		/// <summary>
		/// Sends the cast's delayed animation to the owning Intro's loading queue (load true) or
		/// unloading queue (load false). Story must be an Intro, or Start does nothing.
		/// </summary>
		protected class ManageAsset
			: Cutscene.Activity, Cutscene.IStoryRefActivity
		{
			private bool mLoad;

			public Cutscene Story
			{
				get;
				set;
			}
			public ManageAsset(string castName, bool load)
				: base(castName, BlockType.None)
			{
				mLoad = load;
			}

			public override void Start(ICast anim)
			{
				base.Start(anim);
				Intro intro = Story as Intro;
				// Casts registered through AddDelayedCast carry a DelayedAnimatedObject as their
				// Animator, so the cast is valid for the part4 to part10 names used with this
				// activity.
				DelayedAnimatedObject delayedAnim = anim.Animator as DelayedAnimatedObject;
				if (intro != null)
				{
					if (mLoad)
						intro.AddToLoadingThread(delayedAnim);
					else
						intro.AddToUnloadingThread(delayedAnim);
				}
			}

			/// <summary>
			/// Finishes on the tick it starts, so the timeline never waits for the worker. In the
			/// script each part is queued for loading one part before it is shown and queued for
			/// unloading right after it plays, so at most two of these parts are loaded at once.
			/// </summary>
			public override bool IsDone
			{
				get
				{
					return true;
				}
			}
		}
		/// <summary>
		/// Created and started in Init, and released in Uninit.
		/// </summary>
		private Thread mLoadingThread = null;
		/// <summary>
		/// Filled on the game thread by ManageAsset and emptied on the worker thread.
		/// ConcurrentQueue allows that without extra locking. Reset swaps in new instances, and the
		/// worker reads the field again on every pass.
		/// </summary>
		private ConcurrentQueue<DelayedAnimatedObject> mLoadingQueue = new ConcurrentQueue<DelayedAnimatedObject>();
		private ConcurrentQueue<DelayedAnimatedObject> mUnloadingQueue = new ConcurrentQueue<DelayedAnimatedObject>();

		/// <summary>
		/// Volatile so the worker loop sees the false written by Uninit on another thread.
		/// </summary>
		private volatile bool mRunThread;
		/// <summary>
		/// Starts the worker before registering casts, so queued loads are processed from the first
		/// ManageAsset step. AddDelayedCast only records a path for part4 to part10; the other
		/// casts are added through the base helpers.
		/// </summary>
		public override void Init()
		{
			base.Init();

			mRunThread = true;
			mLoadingThread = new Thread(ManageAssetThread);
			mLoadingThread.Name = "Intro Cutscene Loading Thread";
			mLoadingThread.Priority = ThreadPriority.Lowest;
			mLoadingThread.Start();

			// bg and colonel use the same animation file; Reset picks different animation indices
			// for each.
			AddCast("bg", "2d\\Animations\\Cutscene\\Intro\\01_Briefing\\01_briefing");
			AddCast("colonel", "2d\\Animations\\Cutscene\\Intro\\01_Briefing\\01_briefing");
			AddTextureCast("neil", "2d\\Animations\\Cutscene\\Intro\\01_Briefing\\03-Kidnapped-Neil");

			//presentation
			AddTextureCast("pres.maj.bg", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\05-Majestic-BG");
			AddTextureCast("pres.maj.echo", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\05-Majestic-Echo");
			AddTextureCast("pres.maj.name", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\05-Majestic-Name");
			AddTextureCast("pres.raj.bg", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\06-Raja-BG");
			AddTextureCast("pres.raj.echo", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\06-Raja-Echo");
			AddTextureCast("pres.raj.name", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\06-Raja-Name");
			AddTextureCast("pres.roy.bg", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\07-Royal-BG");
			AddTextureCast("pres.roy.echo", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\07-Royal-Echo");
			AddTextureCast("pres.roy.name", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\07-Royal-Name");
			AddTextureCast("pres.emp.bg", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\08-Empress-BG");
			AddTextureCast("pres.emp.echo", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\08-Empress-Echo");
			AddTextureCast("pres.emp.name", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\08-Empress-Name");
			AddTextureCast("pres.kng.bg", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\09-King-BG");
			AddTextureCast("pres.kng.echo", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\09-King-Echo");
			AddTextureCast("pres.kng.name", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\09-King-Name");
			AddTextureCast("pres.codename", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\05-06-07-08-09-Code-Name");
			AddCast("pres.char", "2d\\Animations\\Cutscene\\Intro\\02_Presentation\\02_presentation");

			//touchdown
			AddCast("touchdown.bg", "2d\\Animations\\Cutscene\\Intro\\03_Touchdown\\03_touchdown");
			AddCast("touchdown.choppy", "2d\\Animations\\Cutscene\\Intro\\03_Touchdown\\03_touchdown");

			//death and explosion cutscene;
			AddDelayedCast("part4", "2d\\Animations\\Cutscene\\Intro\\04_royaldeath\\04_royaldeath");
			AddDelayedCast("part5", "2d\\Animations\\Cutscene\\Intro\\05_empressdeath\\05_empressdeath");
			AddDelayedCast("part6", "2d\\Animations\\Cutscene\\Intro\\06_ingame\\06_ingame");
			AddDelayedCast("part7", "2d\\Animations\\Cutscene\\Intro\\07_majesticdeath\\07_majesticdeath");
			AddDelayedCast("part8", "2d\\Animations\\Cutscene\\Intro\\08_enemyattack\\08_enemyattack");
			AddDelayedCast("part9", "2d\\Animations\\Cutscene\\Intro\\09_rajadeath\\09_rajadeath");
			AddDelayedCast("part10", "2d\\Animations\\Cutscene\\Intro\\10_kingdeath\\10_kingdeath");

			//conclusion
			AddTextureCast("part11.bg", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\20-Operation-Successful-BG");
			AddCast("part11.bed", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\11_conclusion");
			AddTextureCast("part11.dark", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\21a-Island-Dark");
			AddTextureCast("part11.night", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\21b-Island-Night");
			AddTextureCast("part11.sunrise", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\21c-Island-Sunrise");
			AddTextureCast("part11.day", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\21d-Island-Day");
			AddTextureCast("part11.logo", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\20-21-22-Logo");
			AddCast("part11.copter", "2d\\Animations\\Cutscene\\Intro\\11_conclusion\\11_conclusion");


			// Single centered text cast that every Text step in the timeline writes into.
			TextCast textCast;
			textCast = AddTextCast("text");
			textCast.Alignment = Alignement.Centered;
			textCast.Font = FontData.FontType.SharpKnifeIntro;
		}

		/// <summary>
		/// Rebuilds the whole timeline. It first unloads any delayed part left loaded by a previous
		/// run, on the calling thread, then replaces both queues so pending requests from that run
		/// are discarded. Finally it installs the activity list before base.Reset runs.
		/// </summary>
		public override void Reset()
		{
			Vector2 v00 = Vector2.Zero;
			Activity.BlockType none = Activity.BlockType.None;
			Activity.BlockType block = Activity.BlockType.Block;

			// Duration of each slide in the presentation section: the code name, the name and the
			// echo image all move during this time.
			const float cameraFadeTime = 2.5324f;
			// Offset added to most absolute WaitCutsceneTime marks after the opening text, so
			// those marks move together.
			const float waitForGoto = 1.25f;

			// mOwnedAnims includes every object created by AddDelayedCast, so each loaded part is
			// released here. UnloadNow does nothing for parts that are not loaded.
			foreach (AnimatedObject2d anim in mOwnedAnims)
			{
				DelayedAnimatedObject objectToDestroy = anim as DelayedAnimatedObject;
				if(objectToDestroy != null)
					objectToDestroy.UnloadNow();
			}


			// A worker pass that already dequeued an item still finishes it; only items not yet
			// taken are dropped.
			mLoadingQueue = new ConcurrentQueue<DelayedAnimatedObject>();
			mUnloadingQueue = new ConcurrentQueue<DelayedAnimatedObject>();

			// Timeline in order: every cast is hidden so a replay starts clean, then the briefing
			// scenes with their text, then the presentation of five characters. Each character's
			// name and echo slide 40 units in while the code name moves. Next comes the touchdown
			// flight, then parts 4 to 10 streamed through ManageAsset and played one after another
			// with blocking Animation steps. The conclusion fades the island backgrounds, shakes
			// the day image and ends with SwitchContext to the title screen or GotoIntro, chosen
			// by InTitleScreen at this moment.
			Activity[] prevActivities = new Activity[]
			{
				new PlayMusic(),
				new Visibility("text", false), 
				new Visibility("bg", false),
				new Visibility("colonel", false),
				new Visibility("neil", false),

				new Visibility("pres.codename", false),
				new Visibility("pres.maj.bg", false),
				new Visibility("pres.maj.echo", false),
				new Visibility("pres.maj.name", false),
				new Visibility("pres.raj.bg", false),
				new Visibility("pres.raj.echo", false),
				new Visibility("pres.raj.name", false),
				new Visibility("pres.roy.bg", false),
				new Visibility("pres.roy.echo", false),
				new Visibility("pres.roy.name", false),
				new Visibility("pres.emp.bg", false),
				new Visibility("pres.emp.echo", false),
				new Visibility("pres.emp.name", false),
				new Visibility("pres.kng.bg", false),
				new Visibility("pres.kng.echo", false),
				new Visibility("pres.kng.name", false),
				new Visibility("pres.char", false),
				
				new Visibility("touchdown.bg", false),
				new Visibility("touchdown.choppy", false), 

				new Visibility("part4", false), 
				new Visibility("part5", false), 
				new Visibility("part6", false), 
				new Visibility("part7", false),
				new Visibility("part8", false), 
				new Visibility("part9", false), 
				new Visibility("part10", false), 

				new Visibility("part11.bed", false), 
				new Visibility("part11.logo", false), 
				new Visibility("part11.bg", false), 
				new Visibility("part11.dark", false), 
				new Visibility("part11.night", false), 
				new Visibility("part11.sunrise", false), 
				new Visibility("part11.day", false), 
				new Visibility("part11.copter", false), 
				
				new Teleport("text",new Vector2(240, 260)),
				new Wait(0.00001f), 

				new CameraTeleport(v00),
				new CameraFade(CameraFade.Types.Out, 0f, Activity.BlockType.None),
				new Teleport("bg", v00),
				new Teleport("colonel", v00), 
				new Teleport("neil", v00), 

				new Animation("bg", 0, none, false), 
				new Visibility("bg", true), 
				new Translate("bg", new Vector2(0, -274), 10.75f, none),
				new CameraFade(CameraFade.Types.In, 0f, none), 

				new ScreenFade(ScreenFade.Types.In, 3.5f, none), 

				new Text("text", LocID.introText01, 7f),
				new WaitCutsceneTime(waitForGoto),
				new PlayMusic("00_Intro", false),
				new Wait(2.5f),

				new Text("text", new LocID[]{ LocID.introText02, LocID.introText02b}, 7f-waitForGoto),
	
				new Teleport("part11.logo", new Vector2(87, 30)),

				new WaitCutsceneTime(11.0f), 
				new CameraFade(CameraFade.Types.Out, 0f, none), 

				new Teleport("bg", v00),
				new Animation("bg", 1, none, false), 
				new Visibility("colonel", true), 
				new CameraFade(CameraFade.Types.In, 0f, none), 
				new Animation("colonel", 2, none, false),

				new WaitCutsceneTime(waitForGoto+10.0f),

				new Text("text", new LocID[] { LocID.introText03, LocID.introText03b, LocID.introText04},9f),
				
				new WaitCutsceneTime(waitForGoto+19.59f),


				new Text("text"),
				new Visibility("colonel", false), 
				new Visibility("bg", false),
				
				new WaitCutsceneTime(waitForGoto+19.811f),
				
				new Animation("bg", 3, none, false), 
				new Animation("neil", 0, none, false), 
				new Visibility("neil", true),

				new Text("text", LocID.introText05, 5f),
				new WaitCutsceneTime(waitForGoto+20.212f),

				new ActorFade("bg", ActorFade.Types.AlphaIn, 3f, block),
				new Text("text", LocID.introText06, 3), 
				new Wait(3f),
				new Text("text", new LocID[]{LocID.introText06b}, 3f),
				new ActorFade("bg", ActorFade.Types.AlphaOut, 3f, block), 
				
				new WaitCutsceneTime(waitForGoto+28.401f),

				new CameraFade(CameraFade.Types.Out, 1.296f, block),
				new Visibility("neil", false),

				new Text("text"),

				new WaitCutsceneTime(waitForGoto+30.314f),
			
				new CameraFade(CameraFade.Types.Out, 0f, none),
				new Animation("bg", 5, none, false), 
				new Visibility("bg", true),
				new Animation("colonel", 4, none, false), 
				new Visibility("colonel", true),
				new CameraFade(CameraFade.Types.In, 0f, none),

				new Wait(0.5f),
				new Text("text",LocID.introText07,10f),
				new WaitCutsceneTime(waitForGoto+35.412f-2f),

				new ScreenFade(ScreenFade.Types.Out, 1f, none),
				new WaitCutsceneTime(waitForGoto+35.412f-0.25f),


				new Visibility("bg", false),
				new Visibility("colonel", false),

				new Text("text"),

				new WaitCutsceneTime(waitForGoto+35.412f),
		
				//PRESENTATION;
				new ScreenFade(ScreenFade.Types.In, 0f, none),
				new CameraFade(CameraFade.Types.In, 0f, none), 
				new Animation("pres.char", 0, none, false), 
				
				new Teleport("pres.codename", new Vector2(372, 121)),
				new Teleport("pres.maj.name", new Vector2(-40, 130)), 
				new Teleport("pres.maj.echo", new Vector2(0, -42)), 
				
				new Visibility("pres.codename", true), 
				new Visibility("pres.char", true), 
				// major
				new Visibility("pres.maj.bg", true), 
				new Visibility("pres.maj.echo", true), 
				new Visibility("pres.maj.name", true),
				new Translate("pres.codename", new Vector2(332, 121), cameraFadeTime, none),
				new Translate("pres.maj.name", new Vector2(0, 130), cameraFadeTime, none), 
				new Translate("pres.maj.echo", new Vector2(0, 0), cameraFadeTime, block), 
				new Visibility("pres.maj.bg", false), 
				new Visibility("pres.maj.echo", false), 
				new Visibility("pres.maj.name", false),
				// raja
				new Visibility("pres.raj.bg", true), 
				new Visibility("pres.raj.echo", true), 
				new Visibility("pres.raj.name", true),
				new Animation("pres.char", 1, none, false), 
				new Teleport("pres.codename", new Vector2(10, 161)), 
				new Teleport("pres.raj.name", new Vector2(0, 170)), 
				new Teleport("pres.raj.echo", new Vector2(0, -42)), 
				new Translate("pres.codename", new Vector2(50, 161), cameraFadeTime, none), 
				new Translate("pres.raj.name", new Vector2(-40, 170), cameraFadeTime, none), 
				new Translate("pres.raj.echo", new Vector2(0, 0), cameraFadeTime, block), 
				new Visibility("pres.raj.bg", false), 
				new Visibility("pres.raj.echo", false), 
				new Visibility("pres.raj.name", false),
				// royal
				new Visibility("pres.roy.bg", true), 
				new Visibility("pres.roy.echo", true), 
				new Visibility("pres.roy.name", true),
				new Animation("pres.char", 2, none, false), 
				new Teleport("pres.codename", new Vector2(290, 27)), 
				new Teleport("pres.roy.name", new Vector2(-40, 36)), 
				new Teleport("pres.roy.echo", new Vector2(0, -42)), 
				new Translate("pres.codename", new Vector2(250, 27), cameraFadeTime, none), 
				new Translate("pres.roy.name", new Vector2(0, 36), cameraFadeTime, none), 
				new Translate("pres.roy.echo", new Vector2(0, 0), cameraFadeTime,block), 
				new Visibility("pres.roy.bg", false), 
				new Visibility("pres.roy.echo", false), 
				new Visibility("pres.roy.name", false),
				// empress
				new Visibility("pres.emp.bg", true), 
				new Visibility("pres.emp.echo", true), 
				new Visibility("pres.emp.name", true),
				new Animation("pres.char", 3, none, false), 
				new Teleport("pres.codename", new Vector2(32, 206)), 
				new Teleport("pres.emp.name", new Vector2(0, 215)),
				new Teleport("pres.emp.echo", new Vector2(0, -42)), 
				new Translate("pres.codename", new Vector2(72, 206), cameraFadeTime, none), 
				new Translate("pres.emp.name", new Vector2(-40, 215), cameraFadeTime, none), 
				new Translate("pres.emp.echo", new Vector2(0, 0), cameraFadeTime, block), 
				new Visibility("pres.emp.bg", false), 
				new Visibility("pres.emp.echo", false), 
				new Visibility("pres.emp.name", false),
				// king
				new Visibility("pres.kng.bg", true), 
				new Visibility("pres.kng.echo", true), 
				new Visibility("pres.kng.name", true), 
				new Animation("pres.char", 4, none, false),
				new Teleport("pres.codename", new Vector2(372, 71)), 
				new Teleport("pres.kng.name", new Vector2(-40, 80)), 
				new Teleport("pres.kng.echo", new Vector2(0, -42)), 
				new Translate("pres.codename", new Vector2(332, 71), cameraFadeTime, none), 
				new Translate("pres.kng.name", new Vector2(0, 80), cameraFadeTime, none), 
				new Translate("pres.kng.echo", new Vector2(0, 0), cameraFadeTime, block),
				new CameraFade(CameraFade.Types.Out, 0f, none),
				new Visibility("pres.kng.bg", false), 
				new Visibility("pres.kng.echo", false), 
				new Visibility("pres.kng.name", false),
				new Visibility("pres.codename", false), 
				new Visibility("pres.char", false), 


				new Wait(0.647f),

				//Touchdown
				new CameraFade(CameraFade.Types.In, 1f, none), 
				new Visibility("touchdown.bg", true), 
				new Visibility("touchdown.choppy", true), 
				new Teleport("touchdown.choppy", new Vector2(-80, 33), true), 
				new Animation("touchdown.choppy", 1, none, false), 
				new Animation("touchdown.bg", 0, none, false), 
				new Translate("touchdown.choppy", new Vector2(540, 33), 4.0f, none),

				new Wait (3.5f),
				new CameraFade(CameraFade.Types.Out, 1.5f, block),
				new ManageAsset("part4", true),//cast "part4" created 		

				new Visibility("touchdown.choppy", false),

				new CameraFade(CameraFade.Types.In, 0f, none),
				new Animation("touchdown.bg", 2, none, false), 

				new WaitCutsceneTime(waitForGoto+55.306f),
				new Animation("touchdown.bg", 3, block, false), 
				new Visibility("touchdown.bg", false), 
			
				new Visibility("touchdown.bg", true), 

				new Animation("touchdown.bg", 4, none, false), 
				
				new ManageAsset("part5", true),//cast "part5" created
				new Visibility("part4", true),
				new Animation("part4", 0, block, false),

				new Visibility("part4", false),
				new ManageAsset("part4", false), //cast "part4" & texture destroyed
				new ManageAsset("part6", true), //cast "part6" created

				new Visibility("part5", true),
				new Animation("part5", 0, block, false),

				new Visibility("part5", false),
				new ManageAsset("part5", false), //cast "part5" & texture destroyed
				new ManageAsset("part7", true), //cast "part7" created

				new Visibility("part6", true),
				new CameraFade(CameraFade.Types.In, 0.5f, Color.White, none),
				new Animation("part6", 0, block, false),

				new Visibility("part6", false),
				new ManageAsset("part6", false), //cast "part6" & texture destroyed
				new ManageAsset("part8", true), //cast "part8" created

				new Visibility("part7", true),
				new Animation("part7", 0, block, false),

				new Visibility("part7", false),
				new ManageAsset("part7", false), //cast "part7" & texture destroyed
				new ManageAsset("part9", true), //cast "part9" created

				new Visibility("part8", true),
				new CameraFade(CameraFade.Types.In, 0.5f, Color.White, none),
				new Animation("part8", 0, block, false),

				new Visibility("part8", false),
				new ManageAsset("part8", false), //cast "part8" & texture destroyed
				new ManageAsset("part10", true), //cast "part10" created

				new Visibility("part9", true),
				new Animation("part9", 0, block, false),

				new Visibility("part9", false),
				new ManageAsset("part9", false), //cast "part9" & texture destroyed

				new Visibility("part10", true),
				new Animation("part10", 0, block, false),

				new Visibility("part10", false),
				new ManageAsset("part10", false), //cast "part10" & texture destroyed

				new Visibility("touchdown.bg", false),

				//CONCLUSION

				new CameraFade(CameraFade.Types.Out, 0f, Color.White, none),

				new Teleport("part11.bed", new Vector2(0, -167)), 
				new Teleport("part11.bg", new Vector2(0, -274)), 

				new Visibility("part11.bed", true), 
				new Visibility("part11.bg", true),

				new Animation("part11.bed", 0, none, false), 

				new WaitCutsceneTime(waitForGoto+75.791f),

				new CameraFade(CameraFade.Types.In, 1f, Color.White, none), 

				new Translate("part11.bed", new Vector2(0f, 0f), 12f, none),
				new Translate("part11.bg", new Vector2(0f, -107f), 12f, none),

				new Wait(2f),
				new Text("text", new LocID[] { LocID.introText08,LocID.introText09}, 8f ),
				new Wait(8.5f),
				new Teleport("part11.logo", new Vector2(87, 25)),

				new ScreenFade(ScreenFade.Types.Out,1.5f,block), 
				new Visibility("part11.bed", false),
				new Visibility("part11.bg", false),
				new ScreenFade(ScreenFade.Types.In, 0f, none), 
				
				new ActorFade("part11.logo", ActorFade.Types.MaskIn, 65335f, none), 
				
				new ActorFade("part11.dark", ActorFade.Types.AlphaIn, 4f, block), // wait & fade on black
				new ActorFade("part11.logo", ActorFade.Types.MaskIn, 5f, block),// wait for all name
				new ActorFade("part11.night", ActorFade.Types.AlphaIn, 2.5f, block),
				new Visibility("part11.dark", false),
				new ActorFade("part11.sunrise", ActorFade.Types.AlphaIn, 4f, block),
				new Visibility("part11.night", false),
				new Teleport("part11.day", new Vector2(-912, -168)),
				
				new ActorFade("part11.day", ActorFade.Types.AlphaIn, 4f, block),

				new PlayMusic(),

				new Animation("part11.copter", 1, none, false), 
				
				new Zoom("part11.copter", 5.0f, 0.0f, none),
				new Zoom("part11.copter", 1.0f, 0.75f, none),
				new Zoom("part11.day", 0.25f, 0.75f, none),
				new Zoom("part11.logo", 0.25f, 0.75f, none),

				new Visibility("part11.copter", true),
				new ActorFade("part11.logo", ActorFade.Types.AlphaOut, 0.45f, none),
			
				new PlaySFXLoop(SndID.ChopperLoading_Loop, 35f, none),
				new FadeSFX(SndID.ChopperLoading_Loop, FadeSFX.Types.In, 0.75f, none),

				new Wait(0.7f),
				new IslandShake("part11.day"),

				new Wait(1f),				
				new Text("text", new LocID[] {LocID.introText10, LocID.introText10b, LocID.introText11,LocID.introText11b},8), 

				new Wait(8.5f),
				new FadeSFX(SndID.ChopperLoading_Loop, FadeSFX.Types.Out, 2f, none), 
				new CameraFade(CameraFade.Types.Out, 2f, block),

				InTitleScreen ? (Cutscene.Activity)new SwitchContext("2d\\Level\\Scene2d\\TitleScreen",0.01f):(Cutscene.Activity)new GotoIntro(),

			};

			// The new list replaces whatever the previous run installed; base.Reset then runs with
			// it in place.
			SetActivities(prevActivities);		
			base.Reset();

		}	

		/// <summary>
		/// Clears mRunThread, then gives the worker 100 ms (one sleep period) to exit; one still busy
		/// with a load ends after it, or with the process.
		/// </summary>
		public override void Uninit()
		{
			base.Uninit();
			// Cleared so a later run ends with GotoIntro unless a caller sets it again before
			// Reset.
			InTitleScreen = false;
			// The worker sees this at the top of its next pass and leaves its loop.
			mRunThread = false;
			if (mLoadingThread != null)
			{
				// Marking the thread as background means a worker still inside a load does not
				// keep the process alive.
				if(!mLoadingThread.Join(100))
					mLoadingThread.IsBackground = true;
			}
			mLoadingThread = null;
		}


		public override void Tick(float deltaTime)
		{
			base.Tick(deltaTime);


			// In title-screen mode any input stops the music and switches to the title screen with
			// a 1.5 second black fade. The return skips the start-press check below.
			if (InTitleScreen)
			{
				if (InputManager.Singleton.SomeonePressedSomething())
				{
					AudioManager.Singleton.StopMusic(false);
					ContextManager.Singleton.SwitchToContext("2d\\Level\\Scene2d\\TitleScreen", 1.5f, Color.Black,false);
				}
				return;
			}

			// Any start press skips the intro and does the same
			// work as GotoIntro.
			if(InputManager.Singleton.SomeonePressedStart(false) != ParisInputType.None
				)
			{
						// Stops the music first, then performs the same three steps as
						// GotoIntro.Start.
						AudioManager.Singleton.StopMusic(false);
						GameInfo.Singleton.CurrentMission = 0;
						MissionData.OnIntro = true;
						MissionData.INTRO_LEVEL.GoToMission();
			}
		}

		/// <summary>
		/// Called from ManageAsset.Start on the game thread; the load itself happens later on the
		/// worker.
		/// </summary>
		public void AddToLoadingThread(DelayedAnimatedObject anim)
		{
			mLoadingQueue.Enqueue(anim);
		}

		/// <summary>
		/// Called from ManageAsset.Start; the unload happens later on the worker.
		/// </summary>
		public void AddToUnloadingThread(DelayedAnimatedObject anim)
		{
			mUnloadingQueue.Enqueue(anim);
		}

		/// <summary>
		/// Worker loop. Each pass takes at most one item from each queue and then sleeps 100 ms, so
		/// queued work drains at about ten items per second per queue. LoadNow, including the
		/// animation's Init and Reset, runs on this thread.
		/// </summary>
		private void ManageAssetThread()
		{
			
			while (mRunThread)
			{
				// The Count check only avoids an empty TryDequeue; TryDequeue still decides
				// whether an item was taken.
				if (mLoadingQueue.Count > 0)
				{
					DelayedAnimatedObject targetedAnim ;
					if (mLoadingQueue.TryDequeue(out targetedAnim))
					{
						// Sets mLoaded when done, which releases any Render call waiting on this
						// object.
						targetedAnim.LoadNow();
					}
				}


				if (mUnloadingQueue.Count > 0)
				{
					DelayedAnimatedObject targetedAnim;
					
					if (mUnloadingQueue.TryDequeue(out targetedAnim))
					{
						// Runs under the object's lock, so a Tick in progress on the game thread
						// finishes before the data is released.
						targetedAnim.UnloadNow();
					}
				}

				// Also sets how long Uninit's 100 ms Join has to catch the loop between passes.
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Registers a cast without loading anything: the object stores its path and starts hidden.
		/// Assigning through the mCast indexer replaces any cast already registered under the same
		/// name. The object is added to mOwnedAnims so Reset can unload it.
		/// </summary>
		public AnimatedObject2d AddDelayedCast(string name, string animationPath)
		{
			DelayedAnimatedObject anim = new DelayedAnimatedObject();

			anim.AnimationPathToLoad = animationPath;
			anim.Visible = false;

			mOwnedAnims.Add(anim);
			Cutscene.OwnedCast owned = new OwnedCast();
			owned.Animator = anim;
			mCast[name] = owned;
			return anim;
		}

		/// <summary>
		/// Animation whose data is loaded on demand by LoadNow and released by UnloadNow. mLoaded
		/// gates both Tick and Render, so the object can be part of the scene while empty.
		/// </summary>
		public class DelayedAnimatedObject : AnimatedObject2d
		{
			/// <summary>
			/// Path passed to AnimationSetPath on load, and the asset name unloaded again by
			/// UnloadNow.
			/// </summary>
			public String AnimationPathToLoad;

			/// <summary>
			/// Written by the worker thread and read by the game and render code, hence volatile.
			/// It is set true only after Init and Reset have finished.
			/// </summary>
			public volatile bool mLoaded = false;
			/// <summary>
			/// Backing field for Visible; volatile because LoadNow writes it from the worker
			/// thread.
			/// </summary>
			public volatile bool mVisible;

			public override void Render(Vector2 i_vPos, float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame, int i_animationTexture,
				bool i_bHorizontalFlip, bool i_bVerticalFlip, Color i_color)
			{
				// Hidden objects return before the wait, so an unloaded cast that is not shown
				// never blocks rendering.
				if (!Visible)
					return;
				// A visible object that is not yet loaded holds the rendering thread in 10 ms
				// sleeps until the worker finishes LoadNow. This is why the script queues each
				// part for loading before making it visible.
				while (!mLoaded)
				{
					Thread.Sleep(10);//waiting for asset
				}
				base.Render(i_vPos, i_fPriority, i_iCurrentAnimation, i_iCurrentFrame, i_animationTexture, i_bHorizontalFlip, i_bVerticalFlip, i_color);
			}

			public override void Tick(float i_fDeltaTime)
			{
				// Shares the lock with UnloadNow, so animation state is never advanced while its
				// data is being released.
				lock (this)
				{
					// Ticks are skipped until loading completes, so the animation starts from its
					// first frame once loaded.
					if (!mLoaded)
						return;
					base.Tick(i_fDeltaTime);
				}
			}

			public override bool Visible
			{
				get { return mVisible; }
				set { mVisible = value; }
			}

			/// <summary>
			/// Loads the data on the calling thread, normally the worker, and leaves the object
			/// hidden so the script decides when it appears. Calling it again while loaded does
			/// nothing.
			/// </summary>
			public void LoadNow()
			{
				if (!mLoaded)
				{
					base.AnimationSetPath = AnimationPathToLoad;
					Init();
					Reset();
					Visible = false;

					// Set last, so Tick and Render only see a fully initialised object.
					mLoaded = true;
				}
			}

			/// <summary>
			/// Releases the animation asset and each of its textures, then Uninit, and marks the
			/// object unloaded so LoadNow can load it again. It is called by the worker for
			/// ManageAsset unload steps and directly by Reset.
			/// </summary>
			public void UnloadNow()
			{

				lock (this)
				if (mLoaded)
				{
					ContextManager.Singleton.ContentManager.UnloadAsset(AnimationPathToLoad);

					// Each texture asset name is built as the animation data's Path followed by
					// the texture file name.
					foreach (string texture in base.AnimationData.TextureFilename)
						ContextManager.Singleton.ContentManager.UnloadAsset(base.AnimationData.Path + texture);
					base.AnimationData = null;

					// The path is cleared after its assets are unloaded; LoadNow sets it again
					// from AnimationPathToLoad.
					base.AnimationSetPath = "";

					Uninit();

					mLoaded = false;
				}
				
			}
		}

		
	}
}
