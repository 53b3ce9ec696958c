/*
 * Sight part with its own animation ID and one ammunition upgrade built from Large and 14, as a
 * new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class FACommandoSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 1; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Large, 14) }; }
        }
	}
}
