/*
 * Sight part whose only override is its own animation ID.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class IronhornSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 31; }
        }
	}
}
