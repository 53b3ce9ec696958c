/*
 * Receiver that sets its own animation ID and takes active reload info from the Hard profile; its
 * magazine animation ID is inherited.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class TimeLMGReceiver : MachinGunReceiverPartInfo
	{
        public override int AnimationID
        {
            get { return 122; }
        }

        public override ActiveReloadInfo ActiveReload
        {
            get { return ActiveReloadInfo.Profiles.Hard.GetInfo(); }
        }
	}
}
