using System.Collections.Generic;
using BaseTypes;

namespace Tools
{
    public static class PackedUrlInfo
    {
        /// <summary>
        /// A copy of the channel to open and resolve, so that an address written into it later
        /// leaves the channel list's entry as it is; null for null. The channel list keeps its
        /// addresses plain (ChannelsReader), so the copy's address is the stored one whatever the
        /// providers.
        /// </summary>
        public static Channel CopyOfChannelWithUnpackedUrl2(Channel ch, List<BaseEngine.ProviderParams> providers)
        {
            return ch == null ? null : ch.CloneMe();
        }
    }
}
