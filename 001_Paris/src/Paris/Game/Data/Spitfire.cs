/*
 * Describes an incendiary automatic submachine gun through constructor assignments made after
 * base(), with no ammunition upgrade assigned.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Spitfire : GunData
    {
        public Spitfire()
            : base()
        {
            NameLocID = 1694;
            DescriptionLocID = 1799;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            ELMType = ElementalType.Incendiary;
            // 17 units across three types (8 + 6 + 3).
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualitySteel,8),
            new MaterialRequirement(ItemType.QualityBrass,6),
            new MaterialRequirement(ItemType.Phosphorus,3)
            };
            // Only the first three slots hold requirements. The trailing three None entries fill
            // the array out to its declared six.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.NapalmTank,1),
            new MaterialRequirement(ItemType.DoomsdayPod,2),
            new MaterialRequirement(ItemType.QualityAluminum, 2),
            MaterialRequirement.None,
            MaterialRequirement.None,
            MaterialRequirement.None
            };
            // Eight values; the compiler checks the count against the declared size.
            Stats = new float[8]
            {
            200f,100f,1f,17f,2f,34f,65f,2.9f
            };
        }
    }
}
