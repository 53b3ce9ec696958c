/*
 * Magazine part that only overrides NameLocID (1089) and DescriptionLocID (1193), inheriting
 * everything else.
 */
namespace Paris.Game.Data
{
    public class SpartanMagazine : MagazinePartInfo
    {
        public override int NameLocID
        {
            get { return 1089; }
        }

        public override int DescriptionLocID
        {
            get { return 1193; }
        }
    }
}
