/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 QualityPin, 25 Polymer, 25
 * Rubber and 30 Aramid, the LieutenantColonel rank and the Slime animation.
 */
namespace Paris.Game.Data
{
    class OrnamentSlime : OrnamentInfo
    {
        public OrnamentSlime()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityPin, 5), 
                new MaterialRequirement(ItemType.Polymer, 25), new MaterialRequirement(ItemType.Rubber, 25), new MaterialRequirement(ItemType.Aramid, 30)};
            mRank = Ranks.LieutenantColonel;
            Animation = AnimationData.TentornamentsAnimList.Slime;
        }
    }
}
