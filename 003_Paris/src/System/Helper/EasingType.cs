namespace Paris.System.Helper
{
    public enum EasingType
    {
        Step,
        Linear,
        Sine,
        /// <summary>
        /// Quadratic through Quintic are powers 2 to 5.
        /// </summary>
        Quadratic,
        Cubic,
        Quartic,
        Quintic
    }
}
