/*
 * Stock part that replaces the stock default Under priority with Over, and adds its own animation
 * ID and one ammunition upgrade built from Pierce and 20, as a new array on every read.
 */
#region using

using Paris.Engine.System;

#endregion using

namespace Paris.Game.Data
{
	public class OCP90Stock : StockPartInfo
	{
        public override float Priority
        {
            get { return GunPartInfo.GunPartPriority.Over.GetValue(); }
        }

        public override int AnimationID
        {
            get { return 26; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get { return new AmmunitionTypeUpgrade[] { new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 20) }; }
        }
	}
}
