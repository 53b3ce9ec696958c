/*
 * Shows one localised string inside a text box as a menu element by wrapping a Dialog and
 * forwarding to it. The editor-visible properties read and write the Dialog's settings directly.
 * The setters that change box size, font, offsets or the text itself call ResetLoc, so the Dialog
 * replays the string with the new layout. Init, Tick, Render and RenderEditor pass through to the
 * Dialog, and the Position setter keeps the Dialog's 2D position in step with the object's 3D
 * position.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.DialogSystem;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;

namespace Paris.Game.Menu.Control
{
    public class DialogControl : MenuObject
    {
        #region Const
        #endregion
        #region Members
        /// <summary>
        /// Created in the field initializer, so it already exists when the constructor's BoxSize
        /// setter reaches ResetLoc.
        /// </summary>
        private Dialog m_dialog = new Dialog();
        /// <summary>
        /// LocID.Count means "no text": while the id holds this value, ResetLoc stops the Dialog
        /// instead of playing anything.
        /// </summary>
        LocID m_locId = LocID.Count;
        #endregion

        #region Constructor
        public DialogControl()
            : base()
        {
            // Going through the property rather than the Dialog means ResetLoc runs here too;
            // m_locId is still LocID.Count at this point, so that call only stops the Dialog.
            BoxSize = new Microsoft.Xna.Framework.Vector2(208.0f, 48.0f);
        }
        #endregion

        #region Properties
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Size of the box to render dialog text.")]
        public Vector2 BoxSize
        {
            get { return m_dialog.BoxSize; }
            set { m_dialog.BoxSize = value; ResetLoc(); }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Sound used when drawing a new character.")]
        public SndID TextSound
        {
            // The Dialog keeps the sound and font ids as plain ints, so these properties cast to
            // and from the game's enums.
            get { return (SndID)m_dialog.TextSound; }
            set { m_dialog.TextSound = (int)value; }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Color of text.")]
        public Color TextColor
        {
            get { return m_dialog.TextColor; }
            set { m_dialog.TextColor = value; }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Draw text with this font.")]
        public FontData.FontType TextFont
        {
            get { return (FontData.FontType)m_dialog.FontType; }
            set { m_dialog.FontType = (int)value; ResetLoc(); }
        }

        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Text to draw.")]
        public LocID Text
        {
            get { return m_locId; }
            // Assigning a new id replays the text at once, and assigning LocID.Count clears it.
            set { m_locId = value; ResetLoc(); }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Speed to write letters.")]
        public float TextSpeed
        {
            get { return m_dialog.TextSpeed; }
            set { m_dialog.TextSpeed = value; }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Text offset inside the box. Reduces the scale of the box.")]
        public Vector2 TextOffset
        {
            get { return m_dialog.TextOffset; }
            set { m_dialog.TextOffset = value; ResetLoc(); }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Offset applied for each line.")]
        public Vector2 LineOffset
        {
            get { return m_dialog.LineOffset; }
            set { m_dialog.LineOffset = value; ResetLoc(); }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Offset of text and arrow.")]
        public Vector2 Offset
        {
            get { return m_dialog.Offset; }
            set { m_dialog.Offset = value; }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Sets the text alignement to centered.")]
        public bool CenterText
        {
            get { return m_dialog.CenterText; }
            set { m_dialog.CenterText = value; }
        }

        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Offset of drop shadow. (0,0 to have none")]
        public Vector2 DropShadowOffset
        {
            get { return m_dialog.DropShadowOffset; }
            set { m_dialog.DropShadowOffset = value; }
        }

        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Box texture file path")]
        [FilePathAttribute("", "PNG (.png)|*.png")]
        public String BoxTexturePath
        {
            get
            {
                return m_dialog.BoxTexture;
            }
            set
            {
                m_dialog.BoxTexture = value;
            }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Animation set for the more text arrow")]
        [FilePathAttribute(@"2d\Animations\", "JSON (.json)|*.json")]
        public String MoreArrowPath
        {
            get
            {
                return m_dialog.MoreArrowPath;
            }
            set
            {
                m_dialog.MoreArrowPath = value;
            }
        }
        [GameObjectAttributes(0)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("More text arrow pos")]
        public Vector2 MoreArrowPos
        {
            get
            {
                return m_dialog.MoreArrowPos;
            }
            set
            {
                m_dialog.MoreArrowPos = value;
            }
        }
        public override Vector3 Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                base.Position = value;
                // Only X and Y are copied, so the Z component of the 3D position never reaches the
                // Dialog. Reading back through the GameObject2d cast returns the value
                // base.Position has just stored.
                m_dialog.Position = new Microsoft.Xna.Framework.Vector2(((GameObject2d)this).Position.X, ((GameObject2d)this).Position.Y);
            }
        }

        public Dialog Dlg { get { return m_dialog; } }
        #endregion

        #region Methods

        public override void Init()
        {
            base.Init();
            m_dialog.Init();
        }

        public override void Reset()
        {
            base.Reset();
            // Replays the current text, so the box shows its string again after a reset.
            ResetLoc();
        }
        /// <summary>
        /// Rebuilds the Dialog's content from m_locId. A real id is looked up in the LocManager and
        /// passed to Play with a null second argument, and GoToEndOfBlock is called straight after;
        /// LocID.Count stops the Dialog instead. This runs from Reset and from every setter that
        /// changes how the string is laid out.
        /// </summary>
        private void ResetLoc()
        {
            if (m_locId != LocID.Count)
            {
                m_dialog.Play(LocManager.Singleton.GetString((int)m_locId),null);
                m_dialog.GoToEndOfBlock();
            }
            else m_dialog.Stop();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_dialog.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            // When ForcedTextColor is set, it wins over TextColor for this draw only. The
            // configured colour is saved, replaced while the Dialog renders, then put back, so the
            // property keeps its edited value.
            Color col = TextColor;
            if (ForcedTextColor != null)
                TextColor = ForcedTextColor.Value;
            m_dialog.Render();
            TextColor = col;
            base.Render();
        }

        public override void RenderEditor()
        {
            m_dialog.RenderEditor(Selected);
            base.RenderEditor();
        }

        public override void Accept()
        {
            base.Accept();

            // After the base handling, GoToEndOfBlock is called only while the Dialog still
            // reports IsPlaying; when it is not playing, nothing is done beyond the base Accept.
            if (Dlg.IsPlaying)
                Dlg.GoToEndOfBlock();
        }
        public override Microsoft.Xna.Framework.Rectangle GetSelectionZone()
        {
            // The zone starts at the object's position and spans BoxSize, with each value
            // truncated to int. For example, position (10.7, 20.2) with a 208x48 box gives the
            // rectangle (10, 20, 208, 48).
            return new Microsoft.Xna.Framework.Rectangle(
                        (int)((GameObject2d)this).Position.X,
                        (int)((GameObject2d)this).Position.Y,
                        (int)BoxSize.X,
                        (int)BoxSize.Y);
        }
        #endregion

    }
}
