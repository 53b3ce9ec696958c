/*
 * Fills the inherited OrnamentInfo fields: material requirements of 2 Tusk, 3 TitanPlate, 20
 * RegularBolt and 50 QualityLead, the Captain rank and the Vikinghelmet animation.
 */
namespace Paris.Game.Data
{
    class OrnamentVikingHelmet : OrnamentInfo
    {
        public OrnamentVikingHelmet()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Tusk, 2), 
                new MaterialRequirement(ItemType.TitanPlate, 3), new MaterialRequirement(ItemType.RegularBolt, 20), new MaterialRequirement(ItemType.QualityLead, 50) };
            mRank = Ranks.Captain;
            Animation = AnimationData.TentornamentsAnimList.Vikinghelmet;
        }
    }
}
