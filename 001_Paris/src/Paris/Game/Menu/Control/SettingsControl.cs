namespace Paris.Game.Menu.Control
{
    using Engine;
    using Engine.Graphics;
    using Engine.Graphics.Animations;
    using Microsoft.Xna.Framework;

    //! \brief Generic settings control
    public class SettingsControl
    {
        public delegate void SettingChanged();

        protected const int SETTINGSCONTROL_SETTINGS_INFO_OFFSET_X = 135;

        //! \brief This object is visible ?
        public virtual bool Visible
        {
            get { return m_label.Visible; }
            set { m_label.Visible = value; }
        }

        //! \brief This object just change the value ?
        public bool JustChangedValue
        {
            get { return m_bJustChanged; }
            private set { m_bJustChanged = value; }
        }

        //! \brief Current animation
        public virtual int CurrentAnimation
        {
            get { return m_label.CurrentAnimation; }
            set { m_label.CurrentAnimation = value; }
        }

        //! \brief Text offset Y
        public int TextOffsetY
        {
            get { return m_iTextOffsetY; }
            set { m_iTextOffsetY = value; }
        }

        //! \brief Font type
        public int FontType
        {
            get { return m_iFontType; }
            set { m_iFontType = value; }
        }

        //! \brief Control selected ?
        public bool Selected
        {
            get { return m_bSelected; }
            private set { m_bSelected = value; }
        }

        //! \brief Value change callback
        public SettingChanged Callback
        {
            set
            {
                m_valueChangedCallback = value;
            }
        }

        //! \brief Init object settings
        public virtual void Init(string i_sLabelPath, Vector2 i_vPos, int i_Width)
        {
            m_label.AnimationSetPath = i_sLabelPath;
            m_label.SetPosition(i_vPos);
        }

        //! \brief Update control
        public virtual void Tick(float i_fDeltaTime)
        {
            // Reset at the start of each tick, so JustChangedValue is true only during the tick in
            // which a change was reported.
            JustChangedValue = false;

            m_label.Tick(i_fDeltaTime);
        }

        //! \brief Render control
        public virtual void Render()
        {
            if (Visible)
            {
                Renderer renderer = Renderer.Singleton;

                if (m_label.AnimationSetPath != "")
                {
                    m_label.Render();
                }
            }
        }

        //! \brief Select the control
        public void Select()
        {
            // Animation 3 is the selected look and 2 the unselected look; SettingsControlTextField
            // hides its text while the animation is 0 or 1.
            m_label.CurrentAnimation = 3;
            Selected = true;
        }

        //! \brief Unselect the control
        public void Unselect()
        {
            m_label.CurrentAnimation = 2;
            Selected = false;
        }

        //! \brief Modify setting value
        protected virtual void ModifySetting(int i_iDiff)
        {
        }

        //! \brief This object changed of value
        protected void ChangedValue()
        {
            JustChangedValue = true;
            // The callback is optional and runs synchronously, after JustChangedValue is set.
            if (m_valueChangedCallback != null)
            {
                m_valueChangedCallback();
            }
        }

        //! \brief Label animation
        protected AnimatedObject2d m_label = new AnimatedObject2d();
        //! \brief Label text offset in y
        private int m_iTextOffsetY = 0;
        //! \brief Font type used for the text
        private int m_iFontType = 0;
        //! \brief Control selected
        private bool m_bSelected = false;
        //! \brief This object just change the value
        private bool m_bJustChanged = false;
        //! \brief Value change callback
        private SettingChanged m_valueChangedCallback = null;
    }
}
