using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace Providers.OTTBase
{
    public class GetUrlBaseParams
    {
        public GetUrlBaseParams(GraphID graphID, Channel copyOfChannel, Channel original, DateTime utcStartTime, int param) { }
        public GraphID GraphID;
        public Channel CopyOfChannel;
        public DateTime UtcStartTime;
    }
}
