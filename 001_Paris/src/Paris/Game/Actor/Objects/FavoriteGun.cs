/*
 * Shows the gun stored in one saved set of one player's inventory as a placed object. Init
 * subscribes to the inventory-validation message, and ProcessMessage turns that message into a
 * dirty flag. While the flag is set, Tick calls UpdateGun, which finds the player by network ID,
 * passes the saved set to the wrapped Gun and decides whether the gun is visible. The flag stays
 * set until the player's save is loaded, so the lookup is retried every tick until the data
 * exists. Render draws the gun only when it is visible or when the editor is active.
 */
using System.ComponentModel;

using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Game;
using Paris.Game.Data;
using Paris.Engine.Save;

using Microsoft.Xna.Framework;

using Paris.System;
using Paris.Engine.Messaging;

namespace Paris.Game.Actor.Objects
{
	public class FavoriteGun : GameObject2d
	{
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[Category("Instance")]
		[Description("Identifies the owner of the gun.")]
		public byte PlayerID { get { return m_playerID; } set { m_playerID = value; } }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[Category("Instance")]
		[Description("Identifies the save set associated with the gun.")]
		public byte SaveSetID { get { return m_saveSetID; } set { m_saveSetID = value; } }

        public override void Init()
        {
            base.Init();
            m_gun.Init();

            // An inventory validation broadcast marks the display stale so the next Tick rebuilds it from
            // the save.
            LinkMessage((int)MessageType.Local_Inventory_Validate);
        }

        public override void Uninit()
        {
            base.Uninit();
            m_gun.Uninit();
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            if (i_messageType == (int)MessageType.Local_Inventory_Validate)
                m_bRequireUpdate = true;
        }

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);

            // The flag starts true, so the first Tick after creation builds the display.
            if (m_bRequireUpdate)
                UpdateGun();

			m_gun.Tick(i_fDeltaTime);
		}

        private void UpdateGun()
        {
            Player oPlayer = PlayerSpawner.Singleton.GetPlayerByNetID(PlayerID);
            // Visibility is cleared first, so the gun stays hidden when the player, save,
            // inventory or set is missing or empty.
            m_bVisible = false;
            
            if (oPlayer != null && oPlayer.CurrentSave != null && oPlayer.CurrentSave.Loaded && oPlayer.Invntry != null)
            {
                // The length check keeps SavedSets indexing in range. A set whose first slot is
                // ItemType.None counts as empty and leaves the gun hidden.
                if (oPlayer.Invntry != null && SaveSetID >= 0 && SaveSetID < oPlayer.Invntry.SavedSets.Length && oPlayer.Invntry.SavedSets[SaveSetID][0] != ItemType.None)
                {
                    m_gun.UpdateGun(oPlayer.Invntry.SavedSets[SaveSetID], null, oPlayer.Invntry, true);
                    m_bVisible = true;
                }

                // The flag is cleared only inside this branch. If the player or the loaded save is
                // not there yet, UpdateGun runs again next tick.
                m_bRequireUpdate = false;
            }
        }

		public override void  Render()
		{
			base.Render();
            // In editor mode the gun renders whatever m_bVisible is.
            if(m_bVisible || ContextManager.Singleton.EditorMode)
                m_gun.Render(Position, Vector3.Zero, false, 0, GetRenderPriority());
		}

		public override Rectangle GetSelectionZone()
		{
            // The selection zone is a fixed 64x32 rectangle anchored at the object's position.
            Rectangle zone = new Rectangle((int)Position.X, (int)Position.Y, 64, 32);
			return zone;
		}

		private Gun m_gun = new Gun(null);
		private byte m_playerID = 0;
		private byte m_saveSetID = 0;
        private bool m_bRequireUpdate = true;
        private bool m_bVisible = false;
	}
}
