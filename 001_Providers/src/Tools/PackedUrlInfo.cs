using System;
using System.Collections.Generic;
using BaseTypes;

namespace Tools
{
    public static class PackedUrlInfo
    {
        public static Channel CopyOfChannelWithUnpackedUrl2(Channel ch, List<BaseEngine.ProviderParams> providers) { throw new NotImplementedException(); }
    }
}
