namespace Providers.Satellite.Objects
{
    /// <summary>
    /// DiSEqC switch of a satellite source tree.
    /// </summary>
    public class Switch : TvSourceItem
    {
        public Switch(TvSourceItem parent) : base(parent) { }
    }
}
