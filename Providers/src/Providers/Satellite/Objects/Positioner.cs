namespace Providers.Satellite.Objects
{
    /// <summary>
    /// DiSEqC positioner (motor) of a satellite source tree.
    /// </summary>
    public class Positioner
    {
    }
}
