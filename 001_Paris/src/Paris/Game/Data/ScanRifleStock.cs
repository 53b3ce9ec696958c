/*
 * Stock part with its own animation ID and one ammunition upgrade built from Homing and 12, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class ScanRifleStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 33; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Homing, 12) }; }
        }
	}
}
