/*
 * Plays frame-based 2D animations described by an AnimatedObject2dData, loaded through
 * AnimationSetPath or assigned directly, and tracks which animation, frame and texture are
 * current. Tick counts m_delay down by the scaled time step and moves frames forward or backward,
 * holding or wrapping at the end, while also driving texture, colour or visibility blinking. All
 * the Render overloads lead into the virtual eight-argument Render, which draws through the data
 * or a placeholder box. WritePacket and ReadPacket mirror each other field by field, and most
 * members index AnimationList, so the data must be loaded first.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Paris.AnimationData;
using Paris.Engine.Context;
using NLog;

namespace Paris.Engine.Graphics.Animations
{
	public class AnimatedObject2d
	{
		private static Logger log = NLog.LogManager.GetCurrentClassLogger();
		
		public enum BlinkTypes : int
		{
			None, TextureSwap, ColorSwap, Visibility 
		}
		/// <summary>
		/// Index of the playing frame within the current animation's frame list.
		/// </summary>
		int m_currentFrame;
		int m_currentAnimation;
		int m_currentAnimationTexture;
		/// <summary>
		/// Time left on the current frame; Tick moves on once it drops below zero.
		/// </summary>
		float m_delay;
		float m_fRotation;
		/// <summary>
		/// Sum of the durations of the frames already played past, without the elapsed part of the
		/// current frame.
		/// </summary>
		float m_fCurrentTimeInAnim;
		float m_fPlaySpeed = 1.0f;
		float m_blinkTimer;
		bool m_blinkState;
		/// <summary>
		/// Texture index and colour saved when a swap blink starts; they are shown again while the
		/// blink is off and restored when the blink type changes.
		/// </summary>
		int m_blinkOriginalTexture;
		Color m_blinkOriginalColor = Color.White;

		BlinkTypes m_blinkType;

		bool m_bVisible = true;

		bool m_bPaused;
		bool m_bPlayReversed;
		bool m_bCycleOnLastFrame;
		bool m_bFinished;
		bool m_bHorizontalFlipped;
		bool m_bVerticalFlipped;
		/// <summary>
		/// Set whenever the frame or animation changes and cleared at the start of every Tick, so
		/// it holds until the next Tick.
		/// </summary>
		bool m_bChangedFrames;
		bool m_bAlignScreen;

		Color m_color = Color.White;

		Vector2 m_position = Vector2.Zero;

		Texture2D m_overrideTexture;

		AnimatedObject2dData m_animationData;
        string m_sAnimationSetPath = "";


        public AnimatedObject2d()
        {
		}

		/// <summary>
		/// Assigns through AnimationSetPath, so the data is loaded as a side effect, and hands the
		/// same path back.
		/// </summary>
		string PathChanged(string value)
        {
            AnimationSetPath = value;
            return value;
        }

		/// <summary>
		/// Clears blinking and reversed play, then initialises the loaded data; without data only
		/// an error is logged.
		/// </summary>
		public void Init()
        {
            m_bVisible = true;

			this.BlinkType = BlinkTypes.None;
			this.BlinkTexture = 0;
			this.BlinkColor = Color.White;
			this.BlinkTime = 0.1f;
			this.m_bPlayReversed = false;
            if (AnimationData != null)
                AnimationData.Init();
            else
                log.Error("Could not init animation data since it's not loaded yet.");
		}

		public void Uninit()
        {
		}

		/// <summary>
		/// Unlike Init, also clears finished, pause, horizontal flip and rotation, but leaves the
		/// animation, frame and data untouched.
		/// </summary>
		public void Reset()
		{
            BlinkType = BlinkTypes.None;
            BlinkTexture = 0;
            BlinkColor = Color.White;
            BlinkTime = 0.1f;
            m_bPlayReversed = false;
            m_bFinished = false;
            HorizontalFlipped = false;
            m_bPaused = false;
            m_fRotation = 0.0f;
		}

		public bool AlignScreen
		{
			get { return m_bAlignScreen; }
			set { m_bAlignScreen = value; }
		}

		public Texture2D OverrideTexture
		{
			get { return m_overrideTexture; }
			set { m_overrideTexture = value;}
		}

        public AnimatedObject2dData AnimationData
        {
            get { return m_animationData; }
            set { m_animationData = value; }
        }

		/// <summary>
		/// Speed the frames play at: 1 is the data's frame durations, 2 twice as fast.
		/// </summary>
		public float PlaySpeed
		{
			get { return m_fPlaySpeed; }
			set { m_fPlaySpeed = value; }
		}
		public Color AnimColor
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public bool IsBlinking { get { return m_blinkState; } }

		public bool Ready { get { return m_animationData != null; } }

		public float BlinkTime
		{
			get;
			set;
		}
		public int BlinkTexture
		{
			get;
			set;
		}
		public Color BlinkColor
		{
			get;
			set;
		}

		public BlinkTypes BlinkType
		{
			get { return m_blinkType; }
			set
			{
				// Leaving a swap blink, or setting the same swap type again while its blink value
				// is showing, first puts back the saved texture or colour so it is not left on the
				// blink value.
				if (m_blinkType == BlinkTypes.TextureSwap && (value != BlinkTypes.TextureSwap || m_blinkState))
					m_currentAnimationTexture = m_blinkOriginalTexture;
				else if (m_blinkType == BlinkTypes.ColorSwap && (value != BlinkTypes.ColorSwap || m_blinkState))
					m_color = m_blinkOriginalColor;
				m_blinkType = value;
				// A new swap type saves the current texture or colour as the value to return to;
				// blinking restarts in the off state with a zero timer.
				if (m_blinkType == BlinkTypes.TextureSwap)
					m_blinkOriginalTexture = m_currentAnimationTexture;
				else if (m_blinkType == BlinkTypes.ColorSwap)
					m_blinkOriginalColor = m_color;
				m_blinkState = false;
				m_blinkTimer = 0;
			}
		}

		public Texture2D Texture
		{
			// Always the data's first texture, whatever CurrentAnimationTexture is.
			get { return AnimationData.Texture[0]; }
		}

		public float CurrentTimeInAnimation
		{
			// Elapsed time of the whole animation: finished frames plus the elapsed part of the
			// current one. Example: durations 0.1 and 0.2, on frame 1 with 0.05 left gives 0.1 +
			// 0.2 - 0.05 = 0.25.
			get { return m_fCurrentTimeInAnim + CurrentFrame.frameDuration - m_delay; }
		}

		public String AnimationSetPath
		{
            get { return m_sAnimationSetPath; }
			set 
            {
                m_sAnimationSetPath = value;
                // An empty path is only stored; the previously loaded data stays.
                if (value != "")
                {
                    m_animationData = ContextManager.Singleton.LoadContent<AnimatedObject2dData>(m_sAnimationSetPath);
                    try
                    {
                        // Textures come from the path's folder, up to and including the last
                        // backslash, so "Anims\\Hero\\hero" loads from "Anims\\Hero\\". A failure
                        // is logged, not rethrown.
                        m_animationData.LoadTextures(m_sAnimationSetPath.Substring(0, m_sAnimationSetPath.LastIndexOf('\\') + 1));
                    }
                    catch
                    {
                        log.Error("Could not load animation '{0}'", m_sAnimationSetPath);
                    }
                    m_currentFrame = 0;
                    m_fCurrentTimeInAnim = 0;
                    // The animation index survives a reload when the new set still has that many
                    // animations.
                    if (m_currentAnimation >= m_animationData.AnimationList.Count)
                        m_currentAnimation = 0;
                    // A delay of 0 means the first Tick with a positive step moves past frame 0 at
                    // once, unless CurrentAnimation is set afterwards, which loads the first
                    // frame's duration.
                    m_delay = 0;
                    m_bFinished = false;
                }
            }
		}

		#region Properties
		public bool Paused
		{
			get { return m_bPaused; }
			set { m_bPaused = value; }
		}

		public bool Finished
        {
			get { return m_bFinished; }
		}
		public int CurrentFrameID
        {
			get { return m_currentFrame; }
			set 
            {
				// Out-of-range values are clamped to the first or last frame, and the time already
				// played is rebuilt from the earlier frames' durations; m_delay is left as it was.
				m_currentFrame = value;
                if (m_currentFrame < 0)
                    m_currentFrame = 0;
                else if (m_currentFrame >= CurrentAnimationFrameCount)
					m_currentFrame = CurrentAnimationFrameCount - 1;
				m_fCurrentTimeInAnim = 0;
				for (int i = 0; i < m_currentFrame; ++i)
					m_fCurrentTimeInAnim += m_animationData.AnimationList[m_currentAnimation].frame[i].frameDuration;
			}
		}
		public float Delay
        {
			get { return m_delay; }
			set { m_delay = value; }
		}
		public AnimatedObject2dData.Frame CurrentFrame
        {
			get { return m_animationData.AnimationList[CurrentAnimation].frame[CurrentFrameID]; }
		}

		public int CurrentAnimation
        {
			get { return m_currentAnimation; }
			set
			{
                if (m_animationData != null)
                {
                    // An invalid id falls back to animation 0 with a warning instead of failing.
                    if (value < 0 || m_animationData.AnimationList.Count <= value)
                    {
                        m_currentAnimation = 0;
                        log.Warn("Animation id '{0}' is not valid for animation project '{1}' which contains {2} animations.", value, AnimationSetPath.Substring(AnimationSetPath.LastIndexOf('\\') + 1), (m_animationData.AnimationList.Count));
                    }
                    else
                    {
                        m_currentAnimation = value;
                    }
                    // Any assignment, even of the same id, restarts playback from frame 0 going
                    // forward, unpaused and visible, with the first frame's full duration as the
                    // delay. Without data the call does nothing.
                    m_bPlayReversed = false;
                    m_bChangedFrames = true;
                    m_currentFrame = 0;
                    m_fCurrentTimeInAnim = 0;
                    m_bPaused = false;
                    m_bFinished = false;
                    m_bVisible = true;

                    m_bCycleOnLastFrame = m_animationData.AnimationList[m_currentAnimation].cycleOnLastFrame;
                    m_delay = CurrentFrame.frameDuration;
                }
                
			}
		}
		public int AnimationCount { get { return m_animationData.AnimationList.Count; } }

		public int CurrentAnimationTexture
        {
			get { return m_currentAnimationTexture; }
			set 
            {
                if (m_animationData != null)
                {
				    // An index past the last texture falls back to texture 0; without data the
				    // value is ignored.
				    if (value >= m_animationData.Texture.Count)
                    {
					    m_currentAnimationTexture = 0;
					    return;
				    }
				    m_currentAnimationTexture = value;
                }
			}
		}

		public float CurrentAnimationDuration
        {
			// Sums every frame duration of the current animation, the same as
			// GetAnimationDuration(CurrentAnimation).
			get { float fData = 0;
					for (int i = 0; i < CurrentAnimationFrameCount; ++i)
					fData += m_animationData.AnimationList[CurrentAnimation].frame[i].frameDuration;
					return fData; }
		}

		public int CurrentAnimationFrameCount
        {
			get {
                // Returns 0 when no data is loaded.
                if (m_animationData != null)
				return m_animationData.AnimationList[m_currentAnimation].frame.Count;
                return 0; }
		}

		public bool CycleOnLastFrame
        {
			get { return m_bCycleOnLastFrame; }
			set { m_bCycleOnLastFrame = value; }
		}

		public bool HorizontalFlipped
        {
			get { return m_bHorizontalFlipped; }
			set { m_bHorizontalFlipped = value; }
		}

		public bool VerticalFlipped
        {
			get { return m_bVerticalFlipped; }
			set { m_bVerticalFlipped = value; }
		}

		public int HorizontalValue
        {
			get
            {
				// Sign factor for mirrored offsets: -1 when flipped, 1 otherwise.
				if (m_bHorizontalFlipped)
					return -1;
				else return 1;
			}
		}
		public bool HasJustChangedFrame
		{
			get { return m_bChangedFrames; }
		}
		public virtual bool Visible
		{
			get { return m_bVisible; }
			set
			{ m_bVisible = value; }
		}

		public Vector2 Position2D { get { return m_position; } }

		public float Rotation
		{
			get { return m_fRotation; }
			set{ m_fRotation = value;}
		}
		#endregion

		public void SetPosition(Vector2 i_vNewPos)
		{
			m_position = i_vNewPos;
		}

		public void SetPosition(Vector3 i_vNewPos)
		{
			// Maps a 3D point to the screen by raising it by its height: (10, 50, 20) becomes (10,
			// 30).
			m_position = new Vector2(i_vNewPos.X, i_vNewPos.Y - i_vNewPos.Z);
		}


		#region Network sync
		public void WritePacket(BinaryWriter i_packetWriter)
		{
			// Visibility goes first; a hidden object sends nothing else, and ReadPacket reads in
			// exactly this order.
			i_packetWriter.Write(Visible);
			
			if (Visible == true)
			{
				i_packetWriter.Write(HorizontalFlipped);
				// The index takes one byte when the list has fewer than 255 entries, otherwise
				// two; the reader makes the same test, so both sides need the same data.
				if (m_animationData.AnimationList.Count < 255)
					i_packetWriter.Write((byte)CurrentAnimation);
				else
					i_packetWriter.Write((short)CurrentAnimation);
				if (m_animationData.AnimationList[CurrentAnimation].frame.Count < 255)
					i_packetWriter.Write((byte)CurrentFrameID);
				else
					i_packetWriter.Write((short)CurrentFrameID);
                i_packetWriter.Write(m_bPlayReversed);
                i_packetWriter.Write((byte)m_blinkType);
                // The blink fields follow only for a blink type other than None.
                if (m_blinkType != BlinkTypes.None)
                {
                    i_packetWriter.Write(m_blinkOriginalColor.PackedValue);
                    i_packetWriter.Write((byte)m_blinkOriginalTexture);
                    i_packetWriter.Write(m_blinkState);
                    i_packetWriter.Write(m_blinkTimer);
                }
            }
		}
		public void ReadPacket(BinaryReader i_packetReader)
		{
			Visible = i_packetReader.ReadBoolean();
			
			if (Visible == true)
			{
				// The previous frame and animation are kept to work out HasJustChangedFrame after
				// the update.
				int iCurrentFrameID = CurrentFrameID;
				int iCurrentAnimation = CurrentAnimation;
				HorizontalFlipped = i_packetReader.ReadBoolean();

				// Assigning CurrentAnimation goes through its setter, which resets playback to
				// frame 0; the frame ID read next then moves it to the sent frame.
				if (m_animationData.AnimationList.Count < 255)
					CurrentAnimation = i_packetReader.ReadByte();
				else
					CurrentAnimation = i_packetReader.ReadInt16();

				if (m_animationData.AnimationList[CurrentAnimation].frame.Count < 255)
					CurrentFrameID = i_packetReader.ReadByte();
				else
					CurrentFrameID = i_packetReader.ReadInt16();
				m_bPlayReversed = i_packetReader.ReadBoolean();
                // Written straight to the field, so the BlinkType setter's save-and-restore step
                // does not run.
                m_blinkType = (BlinkTypes)i_packetReader.ReadByte();
                if (m_blinkType != BlinkTypes.None)
                {
                    m_blinkOriginalColor.PackedValue = i_packetReader.ReadUInt32();
                    m_blinkOriginalTexture = i_packetReader.ReadByte();
                    m_blinkState = i_packetReader.ReadBoolean();
                    m_blinkTimer = i_packetReader.ReadSingle();
                }

				// Counts as a change only when the frame moved forward or the animation differs.
				m_bChangedFrames = iCurrentFrameID < CurrentFrameID || iCurrentAnimation != CurrentAnimation;
			}
		}
		#endregion



		/// <summary>
		/// Fraction of the current animation already played. Example: durations 0.1, 0.1, 0.2; on
		/// frame 2 with 0.1 left gives (0.2 - 0.1 + 0.2) / 0.4 = 0.75.
		/// </summary>
		public float GetCurrentAnimTimeRatio()
		{
			float fAnimDuration = GetAnimationDuration(CurrentAnimation);
			float fCurrentFramesDuration = CurrentFrame.frameDuration - ((float)m_delay);
			for (int iFrame = 0; iFrame < CurrentFrameID; ++iFrame)
				fCurrentFramesDuration += (m_animationData.AnimationList[CurrentAnimation].frame[iFrame].frameDuration);

			return (fCurrentFramesDuration / fAnimDuration);
		}

		public virtual void Tick(float i_fDeltaTime)
		{
			// Each time the timer passes BlinkTime the blink state flips and the timer restarts;
			// swap types then show the blink or saved value, while a Visibility blink is applied
			// in Render.
			if (BlinkType != BlinkTypes.None)
			{
				m_blinkTimer += i_fDeltaTime;
				if (m_blinkTimer > BlinkTime)
				{
					m_blinkState = !m_blinkState;
					m_blinkTimer = 0;
					switch(BlinkType)
					{
						case(BlinkTypes.TextureSwap):
							m_currentAnimationTexture = m_blinkState ? BlinkTexture : m_blinkOriginalTexture;
						break;
						case(BlinkTypes.ColorSwap):
							m_color = m_blinkState ? BlinkColor : m_blinkOriginalColor;
						break;
					}
				}
			}
			m_bChangedFrames = false;
			if (!m_bPaused && AnimationData != null)
			{
				bool m_bPreviouslyFinished = m_bFinished;
				m_bFinished = false;
				// PlaySpeed scales the time step: at 2, a 0.1 s frame ends after 0.05 s.
				m_delay -= (i_fDeltaTime * m_fPlaySpeed);
				
				if (m_delay < 0)
				{
					m_delay = 0;
					AnimatedObject2dData.Animation anim = m_animationData.AnimationList[m_currentAnimation];
					// The end is the last frame when playing forward and the first frame when
					// reversed.
					if ((m_bPlayReversed == false && m_currentFrame + 1 >= anim.frame.Count) || 
						(m_bPlayReversed == true && m_currentFrame == 0))
					{
						// Holding on the end frame pauses playback and adds its duration, so the
						// elapsed time covers the whole animation.
						if (CycleOnLastFrame == true)
						{
							m_fCurrentTimeInAnim += CurrentFrame.frameDuration;
							m_bPaused = true;
							m_bFinished = true;
						}
						else if (m_bPreviouslyFinished == true)
						{
							// The first expiry at the end only sets Finished and leaves the delay
							// at 0; the next Tick with a positive step finds it was previously
							// finished and wraps to the first frame, or the last when reversed, so
							// Finished is true for one Tick before a loop restarts.
							m_bChangedFrames = true;
							m_currentFrame = (m_bPlayReversed == true) ? anim.frame.Count - 1 : 0;
							m_fCurrentTimeInAnim = 0;
						}
						else
							m_bFinished = true;
					}
					else
					{
						// Moving on adds the finished frame's duration to the elapsed time before
						// stepping in the play direction.
						m_fCurrentTimeInAnim += CurrentFrame.frameDuration;
						if (m_bPlayReversed == false)
							m_currentFrame += 1;
						else
							m_currentFrame -= 1;
						m_bChangedFrames = true;
					}

					if (m_bChangedFrames == true)
					{
						// Only a real frame change loads a new delay; at an unheld end m_delay
						// stays 0 so the next Tick reaches the wrap.
						m_delay = CurrentFrame.frameDuration;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors the frame index so play continues from the matching position: with 5 frames,
		/// frame 1 becomes 5 - 1 - 1 = 3, which then gets its full duration.
		/// </summary>
		public void PlayReversed()
		{
			m_bPlayReversed = true;
			CurrentFrameID = AnimationData.AnimationList[CurrentAnimation].frame.Count - CurrentFrameID - 1;
			Delay = CurrentFrame.frameDuration;
		}

		public Rectangle GetCurrentFrameRect()
		{
			return GetCurrentFrameRect(true);
		}

		/// <summary>
		/// The current frame's rectangle placed at the animator's position, or, with
		/// i_bWorldPosition false, relative to it (around the origin).
		/// </summary>
		public Rectangle GetCurrentFrameRect(bool i_bWorldPosition)
		{
			// Keeps the frame's width and height but replaces its X and Y with the position plus
			// the frame's offset; without data a 20 by 20 box at the position is returned.
			Vector2 v2Pos = i_bWorldPosition ? m_position : Vector2.Zero;
			if (m_animationData != null)
			{
				AnimatedObject2dData.Animation currAnim = m_animationData.AnimationList[m_currentAnimation];
				Rectangle currFrameRect = currAnim.frame[m_currentFrame].rect;
				Vector2 posTotal = v2Pos + currAnim.frame[m_currentFrame].pos;
				currFrameRect.X = (int)posTotal.X;
				currFrameRect.Y = (int)posTotal.Y;
				return currFrameRect;
			}
			else
			{
				Rectangle i_rect = new Rectangle(-10, -10, 20, 20);
				i_rect.X = (int)v2Pos.X;
				i_rect.Y = (int)v2Pos.Y;
				return i_rect;
			}
		}
		public void Render()
		{
			Render(0f);
		}

		public void Render(float i_fPriority)
		{
			Render(i_fPriority, CurrentAnimation, CurrentFrameID);
		}

		/// <summary>
		/// Draws the current frame at i_vPos instead of the animator's position.
		/// </summary>
		public void Render(Vector2 i_vPos, float i_fPriority)
		{
			Render(i_vPos, i_fPriority, m_currentAnimation, m_currentFrame);
		}

		public void Render(Vector2 i_vPos, float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame)
		{
			Render(i_vPos, i_fPriority, i_iCurrentAnimation, i_iCurrentFrame, m_currentAnimationTexture, m_bHorizontalFlipped, m_bVerticalFlipped, m_color);
		}

		public void Render(float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame)
		{
			Render(i_fPriority, i_iCurrentAnimation, i_iCurrentFrame, CurrentAnimationTexture, AnimColor);
		}

		public void Render(float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame, int i_animationTexture, Color i_color)
		{
			Render(m_position, i_fPriority, i_iCurrentAnimation, i_iCurrentFrame, i_animationTexture, m_bHorizontalFlipped, m_bVerticalFlipped, i_color);
		}

		public virtual void Render(Vector2 i_vPos, float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame, int i_animationTexture, bool i_bHorizontalFlip, bool i_bVerticalFlip, Color i_color)
		{
			if (Visible)
			{
				// A Visibility blink draws only while the blink state is on, so the object starts
				// hidden for the first BlinkTime.
				if (BlinkType != BlinkTypes.Visibility || m_blinkState == true)
				{
					if (m_animationData != null)
						m_animationData.Render(i_vPos, i_iCurrentAnimation, i_iCurrentFrame, i_animationTexture, i_bHorizontalFlip, i_bVerticalFlip, Rotation, i_fPriority, i_color, OverrideTexture);
					else
					{
						// Without data a purple 20 by 20 box marks the position.
						Rectangle i_rect = new Rectangle(-10, -10, 20, 20);
						i_rect.X = (int)i_vPos.X;
						i_rect.Y = (int)i_vPos.Y;
						Renderer.Singleton.DrawBox(i_rect, Color.Purple);
					}
				}
			}
		}


		public void RenderDebug()
		{
		}


		public String GetAnimationName()
		{
			// Builds a type name from the file name after the last backslash with its first letter
			// upper-cased, so "hero" gives Paris.AnimationData.HeroAnimList, and looks it up in a
			// fixed assembly.
			string sAnimationPath = AnimationSetPath.Substring(AnimationSetPath.LastIndexOf("\\") + 1);
			StringBuilder sb = new StringBuilder(sAnimationPath);
			sb[0] = Char.ToUpper(sb[0]);
			string objAnimTypeName = "Paris.AnimationData." + sb.ToString() + "AnimList, MercenaryKings";
			Type objAnimType = Type.GetType(objAnimTypeName);

			// When that enum exists, the current index becomes its member name; otherwise the
			// number itself is returned as text.
			if (objAnimType != null)
				return Enum.ToObject(objAnimType, CurrentAnimation).ToString();
			else
				return CurrentAnimation.ToString();
		}

		public Rectangle GetAttackBox()
		{
			Rectangle rect = CurrentFrame.AttackBox;
			// A zero width marks a frame without this box, which is returned as stored, without
			// the position added.
			if (rect.Width > 0)
			{
				// Mirrors around the origin: X 5 with width 10 (5 to 15) becomes X -15 (-15 to
				// -5); the position is added afterwards.
				if (HorizontalFlipped)
					rect.X = -rect.Width - rect.X;
				rect.X += (int)Position2D.X;
				rect.Y += (int)Position2D.Y;
			}
			return rect;
		}

		public Rectangle GetVulnerabilityBox()
		{
			// Same mirroring and offset as GetAttackBox, applied to the vulnerability box.
			Rectangle rect = CurrentFrame.VulnerabilityBox;
			if (rect.Width > 0)
			{
				if (HorizontalFlipped)
					rect.X = -rect.Width - rect.X;
				rect.X += (int)Position2D.X;
				rect.Y += (int)Position2D.Y;
			}
			return rect;
		}

		public float GetAnimationDuration(int i_animID)
		{
			float fTotalDuration = 0;
			for (int i = 0; i < m_animationData.AnimationList[i_animID].frame.Count; ++i)
				fTotalDuration += m_animationData.AnimationList[i_animID].frame[i].frameDuration;

			return fTotalDuration;
		}

		public float GetAnimationDuration(int i_animID, int lastFrame)
		{
			float fTotalDuration = 0;
			// Sums the frames before lastFrame, capped at the frame count: lastFrame 2 adds frames
			// 0 and 1.
			int iLoopCount = (lastFrame < m_animationData.AnimationList[i_animID].frame.Count ? lastFrame : m_animationData.AnimationList[i_animID].frame.Count);
			for (int i = 0; i < iLoopCount; ++i)
				fTotalDuration += m_animationData.AnimationList[i_animID].frame[i].frameDuration;

			return fTotalDuration;
		}
	}
}
