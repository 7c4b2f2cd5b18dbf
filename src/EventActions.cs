namespace Shared
{
    /// <summary>
    /// What a touch does: lands, moves, lifts, or is cancelled by the system.
    /// </summary>
    public enum EventActions { Down, Move, Up, Cancel }
}
