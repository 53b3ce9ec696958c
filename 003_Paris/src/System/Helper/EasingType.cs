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
        Quintic,
        /// <summary>
        /// Backs off past the start before moving on (overshoots the end when easing out).
        /// </summary>
        Back
    }
}
