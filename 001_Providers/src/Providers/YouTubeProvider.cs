using System;
using System.Collections.Generic;

namespace Providers
{
    public class YouTubeProvider
    {
        public static bool IsItYouTubeChannelTree(ChList.ChannelTree tree) { throw new NotImplementedException(); }
    }
}
