/*
 * Stock part with its own animation ID and one ammunition upgrade built from Fragment and 13, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class ToxicTempestStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 44; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 13) }; }
        }
	}
}
