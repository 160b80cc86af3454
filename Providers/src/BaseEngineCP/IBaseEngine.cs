/*
 * One engine call: set a channel on a graph with its providers and mode, returning a graph ID.
 */
using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace BaseEngineCP
{
    public interface IBaseEngine
    {
        GraphID Engine_SetChannel(GraphID graphID, Channel ch, List<ProviderParams> providers, DateTime utcStartTime, ESetChildChannelMode mode, EChannelPlaybackModeTag tag);
    }
}
