using System.Collections.Generic;
using BaseEngineCP;
using BaseTypes;
using EngineWrapper.ProgEngine;

namespace BaseEngine
{
    public static class StaticDevice
    {
        /// <summary>
        /// Asks the engine for the tuner state of the graphs on a device (the empty id means every
        /// device) and raises StaticProgEngineEvents.DoTunerStatus for each. The engine answers one
        /// line "graphID,state,bufferLevel,peers" per graph.
        /// </summary>
        public static void GetTunerState(DeviceID id)
        {
            string state = IEnginePlatformApi.g_EnginePlatformApi.EnAPI_ThGetState(id.All, IEnginePlatformApi.EStateMode.TunerStateForDevice);
            foreach (string line in JniTextConvertor.MySplit(state))
            {
                string[] p = line.Split(',');
                int graphID, s, bufferLevel, peers;
                if (p.Length == 4 && int.TryParse(p[0], out graphID) && int.TryParse(p[1], out s)
                    && int.TryParse(p[2], out bufferLevel) && int.TryParse(p[3], out peers))
                    StaticProgEngineEvents.DoTunerStatus(new GraphID(graphID), (ENetworkConnectionStatus)s, bufferLevel, peers);
            }
        }
    }
}
