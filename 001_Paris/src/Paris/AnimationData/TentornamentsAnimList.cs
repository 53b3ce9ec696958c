
/*
 * Tent ornament clips valued 0 to 33 by position, alphabetical through Weathervane, with later
 * entries added after it.
 */
namespace Paris.AnimationData
{
    public enum TentornamentsAnimList
    {
        Anubis,
        Baronhat,
        Buddha,
        Cheeseburger,
        Colonelhat,
        Crystalskull,
        Diamond,
        Genielamp,
        Haniwa,
        Littlechoppy,
        Littleempress,
        Littleking,
        Manekineko,
        Meat,
        Minerhelmet,
        Pinwheel,
        Platinummandrake,
        Poo,
        Shiisa,
        Snailshell,
        Turtleshell,
        Vikinghelmet,
        Weathervane,
        /// <summary>
        /// PlayerstentOriginal is 23 and is the first entry after the alphabetical run.
        /// </summary>
        PlayerstentOriginal,
        Cake,
        Cat,
        Merclogo,
        Minik9,
        Pizza,
        Treasure,
        Slime,
        Littlequinn,
        Littlerobot,
        Fivestars
    }
}
