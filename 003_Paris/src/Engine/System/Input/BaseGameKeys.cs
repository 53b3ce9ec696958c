namespace Paris.Engine.System.Input
{
    /// <summary>
    /// Keys every game has: the four directions. A game numbers its own keys from Count on
    /// (GameKeysData.GameKeys starts at 4) and casts them to this type for KeyboardConfig.
    /// </summary>
    public enum BaseGameKeys
    {
        Up = 0,
        Left,
        Down,
        Right,
        Count
    }
}
