using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using EngineWrapper.ProgEngine;

namespace CPC.Engines.CPCProgEngine
{
    /// <summary>
    /// Playback engine on the native engine: channels are set as the engine's text forms.
    /// </summary>
    public class MeldaTraEngineCPC : IBaseEngine
    {
        EnginePlatformApiCPCImp m_Api;
        int m_SetChannelCounter;

        public MeldaTraEngineCPC(GraphID graphID, out bool isOk, ref string error, bool chromecastPlus, EnginePlatformApiCPCImp api)
        {
            m_Api = api;
            isOk = api.OsWrapper.IsPossible();
            if (!isOk)
                error = "The engine is not available";
        }

        /// <summary>
        /// Sends the channel and its providers to the engine and returns the graph it plays on
        /// (empty when the engine refused). On an empty graphID the engine opens a new graph.
        /// </summary>
        public GraphID Engine_SetChannel(GraphID graphID, Channel ch, List<ProviderParams> providers, DateTime utcStartTime, ESetChildChannelMode mode, EChannelPlaybackModeTag tag)
        {
            bool changed;
            GraphID id = m_Api.OsWrapper.EnAPI_SetChannel(graphID, JniTextConvertor.JniFromChannel(ch), JniTextConvertor.JniFromProviderParams(providers),
                "", JniTextConvertor.UtcToJniTime(utcStartTime), mode, (int)tag, ++m_SetChannelCounter, out changed);
            if (!id.IsEmpty())
                CurrentGraph.m_ID = id;
            return id;
        }
    }
}
