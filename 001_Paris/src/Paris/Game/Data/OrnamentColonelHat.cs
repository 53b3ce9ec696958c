/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 QualityBolt, 15
 * QualityPolymer, 35 Fabric and 35 QualityFabric, the Colonel rank and the Colonelhat animation
 * entry.
 */
namespace Paris.Game.Data
{ 
    class OrnamentColonelHat : OrnamentInfo
    {
        public OrnamentColonelHat()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityBolt, 5), 
                new MaterialRequirement(ItemType.QualityPolymer, 15), new MaterialRequirement(ItemType.Fabric, 35), new MaterialRequirement(ItemType.QualityFabric, 35)};
            mRank = Ranks.Colonel;
            Animation = AnimationData.TentornamentsAnimList.Colonelhat;
        }
    }   
}
