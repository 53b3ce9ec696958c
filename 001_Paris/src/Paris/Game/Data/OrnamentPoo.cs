/*
 * Fills the inherited OrnamentInfo fields: two material requirements of 5 Titanium and 75 Guano,
 * the Major rank and the Poo animation.
 */
namespace Paris.Game.Data
{
    class OrnamentPoo : OrnamentInfo
    {
        public OrnamentPoo()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Titanium, 5), 
                new MaterialRequirement(ItemType.Guano, 75)};
            mRank = Ranks.Major;
            Animation = AnimationData.TentornamentsAnimList.Poo;
        }
    }
}
