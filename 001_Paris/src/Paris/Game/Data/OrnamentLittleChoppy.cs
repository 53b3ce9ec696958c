/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 MegaRotor, 10 QualityPin, 10
 * QualityGlass and 60 QualitySteel, the LieutenantColonel rank and the Littlechoppy animation.
 */
namespace Paris.Game.Data
{
    class OrnamentLittleChoppy : OrnamentInfo
    {
        public OrnamentLittleChoppy()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.MegaRotor, 5), 
                new MaterialRequirement(ItemType.QualityPin, 10), new MaterialRequirement(ItemType.QualityGlass, 10), new MaterialRequirement(ItemType.QualitySteel, 60)};
            mRank = Ranks.LieutenantColonel;
            Animation = AnimationData.TentornamentsAnimList.Littlechoppy;
        }
    } 
}
