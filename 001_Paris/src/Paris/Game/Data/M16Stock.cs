/*
 * Stock part with its own animation ID and one ammunition upgrade built from Large and 16, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class M16Stock : StockPartInfo
	{
        public override int AnimationID
        {
            get { return 18; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Large, 16) }; }
        }
	}
}
