using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.Graphics;

namespace Paris.Engine
{
    /// <summary>
    /// Base of every control placed in a GameMenu. A control owns its child controls (linked to
    /// it, saved in ChildPropertyList), and ticks and renders the visible ones with its forced
    /// text colour.
    /// </summary>
    public class MenuObject : GameObject2d
    {
        private bool m_bVisible = true;
        private bool m_bIsMenuFocus = true;
        private bool m_bIgnoreParentForceTextColor = false;
        private Color? m_forcedTextColor = null;

        // savegame
        private GameMenu.MenuObjectPropertyList m_childrenToSave = new GameMenu.MenuObjectPropertyList();

        public MenuObject()
        {
        }

        #region Properties

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Is the control drawn and ticked.")]
        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        /// <summary>
        /// Set by GameMenu.Focus; a control without the focus shows no selection.
        /// </summary>
        [XmlIgnore]
        public bool IsMenuFocus
        {
            get { return m_bIsMenuFocus; }
            set { m_bIsMenuFocus = value; }
        }

        /// <summary>
        /// Colour forced on all text drawn by the children of this control (null: none).
        /// </summary>
        [XmlIgnore]
        public Color? ForcedTextColor
        {
            get { return m_forcedTextColor; }
            set { m_forcedTextColor = value; }
        }

        /// <summary>
        /// When set, this control and its children are drawn without the text colour forced by
        /// its parents.
        /// </summary>
        [XmlIgnore]
        public bool IgnoreParentForceTextColor
        {
            get { return m_bIgnoreParentForceTextColor; }
            set { m_bIgnoreParentForceTextColor = value; }
        }

        /// <summary>
        /// The control this one is linked to, null for a control placed directly in the menu.
        /// </summary>
        [XmlIgnore]
        public MenuObject Parent
        {
            get { return Link as MenuObject; }
        }

        [Browsable(false)]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        public GameMenu.MenuObjectPropertyList ChildPropertyList
        {
            set
            {
                GameMenu.MenuObjectPropertyList data = value;
                foreach (GameObject2d child in Child.ToList())
                {
                    child.Link = null;
                }

                foreach (GameMenu.MenuObjectInfo info in data.Items)
                {
                    MenuObject obj = GameMenu.CreateObject(info.ClassName, Vector2.Zero, false);
                    if (obj != null)
                    {
                        if (ContextManager.Singleton.EditorMode)
                        {
                            obj.Register(info.Id);
                        }
                        else
                        {
                            obj.Register(Guid.NewGuid());
                        }
                        obj.InitProperties(info.Options);
                        obj.Link = this;
                    }
                }
            }

            get
            {
                if (m_childrenToSave == null)
                {
                    m_childrenToSave = new GameMenu.MenuObjectPropertyList();
                }

                foreach (MenuObject child in Child)
                {
                    GameMenu.MenuObjectInfo info = (from x in m_childrenToSave.Items where x.Id == child.Id select x).FirstOrDefault();
                    if (info == null)
                    {
                        info = new GameMenu.MenuObjectInfo();
                        info.Id = child.Id;
                        m_childrenToSave.Items.Add(info);
                    }
                    info.ClassName = child.ClassName;
                    info.Options = child.GetProperties(GameObjectAttributes.PropertyScope.Instance, true);
                }
                return m_childrenToSave;
            }
        }

        #endregion

        #region Methods

        public override void Init()
        {
            base.Init();

            foreach (MenuObject child in Child)
            {
                child.Init();
            }
        }

        public override void Reset()
        {
            base.Reset();

            foreach (MenuObject child in Child)
            {
                child.Reset();
            }
        }

        public override void Uninit()
        {
            // Uninit unlinks the child from this list, so the list is copied first.
            foreach (MenuObject child in Child.ToList())
            {
                child.Uninit();
            }

            base.Uninit();
        }

        public void FlushSave()
        {
            m_childrenToSave = new GameMenu.MenuObjectPropertyList();
            foreach (MenuObject child in Child)
            {
                child.FlushSave();
            }
        }

        public virtual void PressedUp()
        {
        }

        public virtual void PressedDown()
        {
        }

        public virtual void PressedLeft()
        {
        }

        public virtual void PressedRight()
        {
        }

        public virtual void Accept()
        {
        }

        /// <summary>
        /// Called by GameMenu every tick while this control has the focus, before the directions
        /// and accept are handed out.
        /// </summary>
        public virtual void TickFocus(float i_fDeltaTime, Controller.BaseController i_controller)
        {
            foreach (MenuObject child in Child)
            {
                if (child.Visible)
                {
                    child.TickFocus(i_fDeltaTime, i_controller);
                }
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            foreach (MenuObject child in Child.ToList())
            {
                if (child.Visible)
                {
                    child.Tick(i_fDeltaTime);
                }
            }
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;
            Color? inheritedColor = renderer.ForcedTextColor;

            foreach (MenuObject child in Child)
            {
                if (child.Visible)
                {
                    // The child's own forced colour wins over the one it inherits.
                    if (child.IgnoreParentForceTextColor)
                        renderer.ForcedTextColor = child.ForcedTextColor;
                    else if (child.ForcedTextColor.HasValue)
                        renderer.ForcedTextColor = child.ForcedTextColor;
                    else
                        renderer.ForcedTextColor = ForcedTextColor.HasValue ? ForcedTextColor : inheritedColor;

                    child.Render();
                }
            }

            renderer.ForcedTextColor = inheritedColor;
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            foreach (MenuObject child in Child)
            {
                if (child.Visible)
                {
                    child.RenderEditor();
                }
            }
        }

        #endregion
    }
}
