namespace BaseEngine
{
    /// <summary>
    /// DiSEqC 1.2 positioner (motor) commands.
    /// </summary>
    public enum EDiseq12PositionerCmd
    {
        Stop,
        DriveEast,
        DriveWest,
        GotoPosition,
        StorePosition,
        SetEastLimit,
        SetWestLimit,
        DisableLimits,
    }
}
