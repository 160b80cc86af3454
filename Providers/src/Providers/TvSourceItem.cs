namespace Providers
{
    /// <summary>
    /// A node of the tree of TV sources (a source, the satellites under it, ...).
    /// </summary>
    public class TvSourceItem
    {
        /// <summary>
        /// How far a search for a channel's source may reach. Full2: the source of the channel's
        /// device, else any started source of the channel's tuner type.
        /// </summary>
        public enum EObjectFindMode
        {
            Full2,
        }

        public TvSourceItem(TvSourceItem parent)
        {
        }
    }
}
