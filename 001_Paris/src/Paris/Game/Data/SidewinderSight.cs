/*
 * Sight part with a fixed animation ID, a reach raised from the base 60 to 240, and one ammunition
 * upgrade built from Homing and 16, as a new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class SidewinderSight : SightPartInfo
	{
        public override int AnimationID
        {
            get { return 24; }
        }

        public override float MaxSightReach { get { return 240.0f; } }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Homing, 16) }; }
        }
	}
}
