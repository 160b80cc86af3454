using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace CPC.Engines.CPCProgEngine
{
    public class MeldaTraEngineCPC : BaseEngineCP.IBaseEngine
    {
        public MeldaTraEngineCPC(GraphID graphID, out bool isOk, ref string error, bool chromecastPlus, EngineWrapper.ProgEngine.EnginePlatformApiCPCImp api) { throw new NotImplementedException(); }
        public GraphID Engine_SetChannel(GraphID graphID, Channel ch, List<ProviderParams> providers, DateTime utcStartTime, ESetChildChannelMode mode, EChannelPlaybackModeTag tag) { throw new NotImplementedException(); }
    }
}
