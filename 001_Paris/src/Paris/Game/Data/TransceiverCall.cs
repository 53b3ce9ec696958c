/*
 * Names transceiver callers, with Operator at 0 and Count at 9.
 */
namespace Paris.Game.Data
{
    // Transceiver
    public enum TransceiverCall
    {
        Operator,
        BlueBell,
        GoldenGate,
        CadillacBoss,
        CadillacShockBomb,
        Bobby,
        TributeCodeCallStart,
        /// <summary>
        /// Cyrus is pinned to 6, the value it would get anyway after TributeCodeCallStart at 5.
        /// </summary>
        Cyrus = 6,
        Hayate,
        JeanRambois,
        Count
    }
}
