/*
 * Fills the inherited OrnamentInfo fields: 25 each of QualityLead, Feather, Adamantite and
 * QualitySilicon (the same list as Ornament5Stars), the General rank and the Merclogo animation.
 */
namespace Paris.Game.Data
{
    class OrnamentMerclogo : OrnamentInfo
    {
        public OrnamentMerclogo()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityLead, 25), 
                new MaterialRequirement(ItemType.Feather, 25), new MaterialRequirement(ItemType.Adamantite, 25), new MaterialRequirement(ItemType.QualitySilicon, 25)};
            mRank = Ranks.General;
            Animation = AnimationData.TentornamentsAnimList.Merclogo;
        }
    }  
}
