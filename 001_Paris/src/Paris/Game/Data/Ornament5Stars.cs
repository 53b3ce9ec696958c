/*
 * Fills the inherited OrnamentInfo fields with four material requirements of 25 each (QualityLead,
 * Feather, Adamantite, QualitySilicon), the General5Star rank and the Fivestars animation.
 */
namespace Paris.Game.Data
{   
    class Ornament5Stars : OrnamentInfo
    {
        public Ornament5Stars()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityLead, 25), 
                new MaterialRequirement(ItemType.Feather, 25), new MaterialRequirement(ItemType.Adamantite, 25), new MaterialRequirement(ItemType.QualitySilicon, 25)};
            mRank = Ranks.General5Star;
            Animation = AnimationData.TentornamentsAnimList.Fivestars;
        }
    }
}
