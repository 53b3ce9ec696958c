/*
 * A trigger that puts a player into recon range on contact until a mission starts. Init subscribes
 * to StartingMission, ProcessMessage sets a flag when that message arrives, and Reset clears the
 * flag. As a result, collisions only act between a Reset and the next mission start.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Types;
using Paris.Game.Actor;
using Paris.Game.Data;

namespace Paris.Game
{
    class ReconTrigger : Trigger
    {
        private bool mMissionSelected = false;

        public override void ProcessMessage(ParisObject i_sender, int i_messageType,
            MessageExtraInfo i_param)
        {
            switch ((MessageType)i_messageType)
            {
                case MessageType.StartingMission:
                    {
                        mMissionSelected = true;
                        break;
                    }
            }
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        public override void Init()
        {
            base.Init();
            // Subscribes to StartingMission so that ProcessMessage above receives it.
            LinkMessage((int)MessageType.StartingMission);
        }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        public override void Reset()
        {
            mMissionSelected = false;
            base.Reset();
        }

        /// <summary>
        /// Called when [collision].
        /// </summary>
        /// <param name="i_bodyContact">The i_body contact.</param>
        public override bool OnCollision(RigidBody i_bodyContact)
        {
            // base.OnCollision is never called here, so no Trigger message is sent and Target is
            // not notified; the method returns true only when a player not yet ready for recon is
            // put in range.
            Player player = i_bodyContact.Owner as Player;
            if (player != null && !player.IsReadyForRecon && !mMissionSelected)
            {
                player.InReconRange(true);

                return true;
            }

            return false;
        }
    }
}
