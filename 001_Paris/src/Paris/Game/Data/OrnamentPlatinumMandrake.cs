/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 BulwarkSkin, 5 FetidPulp, 40
 * Amber and 40 PlatinumCoin, the Colonel rank and the Platinummandrake animation entry.
 */
namespace Paris.Game.Data
{
    class OrnamentPlatinumMandrake : OrnamentInfo
    {
        public OrnamentPlatinumMandrake()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.BulwarkSkin, 5), 
                new MaterialRequirement(ItemType.FetidPulp, 5), new MaterialRequirement(ItemType.Amber, 40), new MaterialRequirement(ItemType.PlatinumCoin, 40)};
            mRank = Ranks.Colonel;
            Animation = AnimationData.TentornamentsAnimList.Platinummandrake;
        }
    }
}
