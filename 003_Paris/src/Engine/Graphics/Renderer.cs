/*
 * Wraps the XNA/MonoGame graphics device for the game. It owns the sprite batch, a one-pixel
 * texture, an alpha-test effect and the font manager, and offers helpers that draw textures,
 * lines, boxes, circles and text. The instance is normally reached through Singleton, built either
 * around a Game (which creates a GraphicsDeviceManager) or around an existing GraphicsDevice. Init
 * must run before any drawing: it loads the pixel texture, creates the sprite batch, sizes the
 * back buffer and sets up the alpha-test effect. Each frame, draw calls are bracketed by Begin,
 * which picks the viewport and builds a camera matrix from Position, Angle and scale, and End.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Font;
using Paris.Engine.Graphics.Animations;
using Paris.System.Input;

namespace Paris.Engine.Graphics
{
    public class Renderer
    {
        /// <summary>
        /// Horizontal anchor for DrawTextAligned. Left draws from the given X, Centered shifts left
        /// by half the measured width, and Right shifts left by the full width.
        /// </summary>
        public enum Alignement
        {
            Left,
            Right,
            Centered,
        }

        /// <summary>
        /// Never assigned, so it stays the default struct with Width 0. Passing it to Begin keeps
        /// the viewport built by SetViewport, or else leaves the device's viewport as it is.
        /// </summary>
        public static Viewport INVALID_VIEWPORT;

        private static Renderer ms_instance;

        public Microsoft.Xna.Framework.Graphics.GraphicsDevice GraphicsDevice
        {
            get
            {
                // Renderers built from a Game take the device from their GraphicsDeviceManager.
                // Renderers built from an existing device return that device.
                return m_graphics != null ? m_graphics.GraphicsDevice : m_graphicsDevice;
            }
        }

        /// <summary>
        /// Half-pixel shift placed before the projection of the alpha-test effect, both in Init and
        /// in SetRenderTarget.
        /// </summary>
        private Microsoft.Xna.Framework.Matrix m_halfPixelOffset = Microsoft.Xna.Framework.Matrix.CreateTranslation(-0.5f, -0.5f, 0);

        private Color m_clearColor = Color.Black;

        /// <summary>
        /// Only one of these two is set, depending on which constructor ran. The null
        /// GraphicsDeviceManager is what turns Fullscreen, SetBackBuffer and the first branch of
        /// SetViewport into no-ops for device-built renderers.
        /// </summary>
        private GraphicsDevice m_graphicsDevice;
        private GraphicsDeviceManager m_graphics;
        
        /// <summary>
        /// Stays null until Init runs. Begin checks for null before using it, but SetRenderTarget
        /// does not, so SetRenderTarget needs Init first.
        /// </summary>
        private AlphaTestEffect m_alphaTestFX;

        private FontManager m_fontManager = new FontManager();

        /// <summary>
        /// The fullscreen state that SetBackBuffer sizes for. Init copies it from Fullscreen, and
        /// the Fullscreen setter writes it before resizing.
        /// </summary>
        private bool m_bGoingFullscreen;

        private Color m_lastDrawTextColor = Color.White;
        /// <summary>
        /// Holds the color of the most recent DrawText or DrawTextAligned call. After the String
        /// DrawText path, this includes any ForcedTextColor.
        /// </summary>
        public Color LastDrawTextColor
        {
            get { return m_lastDrawTextColor; }
            set { m_lastDrawTextColor = value; }
        }

        // --- OFFSET ---
        private Vector2 m_vOffset = Vector2.Zero;
        /// <summary>
        /// Added to positions in DrawTexture, DrawLine and DrawText, on top of the Begin camera
        /// matrix. DrawBox does not add it.
        /// </summary>
        public Vector2 Offset
        {
            get { return m_vOffset; }
            set { m_vOffset = value; }
        }

        protected SpriteBatch m_spriteBatch;

        /// <summary>
        /// Zero means nothing is forced: the Game constructor then sets GameScale to 3, and
        /// SetBackBuffer also starts from 3. There is only a setter, so the value must be set
        /// before CreateSingleton for the constructor to see it.
        /// </summary>
        private static float ms_fForcedScale = 0.0f;
        public static float ForcedScale
        {
            set { ms_fForcedScale = value; }
        }
        private float m_fScale = 1.0f;
        public float Scale
        {
            get { return m_fScale; }
            set { m_fScale = value; }
        }
        private float m_fGameScale = 1.0f;
        public float GameScale
        {
            get { return m_fGameScale; }
            set { m_fGameScale = value; }
        }
        /// <summary>
        /// This is the default scale for Begin(bool, Vector2). For example, Scale 1 with GameScale
        /// 3 gives 3.
        /// </summary>
        public float TotalScale
        {
            get { return Scale * GameScale; }
        }
        /// <summary>
        /// Camera position in game units and rotation in degrees. CalculateRenderMatrix reads both
        /// on every Begin.
        /// </summary>
        private Vector2 m_vPosition = Vector2.Zero;
        public Vector2 Position { get { return m_vPosition; } set { m_vPosition = value; } }
        private float m_fAngle;
        public float Angle { get { return m_fAngle; } set { m_fAngle = value; } }

        private bool m_bHasNoMouse = true;
        public bool HasNoMouse { get { return m_bHasNoMouse; } set { m_bHasNoMouse = value; } }

        private bool m_bMouseVisible;
        /// <summary>
        /// Always false while HasNoMouse is true, whatever value was set.
        /// </summary>
        public bool IsMouseVisible { get { return m_bMouseVisible && !m_bHasNoMouse; } set { m_bMouseVisible = value; } }

        public FontManager Fontmanager { get { return m_fontManager; } }
        public Color ClearColor { get { return m_clearColor; } set { m_clearColor = value; } }

        /// <summary>
        /// When set, replaces the color in the String DrawText path (and every overload routed
        /// through it). The StringBuilder DrawText ignores it.
        /// </summary>
        Color? m_forcedTextColor = null;
        public Color? ForcedTextColor { get { return m_forcedTextColor; } set { m_forcedTextColor = value; } }

        private Viewport m_viewPort;

        private ButtonRender m_buttonRender = new ButtonRender();
        public ButtonRender ButtonRender { get { return m_buttonRender; } }

        /// <summary>
        /// Keyboard key shown for each menu button (in ButtonRender.BRButtons bit order) when the
        /// menus are driven from the keyboard; given to Init.
        /// </summary>
        public int[] KeyboardButtons { get; private set; }

        /// <summary>
        /// The face-to-face choice of the two player options (players sharing one screen from
        /// opposite sides), kept here for the option menus and Settings.cfg.
        /// </summary>
        public bool TwoPlayerFaceToFaceMode { get; set; }

        /// <summary>
        /// The viewport Begin draws into when given none: the one SetViewport built, else the
        /// device's.
        /// </summary>
        public Viewport CurrentViewport
        {
            get { return (m_viewPort.Width > 0) ? m_viewPort : GraphicsDevice.Viewport; }
        }

        private Microsoft.Xna.Framework.Game m_game;

        private AnimatedObject2d m_mouseCursor;

        private Texture2D m_pixel;

        public SpriteBatch SpriteBatch { get { return m_spriteBatch; } }

        public Microsoft.Xna.Framework.GraphicsDeviceManager GraphicsMgr
        {
            get { return m_graphics; }
        }

        public Vector2 ScreenSize
        {
            // The constant game resolution, not the window or back-buffer size.
            get { return Constants.GAME_SCREENSIZE; }
        }

        public bool Fullscreen
        {
            get 
            { 
                // Renderers without a GraphicsDeviceManager always report windowed.
                return GraphicsMgr != null ? 
                    GraphicsMgr.IsFullScreen 
                    : false;
            }
            set
            {
                // With no GraphicsDeviceManager the setter does nothing. Otherwise it records the
                // target state first, because SetBackBuffer reads m_bGoingFullscreen to pick the
                // size, and then applies it.
                if (GraphicsMgr != null)
                {
                    m_bGoingFullscreen = value;
                    GraphicsMgr.IsFullScreen = value;
                    SetBackBuffer();
                }
            }
        }

        public static Renderer Singleton
        {
            get { return ms_instance; }
        }
        /// <summary>
        /// Only the first call constructs. Later calls return the existing instance and ignore
        /// their arguments. The Game constructor itself never sets ms_instance, so it is registered
        /// only through this method.
        /// </summary>
        public static Renderer CreateSingleton(Microsoft.Xna.Framework.Game game, bool i_bStartWindowed)
        {
            if (ms_instance == null)
            {
                ms_instance = new Renderer(game, i_bStartWindowed);
            }
            return ms_instance;
        }

        public Renderer(Microsoft.Xna.Framework.Game i_game, bool i_bStartWindowed)
        {
            m_game = i_game;
            m_graphics = new GraphicsDeviceManager(i_game);

            // Starting windowed overrides Constants.FULLSCREEN. Otherwise that constant decides.
            if (i_bStartWindowed)
            {
                m_graphics.IsFullScreen = false;
            }
            else
            {
                m_graphics.IsFullScreen = Constants.FULLSCREEN;
            }
            m_graphics.PreferMultiSampling = false;

            // This GameScale is provisional. Init calls SetBackBuffer, which recomputes it from
            // the size it actually chooses.
            if (ms_fForcedScale == 0)
            {
                GameScale = 3;
            }
            else
            {
                GameScale = ms_fForcedScale;
            }
        }

        /// <summary>
        /// Builds around a device created elsewhere, with no GraphicsDeviceManager. When
        /// i_bCreateSingleton is true it replaces any existing singleton without a check, unlike
        /// CreateSingleton.
        /// </summary>
        public Renderer(GraphicsDevice l_graphicsDevice, bool i_bCreateSingleton)
        {
            if (i_bCreateSingleton)
            {
                ms_instance = this;
            }
            m_graphicsDevice = l_graphicsDevice;

            GameScale = 3;
        }

        /// <summary>
        /// The order matters. The pixel texture is loaded through ContextManager, the sprite batch
        /// needs the device, and SetBackBuffer runs before the projection below reads the viewport
        /// size.
        /// </summary>
        public virtual void Init()
        {
            CreatePixelTexture();
            m_spriteBatch = new SpriteBatch(GraphicsDevice);
            m_bGoingFullscreen = Fullscreen;
            SetBackBuffer();

            // Neuter the built-in alpha test effect so we can use it for our own purpose
            m_alphaTestFX = new AlphaTestEffect(GraphicsDevice);
            // Maps pixel coordinates with (0,0) at the top left and (Width,Height) at the bottom
            // right, with depth from 0 to 1.
            Matrix l_screenProj = Matrix.CreateOrthographicOffCenter(0,           //Left
                GraphicsDevice.Viewport.Width,    //Right
                GraphicsDevice.Viewport.Height,   //Bottom
                0,               //Top
                0, 1);           //Near distance, far distance
            m_alphaTestFX.VertexColorEnabled = true;
            m_alphaTestFX.DiffuseColor = Color.White.ToVector3();
            // Only pixels with alpha greater than 0 pass. Fully transparent texels are therefore
            // discarded instead of writing depth when Begin uses this effect for depth-sorted
            // modes.
            m_alphaTestFX.AlphaFunction = CompareFunction.Greater;
            m_alphaTestFX.ReferenceAlpha = (byte)(0);
            m_alphaTestFX.World = Matrix.Identity;
            m_alphaTestFX.View = Matrix.Identity;
            m_alphaTestFX.Projection = m_halfPixelOffset * l_screenProj;
        }

        /// <summary>
        /// Stores the key table before running the common Init, so it is set by the time anything
        /// drawn after Init reads it.
        /// </summary>
        public void Init(int[] i_keyboardButtons)
        {
            KeyboardButtons = i_keyboardButtons;
            Init();
        }

        public void LoadFonts(String[] i_fontList)
        {
            m_fontManager.LoadFonts(i_fontList);
        }

        /// <summary>
        /// The OS cursor is shown when there is no custom cursor and IsMouseVisible is true, or at
        /// any time in windowed mode. In fullscreen with a custom cursor it is hidden, and
        /// RenderCursor draws the animated one instead. It is written only on change.
        /// </summary>
        public virtual void Tick(float i_fDeltaTime)
        {
            if (m_game != null)
            {
                bool l_bIsMouseVisible =
                    ((m_mouseCursor == null && IsMouseVisible) || Fullscreen == false);
                
                if (m_game.IsMouseVisible != l_bIsMouseVisible)
                {
                    m_game.IsMouseVisible = l_bIsMouseVisible;
                }

                if (m_mouseCursor != null)
                {
                    m_mouseCursor.Tick(i_fDeltaTime);
                }
            }            
        }

        public virtual void Uninit()
        {
        }

        /// <summary>
        /// Moves the centre of the viewport to the origin, scales, rotates about that centre, then
        /// moves to round(Position + i_vPos + half) * scale. For example, with a 960x540 viewport
        /// (half 480,270), Position (0,0), i_vPos (0,0) and scale 3, the point (480,270) lands at
        /// (1440,810). Rounding before scaling snaps the camera to whole game units.
        /// </summary>
        private Matrix CalculateRenderMatrix(Vector2 i_vPos, float i_fScale)
        {
            float l_fRadAngle = ParisMath.DegreeToRadian(Angle);
            Vector2 l_vHalfScreenSize = ScreenSize / 2;
            float l_fScale = i_fScale;
            Vector2 l_vPositionToUse;

            // Uses half of the game size only while the device viewport has zero width.
            if (GraphicsDevice.Viewport.Width > 0)
            {
                l_vHalfScreenSize = new Vector2(GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height) / 2;
            }

            l_vPositionToUse = new Vector2(
                (float)Math.Round(Position.X + i_vPos.X + l_vHalfScreenSize.X) * l_fScale,
                (float)Math.Round(Position.Y + i_vPos.Y + l_vHalfScreenSize.Y) * l_fScale);

            // Build a transformation matrix given the scaling and position transformation
            return
                Matrix.CreateTranslation(-l_vHalfScreenSize.X, -l_vHalfScreenSize.Y, 0) *
                Matrix.CreateScale(i_fScale, i_fScale, 1) *
                Matrix.CreateRotationZ(l_fRadAngle) *
                Matrix.CreateTranslation(l_vPositionToUse.X, l_vPositionToUse.Y, 0);
        }

        public void Begin(bool i_bDoClear, Vector2 i_vPos)
        {
            Begin(i_bDoClear, i_vPos, SpriteSortMode.Deferred, INVALID_VIEWPORT, TotalScale);
        }
        public void Begin(bool i_bDoClear, Vector2 i_vPos, Viewport i_viewPort, float i_fScale)
        {
            Begin(i_bDoClear, i_vPos, SpriteSortMode.Deferred, i_viewPort, i_fScale);
        }
        /// <summary>
        /// Clearing happens before the viewport is switched. A zero-width i_viewPort means: use
        /// SetViewport's viewport if one was built, or else keep the device's current one.
        /// </summary>
        public void Begin(bool i_bDoClear, Vector2 i_vPos, SpriteSortMode i_sortMode, Viewport i_viewPort, float i_fScale)
        {
            if(i_bDoClear)
                GraphicsDevice.Clear(m_clearColor);

            if (i_viewPort.Width == 0)
            {
                if (m_viewPort.Width > 0)
                {
                    GraphicsDevice.Viewport = m_viewPort;
                }
            }
            else
            {
                GraphicsDevice.Viewport = i_viewPort;
            }

            Vector2 l_vPositionToUse = i_vPos;

            // Applies only in fullscreen and only when drawing to the back buffer (no render
            // target bound). It centres the game vertically on the display, in game units. For
            // example, a 1080-pixel display with GameScale 3 gives (int)(1080/3) = 360, so a
            // 300-unit-tall screen is pushed down by 30.
            if (Fullscreen && GraphicsDevice.GetRenderTargets().Length == 0)
            {
                l_vPositionToUse.Y += ((int)(GraphicsDevice.DisplayMode.Height / GameScale) - Constants.GAME_SCREENSIZE.Y) / 2.0f;
            }

            // Build a transformation matrix given the scaling and position transformation
            Matrix renderMatrix = CalculateRenderMatrix(l_vPositionToUse, i_fScale);

            // Depth-sorted modes draw through the alpha-test effect with the default depth state.
            // The effect gets the render matrix as World so those sprites share the camera
            // transform. Every other mode uses SpriteBatch's own effect and no depth buffer.
            bool l_bAlphaTest = i_sortMode == SpriteSortMode.BackToFront || i_sortMode == SpriteSortMode.FrontToBack;

            if (l_bAlphaTest && m_alphaTestFX != null)
            {
                m_alphaTestFX.World = renderMatrix;
            }
            // Point sampling keeps texels unfiltered when they are scaled up by GameScale.
            m_spriteBatch.Begin(i_sortMode, BlendState.AlphaBlend, SamplerState.PointClamp, l_bAlphaTest ? DepthStencilState.Default : DepthStencilState.None, GraphicsDevice.RasterizerState, l_bAlphaTest ? m_alphaTestFX : null, renderMatrix);
        }
        /// <summary>
        /// Binds the target, clears it and draws at the origin with GameScale, not TotalScale. Pair
        /// it with End(true) so the back buffer is restored.
        /// </summary>
        public void Begin(RenderTarget2D i_renderTarget, Matrix i_projection)
        {
            SetRenderTarget(i_renderTarget, i_projection);

            Begin(true, Vector2.Zero, SpriteSortMode.Deferred, INVALID_VIEWPORT, GameScale);
        }

        public void End()
        {
            End(false);
        }
        /// <summary>
        /// Passing true unbinds any render target, so later drawing goes to the back buffer again.
        /// </summary>
        public void End(bool i_bEndRenderTarget)
        {
            m_spriteBatch.End();

            if (i_bEndRenderTarget)
            {
                GraphicsDevice.SetRenderTarget(null);
            }
        }

        /// <summary>
        /// The projection affects only the alpha-test effect, that is, only depth-sorted Begin
        /// calls.
        /// </summary>
        public void SetRenderTarget(RenderTarget2D i_renderTarget, Matrix i_projection)
        {
            GraphicsDevice.SetRenderTarget(i_renderTarget);

            m_alphaTestFX.Projection = m_halfPixelOffset * i_projection;
        }

        /// <summary>
        /// The animated cursor is created on the first call and reused after that. Once it exists,
        /// Tick hides the OS cursor in fullscreen.
        /// </summary>
        public void SetCursorPath(String i_sFilename)
        {
            if (m_mouseCursor == null)
            {
                m_mouseCursor = new AnimatedObject2d();
            }

            m_mouseCursor.AnimationSetPath = i_sFilename;
        }

        public void RenderCursor()
        {
            // Uses the same condition as IsMouseVisible, plus a cursor having been set. The
            // position comes from InputManager on each call.
            if (!m_bHasNoMouse && m_bMouseVisible && m_mouseCursor != null)
            {
                m_mouseCursor.SetPosition(InputManager.Singleton.GetMousePosition());

                m_mouseCursor.Render();
            }
        }

        /// <summary>
        /// DrawLine and DrawBox silently draw nothing while this texture is null.
        /// </summary>
        public void CreatePixelTexture()
        {
            m_pixel = ContextManager.Singleton.LoadContent<Texture2D>("Global\\pixel");
        }

        public void DrawTexture(Texture2D i_texture, Vector2 i_vSourceTopLeftCorner, Vector2 i_vSourceSize, Vector2 i_vDestTopLeftCorner, Vector2 i_vDestSize, Color i_color)
        {
            DrawTexture(i_texture, i_vSourceTopLeftCorner, i_vSourceSize, i_vDestTopLeftCorner, i_vDestSize, 0, Vector2.Zero, SpriteEffects.None, i_color, 0);
        }
        /// <summary>
        /// A zero source size selects the whole texture. A zero destination size uses the texture's
        /// full size, not the source size; for example, a 16x16 source from a 64x32 texture is
        /// stretched to 64x32. The destination corner is rounded, and the sizes are truncated.
        /// </summary>
        public void DrawTexture(Texture2D i_texture, Vector2 i_vSourceTopLeftCorner, Vector2 i_vSourceSize, Vector2 i_vDestTopLeftCorner, Vector2 i_vDestSize, float i_fRotation, Vector2 i_origin, SpriteEffects i_effects, Color i_color, float i_fPriority)
        {
            Vector2 l_vSourceTopLeftCorner = i_vSourceTopLeftCorner;
            Vector2 l_vSourceSize;

            if (i_vSourceSize == Vector2.Zero)
            {
                l_vSourceSize.X = i_texture.Width;
                l_vSourceSize.Y = i_texture.Height;
            }
            else
            {
                l_vSourceSize = i_vSourceSize;
            }

            Vector2 l_vDestTopLeftCorner = i_vDestTopLeftCorner + Offset;
            Vector2 l_vDestSize;

            if (i_vDestSize == Vector2.Zero)
            {
                l_vDestSize.X = i_texture.Width;
                l_vDestSize.Y = i_texture.Height;
            }
            else
            {
                l_vDestSize = i_vDestSize;
            }
            
            float l_fAlpha = ((float)i_color.A) / 255;

            // Fully transparent colors are skipped without drawing anything.
            if (l_fAlpha == 0)
            {
                return;
            }

            // Scales RGB by alpha while keeping A unchanged, because multiplying a Color by a
            // float also scales A. For example, (255,255,255,128) becomes about (128,128,128,128).
            if (l_fAlpha != 1)
            {
                byte l_alpha = i_color.A;
                i_color *= l_fAlpha;
                i_color.A = l_alpha;
            }

            m_spriteBatch.Draw(i_texture,
                           new Rectangle((int)Math.Round(l_vDestTopLeftCorner.X),
                                         (int)Math.Round(l_vDestTopLeftCorner.Y),
                                         (int)l_vDestSize.X,
                                         (int)l_vDestSize.Y),
                           new Rectangle((int)l_vSourceTopLeftCorner.X,
                                         (int)l_vSourceTopLeftCorner.Y,
                                         (int)l_vSourceSize.X,
                                         (int)l_vSourceSize.Y),
                                i_color,
                                i_fRotation,
                                i_origin,
                                i_effects,
                                i_fPriority);
        }

        public void DrawLine(Vector2 start, Vector2 end, Color color)
        {
            DrawLine(start, end, 1, color);
        }
        /// <summary>
        /// Stretches the one-pixel texture into a rectangle i_iWidth tall and as long as the
        /// truncated distance, rotated about the start point. For example, (0,0) to (3,4) gives
        /// length 5 and an angle of about 0.927 radians. Offset is added and the endpoints are
        /// rounded first.
        /// </summary>
        public void DrawLine(Vector2 start, Vector2 end, int i_iWidth, Color color)
        {
            start += Offset;
            end += Offset;
            start.X = (int)Math.Round(start.X);
            start.Y = (int)Math.Round(start.Y);
            end.X = (int)Math.Round(end.X);
            end.Y = (int)Math.Round(end.Y);
            int width = i_iWidth;
            int distance = (int)Vector2.Distance(start, end);
            float angle = (float)Math.Atan2(end.Y - start.Y, (end.X - start.X));
            if (m_pixel != null)
            {
                m_spriteBatch.Draw(m_pixel, new Rectangle((int)start.X, (int)start.Y, distance, width), null, color, angle, Vector2.Zero, SpriteEffects.None, 0);
            }
        }

        public void DrawBox(Rectangle box, Color color)
        {
            DrawBox(box, color, 0.1f);
        }
        /// <summary>
        /// Draws a filled box in screen units without Offset, at layer depth i_fPriority. The
        /// two-argument overload uses 0.1.
        /// </summary>
        public void DrawBox(Rectangle box, Color color, float i_fPriority)
        {
            if (m_pixel != null)
            {
                m_spriteBatch.Draw(m_pixel, box, null, color, 0, Vector2.Zero, SpriteEffects.None, i_fPriority);
            }
        }

        /// <summary>
        /// Draws four one-pixel lines clockwise from the top-left corner. Because they go through
        /// DrawLine, Offset applies here even though DrawBox ignores it.
        /// </summary>
        public void DrawRectangle(Rectangle box, Color color)
        {
            DrawLine(new Vector2(box.X, box.Y), new Vector2(box.X + box.Width, box.Y), color);
            DrawLine(new Vector2(box.X + box.Width, box.Y), new Vector2(box.X + box.Width, box.Y + box.Height), color);
            DrawLine(new Vector2(box.X + box.Width, box.Y + box.Height), new Vector2(box.X, box.Y + box.Height), color);
            DrawLine(new Vector2(box.X, box.Y + box.Height), new Vector2(box.X, box.Y), color);
        }

        public void DrawRectangle(Vector2 topLeft, Vector2 bottomRight, Color color)
        {
            // The corner coordinates and the size are truncated to integers.
            DrawRectangle(new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(bottomRight.X - topLeft.X), (int)(bottomRight.Y - topLeft.Y)), color);
        }

        /// <summary>
        /// Adds Offset and rounds to whole units. The forced color is applied before the color is
        /// recorded, so LastDrawTextColor reflects what was actually drawn.
        /// </summary>
        public void DrawText(int i_fontID, Vector2 pos, String text, Color color, float i_fScale, float i_fPriority)
        {
            Vector2 l_vPositionToUse = pos + Offset;
            l_vPositionToUse.X = (int)Math.Round(l_vPositionToUse.X);
            l_vPositionToUse.Y = (int)Math.Round(l_vPositionToUse.Y);

            if (m_forcedTextColor != null)
            {
                color = (Color)m_forcedTextColor;
            }
            m_lastDrawTextColor = color;

            m_fontManager.DrawText(i_fontID, l_vPositionToUse, text, color, i_fScale, i_fPriority);
        }

        public void DrawText(int i_fontID, Vector2 pos, String text, Color color, float i_fScale)
        {
            DrawText(i_fontID, pos, text, color, i_fScale, 0);
        }
        /// <summary>
        /// Unlike the String path, this ignores ForcedTextColor and always draws at layer depth 1.
        /// </summary>
        public void DrawText(int i_fontID, Vector2 pos, StringBuilder text, Color color, float i_fScale)
        {
            m_lastDrawTextColor = color;

            Vector2 l_vPositionToUse = pos + Offset;
            l_vPositionToUse.X = (int)Math.Round(l_vPositionToUse.X);
            l_vPositionToUse.Y = (int)Math.Round(l_vPositionToUse.Y);

            m_fontManager.DrawText(i_fontID, l_vPositionToUse, text, color, i_fScale, 1);
        }

        public void DrawText(int i_fontID, Vector2 pos, String text, Color color)
        {
            DrawText(i_fontID, pos, text, color, 1.0f);
        }
        public void DrawText(int i_fontID, Vector2 pos, String text)
        {
            DrawText(i_fontID, pos, text, Color.Black);
        }

        public void DrawText(Vector2 pos, String text, Color color)
        {
            DrawText(0, pos, text, color);
        }

        public void DrawText(Vector2 pos, String text)
        {
            DrawText(pos, text, Color.Black);
        }

        public void DrawTextAligned(int i_fontID, Vector2 i_vPos, String i_sText, Color i_color, Alignement i_alignement)
        {
            DrawTextAligned(i_fontID, i_vPos, i_sText, i_color, i_alignement, 1);
        }
        /// <summary>
        /// Shifts X by the measured width times the scale. For example, text 100 wide at scale 2,
        /// centred at X=300, starts at 300 - 100*0.5*2 = 200. DrawText may overwrite the recorded
        /// color with ForcedTextColor.
        /// </summary>
        public void DrawTextAligned(int i_fontID, Vector2 pos, string text, Color color, Alignement i_alignement, float i_fScale)
        {
            m_lastDrawTextColor = color;

            Vector2 l_vPos = pos;
            if (i_alignement == Alignement.Centered)
            {
                l_vPos.X = l_vPos.X - MeasureString(i_fontID, text).X * 0.5f * i_fScale;
            }
            else if (i_alignement == Alignement.Right)
            {
                l_vPos.X = l_vPos.X - MeasureString(i_fontID, text).X * i_fScale;
            }

            DrawText(i_fontID, l_vPos, text, color, i_fScale);
        }
        /// <summary>
        /// This StringBuilder variant has no scale parameter. It measures and draws at scale 1.
        /// </summary>
        public void DrawTextAligned(int i_fontID, Vector2 pos, StringBuilder text, Color color, Alignement i_alignement)
        {
            m_lastDrawTextColor = color;

            Vector2 l_vPos = pos;
            if (i_alignement == Alignement.Centered)
            {
                l_vPos.X = l_vPos.X - MeasureString(i_fontID, text).X * 0.5f;
            }
            else if (i_alignement == Alignement.Right)
            {
                l_vPos.X = l_vPos.X - MeasureString(i_fontID, text).X;
            }

            DrawText(i_fontID, l_vPos, text, color, 1.0f);
        }

        /// <summary>
        /// Joins points from angle i to angle i + increment, wrapping the end to angle 0 once it
        /// reaches 360. The loop includes 360 itself. i_degreeIncrement must be positive, or i
        /// never advances and the loop never ends.
        /// </summary>
        public void DrawCircle(Vector2 i_vPos, float i_fRadius, int i_degreeIncrement, Color i_color)
        {
            for (int i = 0; i <= 360; i += i_degreeIncrement)
            {
                float j = i + i_degreeIncrement;
                Vector2 pos1 = new Vector2(
                    i_fRadius * (float)Math.Cos(MathHelper.ToRadians(i)),
                    i_fRadius * (float)Math.Sin(MathHelper.ToRadians(i))) + i_vPos;

                Vector2 pos2;

                if (j < 360)
                {
                    pos2 = new Vector2(
                        i_fRadius * (float)Math.Cos(MathHelper.ToRadians(j)),
                        i_fRadius * (float)Math.Sin(MathHelper.ToRadians(j))) + i_vPos;
                }
                else
                {
                    pos2 = new Vector2(
                        i_fRadius * (float)Math.Cos(MathHelper.ToRadians(0)),
                        i_fRadius * (float)Math.Sin(MathHelper.ToRadians(0))) + i_vPos;
                }
                DrawLine(pos1, pos2, i_color);
            }
        }

        public void DrawCircle(Vector2 i_vPos, float i_fRadius, Color i_color)
        {
            // With a 10-degree step the circle is drawn as one-pixel DrawLine segments, so Offset
            // applies.
            DrawCircle(i_vPos, i_fRadius, 10, i_color);
        }

        /// <summary>
        /// Shades, in semi-transparent black, the part of the game screen outside the top-left
        /// region scaled by i_fZoom. The first box covers everything below zoom*height across the
        /// full width. The second covers the strip right of zoom*width above that line. For
        /// example, zoom 0.5 shades the bottom half and the top-right quarter.
        /// </summary>
        public void DebugDrawScreenFocus(float i_fZoom)
        {
            float l_fZoom = i_fZoom;
            Rectangle l_rectToDraw = new Rectangle(
                0,
                (int)(Constants.GAME_SCREENSIZE.Y * l_fZoom),
                (int)ScreenSize.X,
                (int)(ScreenSize.Y - (Constants.GAME_SCREENSIZE.Y * i_fZoom)));

            Color l_colorToDraw = Color.Black;
            l_colorToDraw.A = 120;
            DrawBox(l_rectToDraw, l_colorToDraw);

            l_rectToDraw.Height = l_rectToDraw.Y;
            l_rectToDraw.X = (int)(Constants.GAME_SCREENSIZE.X * l_fZoom);
            l_rectToDraw.Y = 0;
            l_rectToDraw.Width = (int)(ScreenSize.X - Constants.GAME_SCREENSIZE.X * i_fZoom);
            DrawBox(l_rectToDraw, l_colorToDraw);
        }

        /// <summary>
        /// Measures with font 0, the same default font as the position-only DrawText overloads.
        /// </summary>
        public Vector2 MeasureString(String i_sString)
        {
            return MeasureString(0, i_sString);
        }
        public Vector2 MeasureString(int i_fontType, String i_sString)
        {
            return m_fontManager.MeasureString(i_fontType, i_sString);
        }
        public Vector2 MeasureString(int i_fontType, StringBuilder i_sString)
        {
            return m_fontManager.MeasureString(i_fontType, i_sString);
        }

        /// <summary>
        /// Dereferences GraphicsMgr without a check. It is called only from SetBackBuffer, inside
        /// its null test.
        /// </summary>
        private Vector2 GetDisplaySize()
        {
            Vector2 l_vResultSize = new Vector2(
                GraphicsMgr.GraphicsDevice.DisplayMode.Width,
                GraphicsMgr.GraphicsDevice.DisplayMode.Height);

            return l_vResultSize;
        }

        /// <summary>
        /// Fullscreen uses the native display size, so GameScale can become fractional. Windowed
        /// starts from the forced scale (3 by default) and steps down while the window is too wide,
        /// or too tall while the scale is above 1. For example, a 400x240 game at scale 3 is
        /// 1200x720. On a 1280x720 display the usable height is 680, so the scale drops to 2,
        /// giving 800x480.
        /// </summary>
        public void SetBackBuffer()
        {
            if (GraphicsMgr != null)
            {
                float l_fForcedScale = ms_fForcedScale == 0 ? 3 : ms_fForcedScale;
                Vector2 l_vScreenSize = Constants.GAME_SCREENSIZE * l_fForcedScale;
                if (m_bGoingFullscreen)
                {
                    l_vScreenSize = GetDisplaySize();
                }
                else
                {
                    int l_iGameScale = (int)l_fForcedScale;
                    Vector2 l_vDisplaySize = GetDisplaySize();
                    l_vDisplaySize.Y -= 40; // Compensate for Windows bar
                    while (l_vScreenSize.X > l_vDisplaySize.X || (l_vScreenSize.Y > l_vDisplaySize.Y && l_iGameScale > 1))
                    {
                        --l_iGameScale;
                        l_vScreenSize = Constants.GAME_SCREENSIZE * l_iGameScale;
                    }
                }

                // GameScale is taken from the width finally chosen, which keeps Begin's scaling in
                // step with the back buffer.
                GameScale = l_vScreenSize.X / Constants.GAME_SCREENSIZE.X;

                GraphicsMgr.PreferredBackBufferWidth = (int)l_vScreenSize.X;
                GraphicsMgr.PreferredBackBufferHeight = (int)l_vScreenSize.Y;
                GraphicsMgr.SupportedOrientations = DisplayOrientation.LandscapeRight;
                GraphicsMgr.ApplyChanges();
            }
        }

        /// <summary>
        /// Letterboxes the game inside the back buffer. The height is the back-buffer width times
        /// the game's height/width ratio, centred vertically. For example, a 16:9 game in 1920x1200
        /// gets height 1080 and y=60. A device-built renderer in editor mode covers the whole back
        /// buffer. In any other case m_viewPort is left unchanged.
        /// </summary>
        public void SetViewport()
        {
            if (GraphicsMgr != null)
            {
                float aspectRatio = (Constants.GAME_SCREENSIZE.Y) / Constants.GAME_SCREENSIZE.X;

                int height = (int)(GraphicsMgr.PreferredBackBufferWidth * aspectRatio);
                int y = (GraphicsMgr.PreferredBackBufferHeight - height) / 2;
                m_viewPort = new Viewport(0, y, GraphicsMgr.PreferredBackBufferWidth, height);
            }
            else if (m_graphicsDevice != null && ContextManager.Singleton.EditorMode)
            {
                m_viewPort = new Viewport(0, 0, m_graphicsDevice.PresentationParameters.BackBufferWidth, m_graphicsDevice.PresentationParameters.BackBufferHeight);
            }
        }
    }
}
