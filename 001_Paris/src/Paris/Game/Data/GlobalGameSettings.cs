/*
 * Declares an empty settings class that holds no data or behaviour.
 */
namespace Paris.Game.Data
{
    public class GlobalGameSettings
    {
    }
}
