using BaseEngineCP;
using CPC.Customization;
using EngineWrapper.ProgEngine;

namespace CPC.Engines.CPCProgEngine
{
    public static class MeldaTraEngineSettings
    {
        /// <summary>
        /// Hands EnginesSettings to the engine: audio/video settings and the platform's codec mode
        /// as "key=value" lines, and the decoder choice per video kind as the codecs text.
        /// </summary>
        public static void ApplySettingsAndCodecs()
        {
            IEnginePlatformApi api = EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper;
            ICpcEnginesManagerOwner owner = CpcEnginesManager.Owner;
            string av = "ac3=" + (int)EnginesSettings.Ac3Way + "\nac3possible=" + (owner.IsAc3PossibleForProgEngine() ? 1 : 0)
                + "\ndeinterlace=" + (int)EnginesSettings.H264DeinterlaceMode + "\n";
            string other = "wincodecs=" + (GlobalCPC.IsWinCodecsMode ? 1 : 0) + "\n";
            api.EnAPI_SetSettings("", av, "", "", other, "");
            string codecs = "h264low=" + (int)EnginesSettings.WayH264Low + "\nh264hires=" + (int)EnginesSettings.WayH264HiRes
                + "\nmpeg2=" + (int)EnginesSettings.WayMpeg2 + "\nh265=" + (int)EnginesSettings.WayH265
                + "\nvod=" + (int)EnginesSettings.VodWay + "\n";
            api.EnAPI_SetCodecs(owner.GetCodecsPossible(), codecs, false, EnginesSettings.SavePictureFromPrevChannel);
        }
    }
}
