/*
 * Operations a player exposes around channel playback: checking picture-in-picture support,
 * preparing and playing a URL under a set-channel ID, attaching a surface and a video panel,
 * pausing, stopping, changing playback mode, setting volume and getting an equalizer.
 */
using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace BaseEngineCP
{
    public interface IUIPlayerForProgEngineManager
    {
        bool IsPipSupported();
        void BeforeSetChannel(EChannelPlaybackModeTag mode, int setChannelID, Channel ch);
        void PlayUrl(int setChannelID, string url, bool froceStop);
        void SetSurface(MySurfaceWrapper s, string debug);
        void OnStopChannel();
        bool Engine_Pause(GraphID id);
        void Engine_StopBeforUseTimeShift();
        void SetVideoPanelInterface(IVideoPanelOfPlayer ipi);
        void ChangePlaybackMode(int setChID, EChannelPlaybackModeTag mode);
        void SetVolume(float volumeLog, float volumeLine);
        IEqualizerImplementation Engine_GetEqualizer(bool force, out bool isPossibleNow, IEqualizerImplementation engineApi);
    }
}
