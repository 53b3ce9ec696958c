/*
 * Fills the inherited OrnamentInfo fields: 10 Adamantite, 20 QualityAramid, 30 QualityFabric and
 * 40 QualityTitanium (Aramid and Fabric counts swapped from OrnamentFrigga), the General rank and
 * the Littleking animation.
 */
namespace Paris.Game.Data
{   
    class OrnamentLittleKing : OrnamentInfo
    {
        public OrnamentLittleKing()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 10), 
                new MaterialRequirement(ItemType.QualityAramid, 20), new MaterialRequirement(ItemType.QualityFabric, 30), new MaterialRequirement(ItemType.QualityTitanium, 40)};
            mRank = Ranks.General;
            Animation = AnimationData.TentornamentsAnimList.Littleking;
        }
    }
}
