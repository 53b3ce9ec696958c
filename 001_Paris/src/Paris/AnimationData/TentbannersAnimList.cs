
/*
 * Tent banner clips valued 0 to 44 by position, alphabetical up to Vivalaresistance, with further
 * groups added after that.
 */
namespace Paris.AnimationData
{
    public enum TentbannersAnimList
    {
        Asofspades,
        Australia,
        Bastion,
        Cammogoldwings,
        Canada,
        Claw,
        Empress,
        Harrierblueprint,
        Merckingsred,
        Mondrian,
        Ntech,
        Quebec,
        Radioactive,
        Raidroverblueprint,
        Steelsoldierblueprint,
        Titantrooperblueprint,
        Tributecorp,
        Victory,
        Vivalaresistance,
        /// <summary>
        /// Kickstarter100 is 19; the Kickstarter entries are sorted as text rather than by number,
        /// so Kickstarter15 comes after Kickstarter100.
        /// </summary>
        Kickstarter100,
        Kickstarter15,
        Kickstarter1500,
        Kickstarter2000,
        Kickstarter250,
        Kickstarter30,
        Kickstarter500,
        Kickstarter60,
        Kickstarter80,
        /// <summary>
        /// Germany starts the country group at 28; inserting any member earlier would renumber all
        /// the entries below.
        /// </summary>
        Germany,
        Japan,
        Russia,
        Southkorea,
        Usa,
        Cat,
        Dog,
        Female,
        Male,
        King,
        Brazil,
        France,
        Spain,
        Sweden,
        Unitedkingdom,
        Czar,
        Frigg
    }
}
