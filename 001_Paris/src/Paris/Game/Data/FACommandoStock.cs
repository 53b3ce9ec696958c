/*
 * Stock part with its own animation ID and one ammunition upgrade built from Large and 17, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class FACommandoStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 9; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Large, 17) }; }
        }
	}
}
