/*
 * Fills the inherited OrnamentInfo fields: material requirements of 5 Titanium, 10 TurtleShell, 30
 * Leather and 35 Aramid, the Major rank and the Turtleshell animation.
 */
namespace Paris.Game.Data
{
    class OrnamentTurtleShell : OrnamentInfo
    {
        public OrnamentTurtleShell()
        {
            mMaterials = new MaterialRequirement[] { new MaterialRequirement(ItemType.Titanium, 5), 
                new MaterialRequirement(ItemType.TurtleShell, 10), new MaterialRequirement(ItemType.Leather, 30),new MaterialRequirement(ItemType.Aramid, 35) };
            mRank = Ranks.Major;
            Animation = AnimationData.TentornamentsAnimList.Turtleshell;
        }
    }
}
