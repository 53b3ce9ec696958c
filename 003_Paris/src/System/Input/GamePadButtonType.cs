namespace Paris.System.Input
{
    /// <summary>
    /// Button layout of a pad, used to draw its button prompts.
    /// </summary>
    public enum GamePadButtonType
    {
        Xbox360,
    }
}
