
/*
 * Tinycom_plug clips: Idle, Down, Cycle and Up for the cloning plug (0 to 3), then the same four
 * for the stomping plug (4 to 7).
 */
namespace Paris.AnimationData
{
    public enum Tinycom_plugAnimList
    {
        TinycomCloningplugIdle,
        TinycomCloningplugDown,
        TinycomCloningplugCycle,
        TinycomCloningplugUp,
        TinycomStompingplugIdle,
        TinycomStompingplugDown,
        TinycomStompingplugCycle,
        TinycomStompingplugUp,
        /// <summary>
        /// The destroyed states of the cloning plug come last, at 8 and 9, after the stomping set.
        /// </summary>
        TinycomCloningplugDestroyed,
        TinycomCloningplugDestroyedIdle
    }
}
