namespace Providers.Satellite.Objects
{
    /// <summary>
    /// LNB of a satellite source tree.
    /// </summary>
    public class Lnb
    {
    }
}
