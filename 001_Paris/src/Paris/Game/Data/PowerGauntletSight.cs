/*
 * Sight part that only supplies its own animation ID to SightPartInfo.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class PowerGauntletSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 27; }
        }
	}
}
