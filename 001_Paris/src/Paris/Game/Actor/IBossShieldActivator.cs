/*
 * A read-only contract that supplies a Vector3 detection position, several state flags and a boss
 * music track name; it has no setters and no methods.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
    internal interface IBossShieldActivator
    {
        Vector3 DetectionPosition { get; }
        bool IsEscaping { get; }
        bool IsFighting { get; }
        bool IsCaptured { get; }
        bool HasPlayerInZone { get; }
        bool IsDoneDying { get; }
        string BossMusicTrackName { get; }
    }
}
