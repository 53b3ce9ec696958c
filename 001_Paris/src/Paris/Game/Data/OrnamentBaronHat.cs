/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 DoomsdayPlate, 5
 * DoomsdayPod, 15 ScarletPelt and 50 QualityFabric, the Captain rank and the Baronhat animation.
 */
namespace Paris.Game.Data
{
    class OrnamentBaronHat : OrnamentInfo
    {
        public OrnamentBaronHat()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.DoomsdayPlate, 5), 
                new MaterialRequirement(ItemType.DoomsdayPod, 5), new MaterialRequirement(ItemType.ScarletPelt, 15), new MaterialRequirement(ItemType.QualityFabric, 50) };
            mRank = Ranks.Captain;
            Animation = AnimationData.TentornamentsAnimList.Baronhat;
        }
    }
}
