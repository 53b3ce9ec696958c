/*
 * Sight part that replaces the sight default Under priority with Top, and adds its own animation
 * ID and one ammunition upgrade built from Pierce and 17, as a new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class OCP90Sight : SightPartInfo
    {
        public override float Priority
        {
            get { return GunPartInfo.GunPartPriority.Top.GetValue(); }
        }

        public override int AnimationID
        {
            get { return 12; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 17) }; }
        }
	}
}
