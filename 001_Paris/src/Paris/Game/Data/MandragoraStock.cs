/*
 * Stock part with its own animation ID and one ammunition upgrade built from Bounce and 11, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class MandragoraStock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 22; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 11) }; }
        }
	}
}
