/*
 * Positions a 2D view over the level by averaging the positions of its active followed objects,
 * then easing toward that point. The view also draws its own HUD and fade, and can shake.
 * UpdatePos is the movement path. UpdateTargetPosition works out m_targetPosition from the
 * followers, an optional actor that must stay framed and an optional locked zone. The camera then
 * either snaps there (on reset or zero delta) or eases each axis through ApplyCameraMovement.
 * Every write to Position is clamped to the level and HUD bounds and records m_previousPosition,
 * which the easing reads to detect reversals. Tick itself only advances shake, HUD and fade, while
 * Init, Uninit and Active keep the camera registered with the active scene.
 */
namespace Paris.Engine.Scene
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    
    using Paris.Engine.Graphics;
    using Paris.Engine.System;
    using Paris.Engine.Context;
    using Paris.Engine.Types;
    using Paris.Engine.System.Networking;
    using Paris.Engine.System.Networking.HandlePackets.Packets;

    using Paris.Engine.Scene.HUD;
    using Paris.System.Helper; 
    
    public class GameCamera2d : GameObject2d
    {            
        /// <summary>
        /// Only the entries that are Active at update time are averaged into the target.
        /// </summary>
        private List<GameObject2d> m_follow = new List<GameObject2d>();
        
        float TIME_MOVE_EASING = 1f;        // Second it takes to make the move easily
        private GameHUD m_gameHUD = null;
        /// <summary>
        /// When set, the target is pushed so this actor's visibility-zone corner stays inside the
        /// view.
        /// </summary>
        private GameObject2d m_mustFrameActor = null;
        
        /// <summary>
        /// The shake amplitude, which shrinks linearly to zero over the shake duration;
        /// m_vShakeOffset is the random offset picked inside it.
        /// </summary>
        Vector2 m_vShake = Vector2.Zero;
        Vector2 m_vShakeOffset = Vector2.Zero;
        Vector2 m_vShakeOffsetPerTick = Vector2.Zero;
        float m_fShakeTimer = 0f;

        Vector2 m_vFollowOffset = Vector2.Zero;
        
        Vector2 m_vSize = Vector2.Zero;

        Viewport m_viewport;
        Viewport m_renderTargetViewport;

        float m_fZoom = 1.0f;

        /// <summary>
        /// An empty rectangle means no lock; otherwise the target is kept inside or centred on this
        /// zone.
        /// </summary>
        Rectangle m_lockedZone = Rectangle.Empty;

        /// <summary>
        /// True at start so the first UpdatePos snaps straight to the target instead of easing.
        /// </summary>
        bool m_bReset = true;
        
        FadeFX m_fadeFX = new ColorFadeFX();
        RenderTarget2D m_renderTarget = null;
        Matrix m_renderProjection = Matrix.Identity;

        Vector3 m_easingStep = new Vector3(1, 1, 1);      // Between 0 and 1
        Vector3 m_previousPosition = new Vector3(0);      // We store the last position so we can have a delta to use for the easing, the target will probably change during easing
        
        /// <summary>
        /// The position easing heads toward, recomputed on each UpdatePos.
        /// </summary>
        Vector3 m_targetPosition = new Vector3(0);
        /// <summary>
        /// Per-axis position where the current ease began, the "from" value passed to EaseInOut.
        /// </summary>
        Vector3 m_easingStartPosition = new Vector3(0);

        bool m_bStartFadedOut = false;

        public GameCamera2d()
        {
            if (Paris.Engine.Graphics.Renderer.Singleton != null)
            {
                // Without a renderer the size stays zero until SetRenderView sets it.
                m_vSize = Paris.Engine.Graphics.Renderer.Singleton.ScreenSize;
            }
            else
            {
                log.Warn("Renderer not initialized, GameCamera2d might not work properly");
            }
        }

        public float Zoom { get { return m_fZoom; } set { m_fZoom = value; } }

        public override bool IsTickedWhenNotReady { get { return true; } }

        public bool StartFadedOut
        {
            get { return m_bStartFadedOut; }
            set
            {
                m_bStartFadedOut = value;
            }
        }

        public FadeFX Fader { get { return m_fadeFX; } }

        public RenderTarget2D RenderTarget { get { return m_renderTarget; } }
        public Viewport RenderViewport { get { return m_renderTargetViewport; } }
        public Matrix RenderProjection { get { return m_renderProjection; } }

        public bool ForceReset { set { m_bReset = value; } }
        
        public Vector2 FollowOffset 
        { 
            get
            {
                return m_vFollowOffset;
            }
            set
            {
                m_vFollowOffset = value;
                
                // Before the scene starts, UpdatePos(0) snaps the camera so the new offset shows
                // at once.
                if(!Scene2d.Active.Started)
                {
                    UpdatePos(0);
                }
            }
        }

        public Rectangle LockedZone
        {
            get
            {
                return m_lockedZone;
            }
            set
            {
                m_lockedZone = value;

                if(!Scene2d.Active.Started)
                {
                    UpdatePos(0);

                }
            }
        }

        public List<GameObject2d> Followers { get { return m_follow; } }
        public Viewport RenderView { get { return m_viewport; } }

        public GameHUD HUD { get { return m_gameHUD; } set { m_gameHUD = value; } }

        public Vector2 Size { get { return m_vSize; } }

        /// <summary>
        /// The view's size in world units is Size / Zoom; for example, 1280x720 at zoom 2 adds
        /// (320, 180) to the top-left position.
        /// </summary>
        public Vector2 CenterPos { get { return Position2D + m_vSize / Zoom / 2; } }

        override public Vector3 Position
        {
            get { return base.Position; }
            set
            {
                Vector3 newPos = value;

                // Writing Vector3.Zero is ignored entirely: neither the position nor
                // m_previousPosition changes.
                if (newPos != Vector3.Zero)
                {
                    // Visible width in world units, less the scene's side offset on both edges
                    // and, below, the HUD width.
                    Vector2 screenSize = Size / Zoom;
                    screenSize.X -= (Scene2d.Active.Offset.X * 2);

                    var playfieldLayer = Scene2d.Active.Playfield.CollisionLayer;
                    Vector2 levelSize = playfieldLayer.Size * (float)playfieldLayer.TileScale;
                    Vector2 maxCamPos;

                    int iOffsetWhenHUDIsOnTheRightSide = 0;

                    var hud = Scene2d.Active.HUD;
                    if (hud != null)
                    {
                        screenSize.X -= hud.Width;
                        // With the HUD on the left, the camera may go negative by the HUD width
                        // plus offset, so the level's left edge shows beside the HUD.
                        if (!hud.OnRightSide) iOffsetWhenHUDIsOnTheRightSide += hud.Width + (int)Scene2d.Active.Offset.X;
                    }

                    // A level smaller than the view pins the camera at 0. For example, a 2000-wide
                    // level with a 1080-wide view allows X up to 920.
                    maxCamPos.X = Math.Max(0, levelSize.X - screenSize.X);
                    maxCamPos.Y = Math.Max(0, levelSize.Y - screenSize.Y);

                    newPos.X = ParisMath.Clamp(newPos.X, -iOffsetWhenHUDIsOnTheRightSide, maxCamPos.X);
                    newPos.Y = ParisMath.Clamp(newPos.Y, 0, maxCamPos.Y);
                    newPos.Z = 0;

                    // The old position is stored before the write so ApplyCameraMovement can
                    // measure last frame's movement.
                    m_previousPosition = base.Position;
                    base.Position = newPos;
                }
            }
        }

        public GameObject2d MustFrameActor { get { return m_mustFrameActor; } set { m_mustFrameActor = value; } }

        /// <summary>
        /// Set while the camera's player also has a secondary view (a second screen); the HUD
        /// then draws its sub menus there instead of over the game.
        /// </summary>
        public bool HasSecondaryView { get; set; }
        public bool IsShaking { get { return m_fShakeTimer > 0f; } }
        public Vector2 ShakeOffset { get { return m_vShakeOffset; } }

        /// <summary>
        /// A camera turned off leaves the scene's views, so the cameras still on share the screen.
        /// </summary>
        public override bool Active
        {
            get { return base.Active; }
            set
            {
                // The scene's camera list changes only on a real toggle of an initialized camera
                // while a scene exists; otherwise just the flag is set.
                if (base.Active != value && Initialized && Scene2d.Active != null)
                {
                    if (value)
                        Scene2d.Active.AddCamera(this);
                    else
                        Scene2d.Active.RemoveCamera(this);
                }
                base.Active = value;
            }
        }

        public override void Init()
        {
            // Reset Camera pos on init
            Position2D = Vector2.Zero;
            base.Init();

            Scene2d.Active.AddCamera(this);
        }
        
        public override void Reset()
        {
            base.Reset();
            
            // Setting the flag makes the next UpdatePos(0) snap to the target and then clear it.
            m_bReset = true;

            UpdatePos(0);

            m_fShakeTimer = 0;
            m_vShake = Vector2.Zero;
            m_vShakeOffset = Vector2.Zero;

            // StartFadedOut applies to this reset only and is cleared below.
            if(StartFadedOut)
                m_fadeFX.StartFade(0f, Color.Black);
            else
                m_fadeFX.Reset();
            m_bStartFadedOut = false;
        }

        public override void Uninit()
        {
            // Iterates backwards because RemoveFollow removes the entry from m_follow.
            for (int i = m_follow.Count - 1; i >= 0; --i)
            {
                RemoveFollow(m_follow[i]);
            }

            if (m_gameHUD != null)
            {
                m_gameHUD = null;
            }

            if (Scene2d.Active != null)
            {
                Scene2d.Active.RemoveCamera(this);
            }

            base.Uninit();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            UpdateCameraShake(i_fDeltaTime);
            if (m_gameHUD != null)
            {
                m_gameHUD.Tick(i_fDeltaTime);
            }
            m_fadeFX.Tick(i_fDeltaTime);
        }

        public void RenderHUD()
        {
            if (m_gameHUD != null)
            {
                m_gameHUD.Render();
            }
            
            // The fade is drawn between the HUD and its over-drapes layer, so it covers the HUD
            // but not what RenderOverDrapes draws.
            m_fadeFX.Render(Vector2.Zero, Size / Zoom);
            
            if (m_gameHUD != null)
            {
                m_gameHUD.RenderOverDrapes();
            }
        }

        public void StartRender()
        {
            Vector2 size = m_vSize / Zoom;
            // The target is rebuilt only when the truncated, zoom-adjusted size changes.
            if (m_renderTarget == null || m_renderTarget.Width != (int)size.X || m_renderTarget.Height != (int)size.Y)
            {
                m_renderTarget = new RenderTarget2D(Renderer.Singleton.GraphicsDevice, (int)size.X, (int)size.Y);
                m_renderTargetViewport = new Viewport(0, 0, (int)size.X, (int)size.Y);
                // Top is 0 and bottom is size.Y, so Y grows downward in target pixels.
                m_renderProjection = Matrix.CreateOrthographicOffCenter(0f, size.X, size.Y, 0f, -1f, 1f);
            }
        }

        public bool InView(Rectangle i_rect)
        {
            Point pCenter = i_rect.Center;
            Point cameraCenter = GetScreenZone().Center;

            // Both axes must be within one screen size of the camera's center, so the check is
            // looser than a rectangle test by half a screen on each side.
            if (Math.Abs(pCenter.X - cameraCenter.X) < Size.X && Math.Abs(pCenter.Y - cameraCenter.Y) < Size.Y)
            {
                return true;
            }
            return false;
        }
        
        public void SetRenderView(int i_x, int i_y, int i_width, int i_height)
        {
            // The viewport is in scaled display pixels, while m_vSize keeps the unscaled size used
            // for positioning.
            float fDisplayDiv = Renderer.Singleton.TotalScale;
            m_viewport.X = (int)((i_x * fDisplayDiv));
            m_viewport.Y = (int)((i_y * fDisplayDiv));
            m_viewport.Width = (int)((i_width * fDisplayDiv));
            m_viewport.Height = (int)((i_height * fDisplayDiv));

            m_vSize.X = i_width;
            m_vSize.Y = i_height;

        }

        public void ApplyCameraShake(Vector2 i_vInitialCameraShake, float i_fDuration)
        {
            m_fShakeTimer = i_fDuration;
            m_vShake = i_vInitialCameraShake;
            // The decay rate per second makes the amplitude reach zero at the end of the duration;
            // for example, (10, 6) over 0.5 s shrinks by (20, 12) per second.
            m_vShakeOffsetPerTick = m_vShake / i_fDuration;
            m_vShakeOffset = i_vInitialCameraShake;
        }

        private void UpdateCameraShake(float i_fDeltaTime)
        {
            if (m_fShakeTimer > 0f)
            {
                m_fShakeTimer -= (float)i_fDeltaTime;
                if (m_fShakeTimer > 0f) // < 0f can be a special case and we want to keep the last shake offset for this frame... this fixes being able to shake for exacting X frames
                {
                    m_vShake -= m_vShakeOffsetPerTick * (float)i_fDeltaTime;
                    // A random point within plus or minus the current amplitude; the int casts
                    // truncate, so an amplitude below 1 gives a zero-size range.
                    m_vShakeOffset = ParisMath.GetRandom(new Rectangle((int)-m_vShake.X, (int)-m_vShake.Y, (int)(m_vShake.X * 2), (int)(m_vShake.Y * 2)));
                }
            }
            else
            {
                m_vShakeOffset = Vector2.Zero;
                m_fShakeTimer = 0;
            }
        }

        private void UpdateTargetPosition(float i_fDeltaTime)
        {
            // Don't move the camera if we're in editor
            if (!ContextManager.Singleton.EditorMode && m_follow.Count > 0)
            {
                Vector2 renderSize = Size / Zoom;
                Vector3 newPos = Vector3.Zero;
                int iFollowsThere = 0;

                // Only active followers count; if none are active, m_targetPosition keeps its old
                // value.
                for (int i = 0; i < m_follow.Count; ++i)
                {
                    if (m_follow[i].Active)
                    {
                        newPos += m_follow[i].Position;
                        ++iFollowsThere;
                    }
                }
                if (iFollowsThere > 0)
                {
                    newPos /= iFollowsThere;

                    // Turns the followers' centre into a top-left position. For example, a
                    // 1280x720 view with no HUD or offset and followers at (1000, 500) gives (360,
                    // 140), before FollowOffset is subtracted.
                    Vector2 cameraOffsetToCenter = renderSize * 0.5f;
                    var hud = Scene2d.Active.HUD;
                    int iHUDWidth = 0;
                    if (hud != null)
                        iHUDWidth = hud.Width;
                    cameraOffsetToCenter.X -= (Scene2d.Active.Offset.X + iHUDWidth * 0.5f);
                    newPos.X -= cameraOffsetToCenter.X + (float)Math.Round(FollowOffset.X);
                    newPos.Y -= cameraOffsetToCenter.Y + (float)Math.Round(FollowOffset.Y);

                    // Keeps the actor's visibility-zone X and Y within the view width and height,
                    // moving the camera just enough on each axis.
                    if (m_mustFrameActor != null)
                    {
                        renderSize.X -= (Scene2d.Active.Offset.X * 2);
                        var visibilityZone = m_mustFrameActor.GetVisibilityZone();
                        if (newPos.X > visibilityZone.X)
                        {
                            newPos.X = visibilityZone.X;
                        }
                        else if (newPos.X + renderSize.X < visibilityZone.X)
                        {
                            newPos.X = (visibilityZone.X - renderSize.X);
                        }

                        if (newPos.Y > visibilityZone.Y)
                        {
                            newPos.Y = visibilityZone.Y;
                        }
                        else if (newPos.Y + renderSize.Y < visibilityZone.Y)
                        {
                            newPos.Y = (visibilityZone.Y - renderSize.Y);
                        }
                    }

                    if (!m_lockedZone.IsEmpty)
                    {
                        // On an axis where the zone is narrower than the view, the view is centred
                        // on the zone; otherwise it is clamped inside it.
                        if (m_lockedZone.Width < renderSize.X)
                        {
                            newPos.X = m_lockedZone.X + m_lockedZone.Width * 0.5f - renderSize.X * 0.5f;
                        }
                        else if (newPos.X < m_lockedZone.X)
                        {
                            newPos.X = m_lockedZone.X;
                        }
                        else if (newPos.X + renderSize.X > m_lockedZone.Right)
                        {
                            newPos.X = m_lockedZone.Right - renderSize.X;
                        }

                        if (m_lockedZone.Height < renderSize.Y)
                        {
                            newPos.Y = m_lockedZone.Y + m_lockedZone.Height * 0.5f - renderSize.Y * 0.5f;
                        }
                        else if (newPos.Y < m_lockedZone.Y)
                        {
                            newPos.Y = m_lockedZone.Y;
                        }
                        else if (newPos.Y + renderSize.Y > m_lockedZone.Bottom)
                        {
                            newPos.Y = m_lockedZone.Bottom - renderSize.Y;
                        }
                    }

                    if (newPos != m_targetPosition) 
                    {
                        m_targetPosition = newPos;    
                    }
                }
            }
        }

        public override void RenderDebug()
        {
            base.RenderDebug();
        }

        /// <summary>
        /// Component 0, 1 or 2 (X, Y, Z) of a vector, for the per-axis easing below.
        /// </summary>
        private static float Axis(Vector3 i_vector, int i_axis)
        {
            return (i_axis == 0) ? i_vector.X : (i_axis == 1) ? i_vector.Y : i_vector.Z;
        }

        private static void SetAxis(ref Vector3 io_vector, int i_axis, float i_fValue)
        {
            if (i_axis == 0) io_vector.X = i_fValue;
            else if (i_axis == 1) io_vector.Y = i_fValue;
            else io_vector.Z = i_fValue;
        }

        /// <summary>
        /// Eases X and Y separately; Z is left as it was.
        /// </summary>
        private void ApplyCameraMovement(float i_fDeltaTime)
        {
            Vector3 newPosition = Position;
            
            for (int i = 0; i < 2; ++i)
            {
                // Distance still to go on this axis, compared with how far the camera moved on the
                // previous write.
                float fCurrentTargetDisplacement = Axis(m_targetPosition, i) - Axis(Position, i);

                float fPreviousDisplacement = Axis(Position, i) - Axis(m_previousPosition, i);

                // With nothing to cover, or during a reset, easing on this axis is marked finished
                // (step 1).
                if (fCurrentTargetDisplacement == 0 || m_bReset)
                {
                    SetAxis(ref m_easingStep, i, 1.0f);
                }
                else if (Math.Abs(fCurrentTargetDisplacement) < 8 && Axis(m_easingStep, i) == 1.0f)
                {
                    SetAxis(ref newPosition, i, Axis(m_targetPosition, i));
                }
                else
                {
                    // A new ease starts from the current position with its step back at 0.
                    if (Axis(m_easingStep, i) == 1.0f)
                    {
                        SetAxis(ref m_easingStartPosition, i, Axis(Position, i));
                        SetAxis(ref m_easingStep, i, 0); // reset easing start
                    }

                    // Start Easing between current position and target position
                    if (fPreviousDisplacement != 0 && ((fPreviousDisplacement < 0) != (fCurrentTargetDisplacement < 0) ||
                        fPreviousDisplacement > 0 != fCurrentTargetDisplacement > 0))
                    {
                        // A last move below 1 (including any backward move) stops the camera in
                        // place and restarts the ease from there. A larger move keeps drifting at
                        // 80% of it, so 10 becomes 8, then 6.4, until the direction matches again.
                        if (fPreviousDisplacement < 1.0f)
                        {
                            fPreviousDisplacement = 0;
                            SetAxis(ref m_easingStep, i, 0);
                            SetAxis(ref m_easingStartPosition, i, Axis(Position, i));
                            SetAxis(ref newPosition, i, Axis(Position, i));
                        }
                        else
                        {
                            fPreviousDisplacement *= 0.8f;
                            SetAxis(ref newPosition, i, Axis(newPosition, i) + fPreviousDisplacement);
                        }
                    }
                    else
                    {
                        // The step grows by delta / TIME_MOVE_EASING, so at 60 frames per second
                        // and 1 second it gains 1/60 per frame along a quadratic in-out curve.
                        SetAxis(ref m_easingStep, i, ParisMath.Clamp(Axis(m_easingStep, i) + i_fDeltaTime / TIME_MOVE_EASING, 0, 1));
                        double d = Easing.EaseInOut(Axis(m_easingStartPosition, i), Axis(m_targetPosition, i), Axis(m_easingStep, i), EasingType.Quadratic, EasingType.Quadratic);
                        SetAxis(ref newPosition, i, (float)d);
                    }
                }
            }
            // Goes through the clamping setter, which also records m_previousPosition for the next
            // frame.
            Position = newPosition;
        }

        public void UpdatePos(float i_fDeltaTime)
        {
            UpdateTargetPosition(i_fDeltaTime);

            // We have to check for 0 deltatime because we're using this function to set the position on ::AddFollow for example
            if (m_bReset || i_fDeltaTime == 0)
            {
                // Snapping marks every axis as finished easing.
                Position = m_targetPosition;
                m_easingStep = Vector3.One;
                if (m_bReset)
                {
                    m_bReset = false;
                    // Matching the previous position to the current one means the first eased
                    // frame sees no false movement.
                    m_previousPosition = Position;
                }
            }
            else
            {
                ApplyCameraMovement(i_fDeltaTime);
            }
        }

        public void AddFollow(GameObject2d i_objectToFollow)
        {
            // The camera joins the followed object's children, and RemoveFollow takes it out
            // again.
            i_objectToFollow.Child.Add(this);
            m_follow.Add(i_objectToFollow);
            UpdatePos(0);   // Force UpdatePos to prepare for next frame
        }

        public void RemoveFollow(GameObject2d i_objectToRemove)
        {
            i_objectToRemove.Child.Remove(this);
            m_follow.Remove(i_objectToRemove);
        }
        
        public Rectangle GetScreenZone()
        {
            // The visible area in world units at the current position, with values truncated to
            // ints.
            return new Rectangle((int)Position.X, (int)Position.Y, (int)(Size.X / Zoom), (int)(Size.Y / Zoom));
        }
        
        public override string GetEditorTexture()
        {
            return @"Editor\Objects\Camera";
        }
        
        static private NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
    }
}
