/*
 * Sight part with a fixed animation ID, and its reach raised from the base 60 to 240.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class LiveWireSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 8; }
        }

        public override float MaxSightReach { get { return 240.0f; } }
	}
}
