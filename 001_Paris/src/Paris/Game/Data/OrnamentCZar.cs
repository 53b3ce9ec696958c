/*
 * Fills the inherited OrnamentInfo fields: material requirements of 10 Adamantite, 20
 * QualityAluminum, 30 QualityAramid and 40 QualityTitanium, the General rank and the Littlerobot
 * animation entry.
 */
namespace Paris.Game.Data
{   
    class OrnamentCZar : OrnamentInfo
    {
        public OrnamentCZar()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 10), 
                new MaterialRequirement(ItemType.QualityAluminum, 20), new MaterialRequirement(ItemType.QualityAramid, 30), new MaterialRequirement(ItemType.QualityTitanium, 40)};
            mRank = Ranks.General;
            Animation = AnimationData.TentornamentsAnimList.Littlerobot;
        }
    }
}
