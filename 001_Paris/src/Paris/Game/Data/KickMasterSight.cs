/*
 * Sight part with its own animation ID and one ammunition upgrade built from Large and 9, as a new
 * array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class KickMasterSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 25; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Large, 9) }; }
        }
	}
}
