namespace Providers.Satellite.Objects
{
    /// <summary>
    /// DiSEqC switch of a satellite source tree.
    /// </summary>
    public class Switch
    {
    }
}
