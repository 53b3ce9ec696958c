/*
 * Shows the banner a player chose for their tent as an animated object. Reset and the
 * inventory-validation message set a dirty flag, and Tick then calls UpdateBanner. UpdateBanner
 * reads the TentBanner item from the player's current save, hides the animator for ItemType.None,
 * and otherwise selects the animation given by that item's BannerInfo. The flag is cleared only
 * once the player and save are found, so until then the banner stays hidden and the lookup repeats
 * every tick.
 */
using System.ComponentModel;

using Paris;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Game;
using Paris.Game.Data;
using Paris.Engine.Save;

using Microsoft.Xna.Framework;

using Paris.Engine.Messaging;

namespace Paris.Game.Actor.Objects.TentObjects
{
    public class TentBanner : Paris.Engine.GameObject.AnimatedGameObject
    {
        /// <summary>
        /// Matched against network IDs through PlayerSpawner.GetPlayerByNetID.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Identifies the owner of the gun.")]
        public byte PlayerID { get { return m_playerID; } set { m_playerID = value; } }

        public override void Init()
        {
            base.Init();

            LinkMessage((int)MessageType.Local_Inventory_Validate);
        }

        public override void Reset()
        {
            base.Reset();
            m_bRequireUpdate = true;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            if (m_bRequireUpdate)
                UpdateBanner();
        }

        private void UpdateBanner()
        {
            Player oPlayer = PlayerSpawner.Singleton.GetPlayerByNetID(PlayerID);
            if (oPlayer != null && oPlayer.CurrentSave != null)
            {
                ItemType banner = oPlayer.CurrentSave.TentBanner;
                Animator.Visible = (banner != ItemType.None);
                if (Animator.Visible)
                {
                    // The item's BannerInfo animation value, cast to int, selects the animator's
                    // animation.
                    Animator.CurrentAnimation = (int)ItemData.GetItemInfo<BannerInfo>(banner).Animation;
                }
                m_bRequireUpdate = false;
            }
            else
                Animator.Visible = false;
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            // Banners refresh on the inventory validation broadcast.
            if (i_messageType == (int)MessageType.Local_Inventory_Validate)
                m_bRequireUpdate = true;
        }

        private byte m_playerID = 0;
        private bool m_bRequireUpdate = true;
    }
}
