/*
 * Fills the inherited OrnamentInfo fields: three material requirements of 5 QualityBolt, 5
 * QualitySteel and 80 QualityGlass, the Colonel rank and the Crystalskull animation.
 */
namespace Paris.Game.Data
{
    class OrnamentCrystalSkull : OrnamentInfo
    {
        public OrnamentCrystalSkull()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityBolt, 5), 
                new MaterialRequirement(ItemType.QualitySteel, 5), new MaterialRequirement(ItemType.QualityGlass, 80)};
            mRank = Ranks.Colonel;
            Animation = AnimationData.TentornamentsAnimList.Crystalskull;
        }
    }
}
