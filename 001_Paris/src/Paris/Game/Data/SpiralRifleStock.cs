/*
 * Stock part with its own animation ID and one ammunition upgrade built from Pierce and 11, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class SpiralRifleStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 38; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 11) }; }
        }
	}
}
