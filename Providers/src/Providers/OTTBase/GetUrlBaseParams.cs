using System;
using BaseEngine;
using BaseTypes;

namespace Providers.OTTBase
{
    /// <summary>
    /// A request for a channel's current stream address: the graph it plays on, the copy of the
    /// channel that gets the address, and the playback start time.
    /// </summary>
    public class GetUrlBaseParams
    {
        public GetUrlBaseParams(GraphID graphID, Channel copyOfChannel, Channel original, DateTime utcStartTime, int param)
        {
            GraphID = graphID;
            CopyOfChannel = copyOfChannel;
            UtcStartTime = utcStartTime;
        }
        public GraphID GraphID;
        public Channel CopyOfChannel;
        public DateTime UtcStartTime;
    }
}
