/*
 * Fills the inherited OrnamentInfo fields: 10 Adamantite, 20 QualityFabric, 30 QualityAramid and
 * 40 QualityTitanium (the same list as OrnamentFrigga), the General rank and the Littleempress
 * animation.
 */
namespace Paris.Game.Data
{
    class OrnamentLittleEmpress : OrnamentInfo
    {
        public OrnamentLittleEmpress()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 10), 
                new MaterialRequirement(ItemType.QualityFabric, 20), new MaterialRequirement(ItemType.QualityAramid, 30), new MaterialRequirement(ItemType.QualityTitanium, 40)};
            mRank = Ranks.General;
            Animation = AnimationData.TentornamentsAnimList.Littleempress;
        }
    }
}
