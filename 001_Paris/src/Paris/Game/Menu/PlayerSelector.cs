/*
 * A menu control that shows one of four player characters holding the player's gun, with left and
 * right input cycling between them. Each character has its own animated object built from
 * PLAYER_SELECTOR, and only the selected one is visible and drawn. When a 2D scene is active,
 * Render restarts the sprite batch between the character, gun and arrow layers. The Changed flag
 * reports a selection change until the next Tick clears it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Controller;
using Paris.Game.Data;

namespace Paris.Game.Menu
{
    public class PlayerSelector : MenuObject
    {
        private const string ARROW_TEXTURE = "Menu\\CharacterSelection\\LeftRightArrows";

        /// <summary>
        /// The index into this array is cast straight to PlayerType, so this order must match that
        /// enum's order.
        /// </summary>
        public static readonly string[] PLAYER_SELECTOR = new string[] { 
            "2d\\Animations\\GameObjects\\Player\\Player", 
            "2d\\Animations\\GameObjects\\Empress\\Empress", 
            "2d\\Animations\\GameObjects\\Playertwo\\Playertwo",
            "2d\\Animations\\GameObjects\\PlayerBot\\Playerbot" };

        /// <summary>
        /// One animated object per PLAYER_SELECTOR entry, created in the constructor on animation
        /// 11.
        /// </summary>
        private AnimatedObject2d[] m_character = new AnimatedObject2d[4];
        private Gun m_gun = new Gun( null );

        private int m_iSelectedChar = 0;
        /// <summary>
        /// Palette index set by SetSelectedPlayer; with it, each character takes its texture from
        /// PlayerPalettes.PALETTES.
        /// </summary>
        private byte m_playerPalette = (byte)0;

        private Texture2D m_arrow = null;
        private bool m_bChanged = false;

        public PlayerSelector()
        {
            // Initialize animated objects
            for ( int i = 0; i < 4; ++i )
            {
                m_character[i] = new AnimatedObject2d();
                m_character[i].AnimationSetPath = PLAYER_SELECTOR[i];
                m_character[i].CurrentAnimation = 11;
            }

            // Initialize gun
            m_gun.Init();

            // Load Texture
            m_arrow = ContextManager.Singleton.LoadContent<Texture2D>( ARROW_TEXTURE );
        }

        public PlayerType PlayerType
        {
            get { return (PlayerType)m_iSelectedChar; }
        }

        public bool Changed
        {
            get { return m_bChanged; }
            set { m_bChanged = value; }
        }

        public byte PlayerPalette
        {
            get { return m_playerPalette; }
        }

        public override void PressedLeft()
        {
            base.PressedLeft();

            m_iSelectedChar--;
            // Wraps from the first character to the last (index 3).
            if ( m_iSelectedChar < 0 )
                m_iSelectedChar = 3;
            m_bChanged = true;

            AudioManager.Singleton.PlaySound( 250 );

            UpdateVisibility();
        }

        public override void PressedRight()
        {
            base.PressedRight();

            m_iSelectedChar++;
            // Wraps from the last character back to 0.
            if ( m_iSelectedChar >= 4 )
                m_iSelectedChar = 0;

            m_bChanged = true;

            AudioManager.Singleton.PlaySound( 250 );

            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            for ( int i = 0; i < 4; ++i )
                m_character[i].Visible = ( i == m_iSelectedChar );
        }

        public void SetGun( ItemType[] i_weaponParts )
        {
            // Expects i_weaponParts to hold at least six entries, one for each WeaponParts value 0
            // to 5, in that order.
            for ( int i = 0; i < 6; ++i )
                m_gun.SetGunPart((WeaponParts)i, ItemData.GetItemInfo<GunPartInfo>( i_weaponParts[i] ) ); 
        }

        public override void Tick( float i_fDeltaTime )
        {
            // Cleared at the start of every Tick, so a true value marks a change made since the
            // last Tick began.
            m_bChanged = false;

            base.Tick( i_fDeltaTime );

            m_gun.Tick( i_fDeltaTime );

            foreach ( AnimatedObject2d animatedObject in m_character )
                animatedObject.Tick( i_fDeltaTime );
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;

            if ( Engine.Scene.Scene2d.Active != null )
            {
                // With an active scene, the batch restarts in BackToFront mode under the camera
                // viewport, so the character layers sort by depth.
                renderer.End();
                renderer.Begin( false, Vector2.Zero, SpriteSortMode.BackToFront, Engine.Scene.Scene2d.Active.CurrentCamera.RenderViewport, 1.0f );
            }

            // render characters
            foreach ( AnimatedObject2d animatedObject in m_character )
            {
                if ( animatedObject.Visible )
                {
                    animatedObject.SetPosition( Position );
                    // In a BackToFront batch a lower depth draws in front, so the eyes at 0.1
                    // cover the body at 0.3. The eyes come from the next animation index at the
                    // same frame.
                    animatedObject.Render(0.3f);

                    // render eyes only
                    animatedObject.Render(0.1f, animatedObject.CurrentAnimation +1, animatedObject.CurrentFrameID);
                }
            }

            if ( Engine.Scene.Scene2d.Active != null )
            {
                // The gun gets a batch of its own, so it draws after the whole character batch.
                renderer.End();
                renderer.Begin( false, Vector2.Zero, SpriteSortMode.BackToFront, Engine.Scene.Scene2d.Active.CurrentCamera.RenderViewport, 1.0f );
            }

            // render gun
            foreach ( AnimatedObject2d animatedObject in m_character )
            {
                if ( animatedObject.Visible )
                {
                    // Drawn once for each visible character and flipped to match its facing.
                    m_gun.Render( Position, Player.GUN_OFFSET_STANDING, animatedObject.HorizontalFlipped, 0f, 0.2f );
                }
            }

            if ( Engine.Scene.Scene2d.Active != null )
            {
                renderer.End();
                // Deferred mode draws the arrow in call order, after the gun.
                renderer.Begin( false, Vector2.Zero, SpriteSortMode.Deferred, Engine.Scene.Scene2d.Active.CurrentCamera.RenderViewport, 1.0f );
            }

            // display arrow
            if ( IsMenuFocus || ContextManager.Singleton.EditorMode )
            {
                // The arrow shows only while this control has menu focus, or always in editor
                // mode, placed 36 pixels left of and 34 pixels above the control.
                Vector2 myPos = Position2D;
                renderer.DrawTexture( m_arrow, Vector2.Zero, Vector2.Zero, myPos + new Vector2( -36f, -34f ), Vector2.Zero, Color.White );
            }
        }

        public void SetSelectedPlayer( PlayerType i_playerType, byte i_palette )
        {
            m_iSelectedChar = (int)i_playerType;
            m_playerPalette = i_palette;
            for ( int i = 0; i < 4; ++i )
            {
                m_character[i].Visible = ( m_iSelectedChar == i );
                // Every character takes the texture for the same palette index, so i_palette must
                // be valid in each of the four palette lists.
                m_character[i].CurrentAnimationTexture = PlayerPalettes.PALETTES[i][i_palette].PaletteID;
            }
        }

        public void PickCharacter()
        {
            // Always pick the first character
            m_iSelectedChar = 0;
            // Also resets each character's texture to index 0.
            for ( int i = 0; i < 4; ++i )
            {
                m_character[i].Visible = ( m_iSelectedChar == i );
                m_character[i].CurrentAnimationTexture = 0;
            }
        }
    }
}
