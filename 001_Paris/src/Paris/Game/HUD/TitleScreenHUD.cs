namespace Paris.Game.HUD
{
	using global::System.Collections.Generic;
	using global::System.Linq;
	using Paris;
	using Paris.Engine.Audio;
	using Paris.Engine.Context;
	using Paris.Damage;
	using Paris.Engine;
	using Paris.Engine.Graphics;
	using Paris.Engine.Graphics.Animations;
	using Paris.Engine.System.Localisation;
	using Paris.Engine.Scene;
	using Paris.Engine.Scene.HUD;
	using Paris.Engine.System;
	using Paris.System;
	using Paris.System.FSM;
	using Paris.System.Input;
	using Paris.Game.Actor;
	using Paris.Game.Actor.GameCutscene;
	using Paris.Game.Actor.Objects;
	using Paris.Game.Data;
	using Paris.Game.Menu;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;


	public class TitleScreenHUD : GameHUD
	{
		/// <summary>
		/// Values are passed to the FSM as bytes, and AddStates registers the handlers in this same
		/// order.
		/// </summary>
		protected enum States
		{
			Idle = 0,
			Explode,
			Flash,
			ShowLogo,
			WaitForPressStart,
			LoadIntro,
			Count,
			Custom = Count
		}

		// Copyright text
		private static readonly Vector2 TITLESCREEN_COPY_LINE_SHADOW_OFFSET = new Vector2(0, 1);
		private static readonly Vector2 TITLESCREEN_COPY_LINE1_POS = new Vector2(240f, 233f);
		private static readonly Vector2 TITLESCREEN_COPY_LINE2_POS = new Vector2(240f, 243f);
		private static readonly Color TITLESCREEN_TEXT_COLOR = Color.White;

		private static readonly Vector2 TITLESCREEN_PRESSSTART_POS = new Vector2(240f, 180f);

		public const string MUSIC = "00_Main_Theme";

		/// <summary>
		/// The four arrays are indexed by player slot. Init creates the players and guns, Reset
		/// gives each gun random parts, and UpdatePlayerPos and RenderPlayers use them every frame.
		/// </summary>
		private AnimatedObject2d[] m_players = new AnimatedObject2d[4];
		private Gun[] m_guns = new Gun[4];

		/// <summary>
		/// Background layers are tiled horizontally and scrolled at different speeds for a parallax
		/// effect. m_fLayerPos holds each layer's scroll offset, which wraps within that layer's
		/// width.
		/// </summary>
		private Texture2D[] m_playfieldLayers = new Texture2D[4];
		private float[] m_playfieldSpeed = new float[4];

		private static readonly Vector3 PLAYER_OFFSET = new Vector3(50.0f, 0.0f, 0.0f);

		private float[] m_fLayerPos = new float[4];
		private Texture2D m_logo = null;
		private Texture2D m_logoFlash = null;
		private const string TITLESCREEN_COPY_LINE_1 = "Early Access";
		private const string TITLESCREEN_COPY_LINE_2 = "Copyright ©2013-2018 Example Studio Inc";


		private const string LOGO = "2d\\Animations\\Menu\\MKLogo\\MklogoTexture";
		private const string LOGO_FLASH = "2d\\Animations\\Menu\\MKLogo\\MklogoTextureFlash";

		/// <summary>
		/// Counts down to a delayed voice line. Any positive value arms it, and the sound plays on
		/// the tick where it crosses zero.
		/// </summary>
		private float m_fColonelVOTimer = 0.0f;

		private const int NB_LAYERS = 4;
		private const string LAYER_PATH = "Menu\\Title\\Layer{0}";

		private float m_fLocalTimer = 0.0f;

		private const float WAIT_TO_EXPLODE = 0.3f;
		private const float EXPLODE_TIME = 1.0f;
		private float m_fExplodeDelay = 0.0f;

		private float m_fPlayerPos = 0.0f;
		private bool m_bReachedSpot = false;

		private const int MAIN_LAYER = 3;

		/// <summary>
		/// Tracks the logo zoom sequence. It advances through Show, Rumble and Flash while the logo
		/// shows, and WaitForPressStart sets it to Idle.
		/// </summary>
		MainHUD.BannerState m_bannerState = MainHUD.BannerState.Show;

		/// <summary>
		/// Set by Reset and cleared at the end of the next Tick, so the input check that skips the
		/// intro does not run on that first tick.
		/// </summary>
		private bool m_bJustReset = false;

		/// <summary>
		/// Counts down from 1.5 seconds and restarts. The prompt is drawn only while it is above
		/// BLINK_OUT_DURATION, so it shows for 1.0 s and hides for 0.5 s.
		/// </summary>
		private float m_fBlinkTimer = 0.0f;
		private const float BLINK_IN_DURATION = 1.0f;
		private const float BLINK_OUT_DURATION = 0.5f;

		private float m_idleTimer = 0.0f;

		/// <summary>
		/// Content is loaded only when not serializing, so the player, gun and layer arrays may
		/// stay empty. The FSM still starts in Idle either way.
		/// </summary>
		public override void Init()
		{
			base.Init();
			ContextManager serializer = ContextManager.Singleton;

			if (!serializer.Serializing)
			{
				m_logo = serializer.LoadContent<Texture2D>(LOGO);
				m_logoFlash = serializer.LoadContent<Texture2D>(LOGO_FLASH);

				for (int i = 0; i < NB_LAYERS; i++)
					m_playfieldLayers[i] = serializer.LoadContent<Texture2D>(string.Format(LAYER_PATH, i + 1));

				// Each layer's speed is its width divided by the main layer's width. For example,
				// a 960-wide layer over a 1920-wide main layer scrolls at 0.5 times the run speed,
				// so every layer wraps over the same time.
				for (int i = 0; i < NB_LAYERS; i++)
					m_playfieldSpeed[i] = (float)m_playfieldLayers[i].Width / (float)m_playfieldLayers[3].Width;


				// Create players
				for (int i = 0; i < 4; i++)
				{
					m_players[i] = new AnimatedObject2d();
					m_players[i].AnimationSetPath = PlayerSelector.PLAYER_SELECTOR[i];
					m_players[i].CurrentAnimation = 50;
					m_players[i].Init();

					m_guns[i] = new Gun(null);
					m_guns[i].Init();
				}

				// Explosions
				GameFX.AllocateFX(GameFX.Types.Explosion, 20);
			}

			m_fsm.SetState((byte)States.Idle);
		}

		/// <summary>
		/// Null checks cover the case where Init skipped creating players and guns while
		/// serializing.
		/// </summary>
		public override void Uninit()
		{
			for (int i = 0; i < 4; i++)
			{
				if (m_players[i] != null)
				{
					m_players[i].Uninit();
				}
				if (m_guns[i] != null)
				{
					m_guns[i].Uninit();
				}
			}
			base.Uninit();
		}

		public override void Reset()
		{
			base.Reset();

			for (int i = 0; i < NB_LAYERS; i++)
				m_fLayerPos[i] = 0.0f;

			// Outside the editor, each gun gets a random receiver, barrel, magazine, sight and
			// stock. Some of these may be null, which leaves that part unset.
			if (!ContextManager.Singleton.EditorMode)
			{
				for (int i = 0; i < 4; i++)
				{
					m_guns[i].SetGunPart(WeaponParts.Receiver,
					GetRandomGunPart(WeaponParts.Receiver));
					m_guns[i].SetGunPart(WeaponParts.Barrel,
					GetRandomGunPart(WeaponParts.Barrel));
					m_guns[i].SetGunPart(WeaponParts.Magazine,
					GetRandomGunPart(WeaponParts.Magazine));
					m_guns[i].SetGunPart(WeaponParts.Sight,
					GetRandomGunPart(WeaponParts.Sight));
					m_guns[i].SetGunPart(WeaponParts.Stock,
					GetRandomGunPart(WeaponParts.Stock));
				}
			}

			m_bReachedSpot = false;
			m_bJustReset = true;

			m_fsm.SetState((byte)States.Idle);
		}

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);

			// Armed by UpdateLogo 0.5 s after the logo stops zooming.
			if (m_fColonelVOTimer > 0.0f)
			{
				m_fColonelVOTimer -= i_fDeltaTime;
				if (m_fColonelVOTimer <= 0.0f)
				{
					AudioManager.Singleton.PlaySound(305);
				}
			}

			// While waiting for start, or on the tick right after a reset, only the blink timer
			// runs. Otherwise any input jumps straight to WaitForPressStart and skips the rest of
			// the intro.
			if (m_fsm.IsInState((byte)States.WaitForPressStart) || m_bJustReset)
			{
				m_fBlinkTimer -= i_fDeltaTime;
				if (m_fBlinkTimer <= 0.0f)
				{
					m_fBlinkTimer = 1.5f;
				}
			}
			else
			{
				if (InputManager.Singleton.SomeonePressedSomething())
				{
					m_fsm.ChangeState((byte)States.WaitForPressStart);
				}
			}

			m_bJustReset = false;
		}

		/// <summary>
		/// Picks a gun part by counting down a random number of matching item types, walking the
		/// item type list and wrapping at Count. For every part type except the one whose enum
		/// value is zero, there is first a 10% chance of returning null. For barrel, magazine,
		/// sight and stock, item types with no info also count as matches, so landing on one
		/// returns null. For example, with random = 2 the code returns the second matching entry it
		/// reaches from AcidGrenadeItem.
		/// </summary>
		private GunPartInfo GetRandomGunPart(WeaponParts i_weaponPart)
		{
			int percent = 0;

			if (i_weaponPart != 0)
			{
				percent = ParisMath.GetRandom(0, 100);
				if (percent < 10)
					return null;
			}

			// Pick a random part
			int random = ParisMath.GetRandom(1, 283);
			ItemType itemType = ItemType.AcidGrenadeItem;

			while (random > 0)
			{
				ItemInfo itemInfo = ItemData.GetItemInfo(itemType);
				bool bOk = false;

				switch (i_weaponPart)
				{
					case WeaponParts.Barrel:
						if ((itemInfo is BarrelPartInfo) || (itemInfo == null))
							bOk = true;
						break;
					case WeaponParts.Receiver:
						if (itemInfo is ReceiverPartInfo)
							bOk = true;
						break;
					case WeaponParts.Magazine:
						if ((itemInfo is MagazinePartInfo) || (itemInfo == null))
							bOk = true;
						break;
					case WeaponParts.Sight:
						if ((itemInfo is SightPartInfo) || (itemInfo == null))
							bOk = true;
						break;
					case WeaponParts.Stock:
						if ((itemInfo is StockPartInfo) || (itemInfo == null))
							bOk = true;
						break;
				}

				if (bOk)
				{
					random--;
					if (random == 0)
						return (GunPartInfo)itemInfo;
				}

				// Casting the increment back to the enum relies on item types being numbered one
				// after another from AcidGrenadeItem up to the last type before Count.
				itemType = (ItemType)itemType + 1;
				if (itemType >= ItemType.Count)
					itemType = ItemType.AcidGrenadeItem;
			}

			return null;
		}


		protected override void AddStates()
		{
			base.AddStates();

			m_fsm.AddState(new FSM.State(StateIdle));
			m_fsm.AddState(new FSM.State(StateExplode));
			m_fsm.AddState(new FSM.State(StateFlash));
			m_fsm.AddState(new FSM.State(StateShowLogo));
			m_fsm.AddState(new FSM.State(StateWaitForPressStart));
			m_fsm.AddState(new FSM.State(StateLoadIntro));
		}

		public override void RenderMainHUDForCamera()
		{
			base.RenderMainHUDForCamera();

			// Players are drawn only once the logo sequence has started.
			if (m_fsm.IsInState((byte)States.WaitForPressStart) ||
				m_fsm.IsInState((byte)States.ShowLogo))
				RenderPlayers();
		}

		/// <summary>
		/// When a scene is active, the sprite batch is restarted in BackToFront mode, so the values
		/// passed per player sort the layers rather than call order doing so. Those values are 0.7
		/// for the body, 0.5 for the next animation drawn on the same frame, and 0.6 for the gun.
		/// Deferred mode is restored afterwards for later HUD drawing.
		/// </summary>
		private void RenderPlayers()
		{
			Renderer renderer = Renderer.Singleton;

			if (Scene2d.Active != null)
			{
				renderer.End();
				renderer.Begin(false, Vector2.Zero, SpriteSortMode.BackToFront, Renderer.Singleton.CurrentViewport, renderer.GameScale);
			}

			for (int i = 0; i < 4; i++)
			{
				m_players[i].Render(0.7f);
				m_players[i].Render(0.5f, m_players[i].CurrentAnimation + 1, m_players[i].CurrentFrameID);

				m_guns[i].Render(m_players[i].Position2D.ToVector3(), Player.GUN_OFFSET_STANDING, m_players[i].HorizontalFlipped, 0, 0.6f);
			}

			if (Scene2d.Active != null)
			{
				renderer.End();
				renderer.Begin(false, Vector2.Zero, SpriteSortMode.Deferred, Renderer.Singleton.CurrentViewport, renderer.GameScale);
			}
		}

		/// <summary>
		/// Drawn only after the players reach the centre. In the Show state the scale falls from 10
		/// to 1 as the timer runs out. For example, at half the Show time the scale is 9 × 0.5 + 1
		/// = 5.5.
		/// </summary>
		private void RenderLogo()
		{
			if (m_bReachedSpot)
			{
				Renderer renderer = Renderer.Singleton;

				float bannerScale = (m_bannerState == MainHUD.BannerState.Show) ? 9.0f * 
					(m_fLocalTimer / MainHUD.MISSIONBANNER_TIMING[(int)m_bannerState]) + 1.0f : 1.0f;

				Vector2 vSize = new Vector2(m_logo.Width, m_logo.Height);
				Vector2 vSizeZoom = vSize * bannerScale;

				// Centres the scaled logo on a point 40 pixels above screen centre, which is half
				// of the 80 subtracted. The position is truncated to whole pixels.
				Vector2 vPos = (Constants.GAME_SCREENSIZE - new Vector2(0, 80)) / 2 - vSizeZoom/2;
				vPos.X = (int)vPos.X;
				vPos.Y = (int)vPos.Y;

				renderer.DrawTexture(m_logo, Vector2.Zero, Vector2.Zero, vPos, vSizeZoom, 0, Vector2.Zero, SpriteEffects.None, Color.White, 0);

				if (m_bannerState == MainHUD.BannerState.Flash)
				{
					Color col = Color.White;
					// The flash overlay's alpha is the fraction of Flash time left, so it starts
					// opaque and fades to clear.
					col.A = (byte)((255.0f) * (m_fLocalTimer / MainHUD.MISSIONBANNER_TIMING[(int)MainHUD.BannerState.Flash]));

					renderer.DrawTexture(m_logoFlash, Vector2.Zero, Vector2.Zero, vPos, vSizeZoom, 0, Vector2.Zero,
						SpriteEffects.None, col, 0);
				}
			}
		}

		/// <summary>
		/// On displays wider than the game's aspect ratio, black boxes mask both sides. Each box is
		/// (display width / game scale − game width) / 2 wide. For example, a 1920-wide display at
		/// scale 3 with a 480-wide game gives (640 − 480) / 2 = 80.
		/// </summary>
		public override void RenderOverDrapes()
		{
			base.RenderOverDrapes();
			Renderer renderer = Renderer.Singleton;

			float aspectRatio = Constants.GAME_SCREENSIZE.X / Constants.GAME_SCREENSIZE.Y;

			if (renderer.GraphicsDevice.Viewport.AspectRatio > aspectRatio)
			{
                int height = renderer.GraphicsDevice.DisplayMode.Height;
                int width = renderer.GraphicsDevice.DisplayMode.Width;
                int borderWidth = (int)(((width / renderer.GameScale) - Constants.GAME_SCREENSIZE.X) / 2.0f);

                renderer.DrawBox(new Rectangle(-borderWidth, 0, borderWidth, height), Color.Black);
                renderer.DrawBox(new Rectangle((int)Constants.GAME_SCREENSIZE.X, 0, borderWidth, height), Color.Black);
			}
		}

		public override void RenderUnderGame()
		{
			if (!ContextManager.Singleton.EditorMode)
			{
				var renderer = Renderer.Singleton;

				var shakeOffset = Vector2.Zero;
				if (Scene2d.Active != null && Scene2d.Active.CurrentCamera != null)
					shakeOffset = Scene2d.Active.CurrentCamera.ShakeOffset;

				for (int i = 0; i < NB_LAYERS; i++)
				{
					// Each layer starts at minus its scroll offset plus any camera shake. Copies
					// are placed one width apart until the screen width is covered.
					var offset = -new Vector2(m_fLayerPos[i], 0) + shakeOffset;

					while (offset.X < Constants.GAME_SCREENSIZE.X)
					{
						renderer.DrawTexture(m_playfieldLayers[i], Vector2.Zero, Vector2.Zero, offset, Vector2.Zero, Color.White);

						offset.X += m_playfieldLayers[i].Width;
					}
				}
			}

			base.RenderUnderGame();
		}

        /// <summary>
        /// Steps the logo sequence each time m_fLocalTimer expires. When Show ends, an impact sound
        /// plays, the delayed voice line is armed, the camera shakes and the theme music starts.
        /// When Rumble ends, the sequence moves on. When Flash ends, the FSM moves to
        /// WaitForPressStart.
        /// </summary>
        public void UpdateLogo(float i_fDeltaTime)
        {
            if (m_fLocalTimer > 0.0f)
            {
                m_fLocalTimer -= i_fDeltaTime;
                if (m_fLocalTimer <= 0.0f)
                {
                    switch (m_bannerState)
                    {
                        case MainHUD.BannerState.Show:
                            m_bannerState++;
                            m_fLocalTimer = MainHUD.MISSIONBANNER_TIMING[(int)m_bannerState];

                            AudioManager.Singleton.PlaySound(198);

                            m_fColonelVOTimer = 0.5f;

                            Scene2d.Active.ApplyGeneralCameraShake(new Vector2(0.0f, 10.0f), WAIT_TO_EXPLODE);
                            AudioManager.Singleton.PlayMusic(MUSIC, true, false);
                            break;
                        case MainHUD.BannerState.Rumble:
                            m_bannerState++;
                            m_fLocalTimer = MainHUD.MISSIONBANNER_TIMING[(int)m_bannerState];
                            break;
                        case MainHUD.BannerState.Flash:
                            m_bannerState++;
                            m_fLocalTimer = 0.0f;
                            m_fsm.ChangeState((byte)States.WaitForPressStart);
                            break;
                    }
                }
            }
        }

		/// <summary>
		/// The players run in until the group's centre reaches mid-screen. After that they stay in
		/// place while the logo sequence runs and the background layers scroll, which makes them
		/// appear to keep running.
		/// </summary>
		private void UpdatePlayerPos(float i_fDeltaTime)
		{
			// Update players
			if (!m_bReachedSpot)
			{
				m_fPlayerPos += PlayerSettings.WEIGHTINFO[(int)PlayerSettings.Weight.Normal].m_fRunSpeed * i_fDeltaTime;
				if (m_fPlayerPos >= Constants.GAME_SCREENSIZE.X / 2)
				{
					m_fPlayerPos = Constants.GAME_SCREENSIZE.X / 2;
					m_bReachedSpot = true;
				}
			}
			else
			{
				UpdateLogo(i_fDeltaTime);

				// Update playfield
				for (int i = 0; i < NB_LAYERS; i++)
				{
					m_fLayerPos[i] += PlayerSettings.WEIGHTINFO[(int)PlayerSettings.Weight.Normal].m_fRunSpeed * i_fDeltaTime * m_playfieldSpeed[i];
					if (m_fLayerPos[i] > m_playfieldLayers[i].Width)
						m_fLayerPos[i] -= m_playfieldLayers[i].Width;
				}
			}

			// Update animations
			Vector3 pos = new Vector3(m_fPlayerPos, 233, 0);

			// Footsteps
			if (m_players[0].HasJustChangedFrame && m_players[0].CurrentFrameID == 3)
				AudioManager.Singleton.PlaySound(153);
			else if (m_players[0].HasJustChangedFrame && m_players[0].CurrentFrameID == 7)
				AudioManager.Singleton.PlaySound(154);

			for (int i = 0; i < 4; i++)
			{
				// Slots 0 and 1 sit 130 from the centre and slots 2 and 3 sit 50 from it. Odd
				// slots are mirrored to the left, which puts players at +130, −130, +50 and −50.
				Vector3 offset = PLAYER_OFFSET;
				if (i / 2 < 1)
					offset += new Vector3(80.0f, 0, 0.0f);

				m_players[i].SetPosition(pos + offset * ((i % 2 == 1) ? -1 : 1));
				m_players[i].Tick(i_fDeltaTime);
				m_guns[i].Tick(i_fDeltaTime);
			}
		}

		private void KillEnemies()
		{
			// The enemy list is copied before the loop so the scene can change its own collection
			// while enemies are disabled or damaged. In WaitForPressStart enemies are simply
			// deactivated. Otherwise they take 5000 incendiary damage.
			foreach (Enemy enemy in Scene2d.Active.GetGameObjectsOfType<Enemy>().ToList())
			{
				if (m_fsm.IsInState((byte)States.WaitForPressStart))
					enemy.Active = false;

				else
					enemy.DoDamage(null, new MKDamageInfo(null, 5000.0f, 5000.0f, ElementalType.Incendiary, DamageType.Normal, false));
			}
		}

		/// <summary>
		/// Resets the player list and adds one player for the input that pressed start, giving that
		/// player control of popups. Setting the blink timer to its maximum keeps the prompt
		/// visible during the one-second fade to the main menu.
		/// </summary>
		private void PressedStart(ParisInputType i_inputType)
		{
			PlayerManager.Singleton.ResetPlayers();
			PlayerManager.Singleton.AddPlayer(i_inputType);
			ContextManager.Singleton.Popup.MainController = PlayerManager.Singleton.Players[0].Controller;

			AudioManager.Singleton.PlaySound(231);

			m_fBlinkTimer = float.MaxValue;

			ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1.0f, Color.Black);
		}

		#region States

		public void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_fLocalTimer = WAIT_TO_EXPLODE;
					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					m_fLocalTimer -= i_fDeltaTime;

					if (m_fLocalTimer <= 0.0f)
						m_fsm.ChangeState((byte)States.Explode);
					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					break;
			}
		}

		public void StateExplode(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_fLocalTimer = EXPLODE_TIME;
					m_fExplodeDelay = 0.0f;
					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					m_fLocalTimer -= i_fDeltaTime;
					m_fExplodeDelay -= i_fDeltaTime;
					if (m_fExplodeDelay <= 0.0f)
					{
						// The next explosion is scheduled 0.01 to 0.1 s later, at a random point
						// at least 50 pixels inside the screen edges. It uses one of two sounds,
						// 78 or 79.
						m_fExplodeDelay = ParisMath.GetRandom(1, 10) / 100.0f;

						Vector2 vPos = (ParisMath.GetRandom(new Rectangle(50, 50, (int)Constants.GAME_SCREENSIZE.X - 100, (int)Constants.GAME_SCREENSIZE.Y - 100)));
						GameFX.Spawn(GameFX.Types.Explosion, vPos.ToVector3());

						AudioManager.Singleton.PlaySound(78 + ParisMath.GetRandom(0, 1));
					}

					// When the one-second explosion phase ends, enemies are killed before moving
					// to Flash.
					if (m_fLocalTimer <= 0.0f)
					{
						KillEnemies();
						m_fsm.ChangeState((byte)States.Flash);
					}
					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					break;
			}
		}
        	
		public void StateFlash(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_fLocalTimer = EXPLODE_TIME * 0.4f;
					Scene2d.Active.FlashColor = Color.White;

					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					m_fLocalTimer -= i_fDeltaTime;

					// The flash colour fades linearly from white to transparent black over 0.4 s.
					// The destructor turns the flash off even if the state is left early.
					float c = m_fLocalTimer / (EXPLODE_TIME * 0.4f);
					Scene2d.Active.FlashColor = new Color(c, c, c, c);

					if (m_fLocalTimer <= 0.0f)
						m_fsm.ChangeState((byte)States.ShowLogo);

					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;
					break;
			}
		}

		public void StateShowLogo(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					// Players start 240 to the left of the screen, and the logo and scroll
					// positions restart for the run-in.
					m_fPlayerPos = -240;
					m_bannerState = MainHUD.BannerState.Show;
					m_fLocalTimer = MainHUD.MISSIONBANNER_TIMING[(int)m_bannerState];

					for (int i = 0; i < NB_LAYERS; i++)
						m_fLayerPos[i] = 0.0f;

					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					UpdatePlayerPos(i_fDeltaTime);
					break;

				case Paris.System.FSM.FSM.StateStep.Render:
					RenderLogo();
					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					break;
			}
		}

		public void StateWaitForPressStart(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				// The constructor sets the end-of-sequence layout (players centred, logo at rest,
				// music playing) so that skipping the intro with any input looks the same as
				// letting it finish.
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_bReachedSpot = true;
					m_fPlayerPos = Constants.GAME_SCREENSIZE.X / 2;
					m_bannerState = MainHUD.BannerState.Idle;

					KillEnemies();

					if (!AudioManager.Singleton.IsMusicPlaying)
					{
						AudioManager.Singleton.PlayMusic(MUSIC, true, false);
					}

					m_idleTimer = 0.0f;

					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					UpdatePlayerPos(i_fDeltaTime);

					m_idleTimer += i_fDeltaTime;

					// After 30 seconds with no start press, the title screen switches to the intro
					// scene and tells it it came from here.
					if(m_idleTimer > 30.0f)
					{
						Intro.InTitleScreen = true;

						AudioManager.Singleton.StopMusic(false);
						ContextManager.Singleton.SwitchToContext("2d\\Level\\Scene2d\\Intro", 1.0f, Color.Black, false, false, null);
					}

					else
					{
						ParisInputType pressType = InputManager.Singleton.SomeonePressedStart(false);
						if (pressType != ParisInputType.None)
						{
							PressedStart(pressType);
						}
					}
					break;

				case Paris.System.FSM.FSM.StateStep.Render:
					RenderLogo();

					var renderer = Renderer.Singleton;

					// Copyright text

                    int font = 0;
                    renderer.DrawTextAligned(font, TITLESCREEN_COPY_LINE2_POS + TITLESCREEN_COPY_LINE_SHADOW_OFFSET, TITLESCREEN_COPY_LINE_2, Color.Black, Renderer.Alignement.Centered);
					renderer.DrawTextAligned(font, TITLESCREEN_COPY_LINE2_POS, TITLESCREEN_COPY_LINE_2, TITLESCREEN_TEXT_COLOR, Renderer.Alignement.Centered);



					// Shows the prompt only while the blink timer is above the hide window.
					if (m_fBlinkTimer > BLINK_OUT_DURATION)
					{
						Renderer.Singleton.DrawTextAligned(0, TITLESCREEN_PRESSSTART_POS, LocManager.Singleton.GetString((int)LocID.mnuPressStart), Color.White, Renderer.Alignement.Centered);
					}

					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					break;
			}
		}

		public void StateLoadIntro(Paris.System.FSM.FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					break;

				case Paris.System.FSM.FSM.StateStep.Tick:
					break;

				case Paris.System.FSM.FSM.StateStep.Destructor:
					break;
			}
		}

		#endregion
	}
}
