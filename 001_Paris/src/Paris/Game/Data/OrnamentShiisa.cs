/*
 * Fills the inherited OrnamentInfo fields: three material requirements of 5 RegularBolt, 30 Lead
 * and 40 QualityBrass, the Captain rank and the Shiisa animation.
 */
namespace Paris.Game.Data
{
    class OrnamentShiisa : OrnamentInfo
    {
        public OrnamentShiisa()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.RegularBolt, 5), 
                new MaterialRequirement(ItemType.Lead, 30), new MaterialRequirement(ItemType.QualityBrass, 40) };
            mRank = Ranks.Captain;
            Animation = AnimationData.TentornamentsAnimList.Shiisa;
        }
    }
}
