/*
 * Fills the inherited OrnamentInfo fields: 10 Adamantite, 20 QualityFabric, 30 QualityAramid and
 * 40 QualityTitanium (the same list as OrnamentLittleEmpress), the General rank and the
 * Littlequinn animation.
 */
namespace Paris.Game.Data
{   
    class OrnamentFrigga : OrnamentInfo
    {
        public OrnamentFrigga()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 10), 
                new MaterialRequirement(ItemType.QualityFabric, 20), new MaterialRequirement(ItemType.QualityAramid, 30), new MaterialRequirement(ItemType.QualityTitanium, 40)};
            mRank = Ranks.General;
            Animation = AnimationData.TentornamentsAnimList.Littlequinn;
        }
    }
}
