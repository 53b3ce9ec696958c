/*
 * Configures a burst-fire assault rifle with a preset rank, a pierce upgrade, a base recipe,
 * per-part materials and stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class ZF_1 : GunData
	{

public ZF_1()
{
this.NameLocID = 3951;
this.DescriptionLocID = 3952;
this.TriggerType = ShotType.Burst;
this.GunType = Paris.Game.Data.GunType.AssaultRifle;
// Writes the inherited mRank field directly, setting this gun's rank to Captain.
base.mRank = Ranks.Captain;
this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
{

new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
};
this.MaterialsNeeded = new MaterialRequirement[]
{

new MaterialRequirement(ItemType.Fiberglass, 16),
new MaterialRequirement(ItemType.Ceramic, 4),
new MaterialRequirement(ItemType.RegularBolt, 4)
};
// Six part slots; the last two hold MaterialRequirement.None.
this.MaterialNeededByPart = new MaterialRequirement[]
{

new MaterialRequirement(ItemType.DoomsdayPod, 1),
new MaterialRequirement(ItemType.Chromium, 2),
new MaterialRequirement(ItemType.TitanCrankshaft, 1),
new MaterialRequirement(ItemType.Silicon, 2),
MaterialRequirement.None,
MaterialRequirement.None
};
this.Stats = new float[]
{

330f,
0f,
2f,
16f,
3f,
30f,
75f,
3.3f
};
}
} }
