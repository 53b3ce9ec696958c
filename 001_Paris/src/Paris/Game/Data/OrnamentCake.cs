/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 QualityPin, 5 QualitySteel,
 * 20 Rubber and 55 Polymer, the LieutenantColonel rank and the Cake animation.
 */
namespace Paris.Game.Data
{
    class OrnamentCake : OrnamentInfo
    {
        public OrnamentCake()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityPin, 5), 
                new MaterialRequirement(ItemType.QualitySteel, 5), new MaterialRequirement(ItemType.Rubber, 20), new MaterialRequirement(ItemType.Polymer, 55) };
            mRank = Ranks.LieutenantColonel;
            Animation = AnimationData.TentornamentsAnimList.Cake;
        }
    }
}
