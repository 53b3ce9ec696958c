/*
 * Receiver built on MachinGunReceiverPartInfo that sets its own body and magazine animation IDs
 * and asks the Hard profile for its active reload info on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class EliminatorReceiver : MachinGunReceiverPartInfo
	{
        public override int AnimationID
        {
            get { return 119; }
        }

        public override int MagazineAnimationID
        {
            get { return 61; }
        }

        public override ActiveReloadInfo ActiveReload
        {
            get { return ActiveReloadInfo.Profiles.Hard.GetInfo(); }
        }
	}
}
