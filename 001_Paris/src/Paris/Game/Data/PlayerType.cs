/*
 * Names player kinds 0 to 3, and Count, 4, follows them.
 */
namespace Paris.Game.Data
{
    public enum PlayerType
    {
        King,
        Empress,
        Playertwo,
        PlayerBot,
        Count,
    }
}
