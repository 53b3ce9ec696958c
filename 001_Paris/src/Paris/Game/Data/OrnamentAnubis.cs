/*
 * Fills the inherited OrnamentInfo fields: material requirements of 2 SapphireCore, 8 RegularPin,
 * 30 QualityBrass and 40 QualityCopper, the Major rank and the Anubis animation.
 */
namespace Paris.Game.Data
{
    class OrnamentAnubis : OrnamentInfo
    {
        public OrnamentAnubis() 
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.SapphireCore, 2), 
                new MaterialRequirement(ItemType.RegularPin, 8), new MaterialRequirement(ItemType.QualityBrass, 30), new MaterialRequirement(ItemType.QualityCopper, 40) };
            mRank = Ranks.Major;
            Animation = AnimationData.TentornamentsAnimList.Anubis;
        }
    }
}
