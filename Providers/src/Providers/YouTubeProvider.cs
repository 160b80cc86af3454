namespace Providers
{
    /// <summary>
    /// Online video channels.
    /// </summary>
    public class YouTubeProvider : BaseNetProvider
    {
        public YouTubeProvider()
        {
            m_TunerType = BaseTypes.ETunerTypes.OnlineTV;
        }

        /// <summary>
        /// True when the tree has scan points and each belongs to a device whose provider is a
        /// YouTubeProvider.
        /// </summary>
        public static bool IsItYouTubeChannelTree(ChList.ChannelTree tree)
        {
            if (tree.m_Parameters == null || tree.m_Parameters.m_ShortProviderIDs == null || tree.m_Parameters.m_ShortProviderIDs.Length == 0 || ProvidersManager._m == null)
                return false;

            foreach (BaseTypes.ShortProviderID id in tree.m_Parameters.m_ShortProviderIDs)
            {
                if (!(ProvidersManager._m.FindProviderForDeviceID(id.m_DeviceID) is YouTubeProvider))
                    return false;
            }
            return true;
        }
    }
}
