/*
 * Stock part that only supplies its own animation ID to StockPartInfo.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class ArmadilloShotStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 0; }
        }
	}
}
