using System;
using BaseEngineCP;

namespace BaseEngine
{
    public static class StaticEngine
    {
        /// <summary>
        /// Starts the engine set by EnginePlatformApiCPCImp; a refusal throws, as the service's
        /// Start expects.
        /// </summary>
        public static void Start()
        {
            if (!IEnginePlatformApi.g_EnginePlatformApi.EnAPI_Start())
                throw new Exception("Engine start failed");
        }

        /// <summary>
        /// Detaches the back API first so the stopping engine calls nothing back, then stops it.
        /// The playback engine made for it and its current graph go too, so a later start begins anew.
        /// </summary>
        public static void Stop()
        {
            IEnginePlatformApi api = IEnginePlatformApi.g_EnginePlatformApi;
            if (api == null)
                return;
            api.EnAPI_UnregistrationBackApi();
            api.EnAPI_Stop();
            CPC.Engines.Main.Engines.Current = null;
            EngineWrapper.ProgEngine.CurrentGraph.m_ID = new GraphID();
        }
    }
}
