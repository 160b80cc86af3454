/*
 * A TvSourceItem subclass whose constructor only passes its parent to the base.
 */
using Providers.Satellite.TranspondersBase;

namespace Providers.Satellite.Objects
{
    public class TVSourceSatelliteItem : TvSourceItem
    {
        public TVSourceSatelliteItem(TvSourceItem parent) : base(parent) { }
    }
}
