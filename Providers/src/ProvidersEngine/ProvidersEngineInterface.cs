using System;
using Providers;
using ProvidersEngine.Scheduler;

namespace ProvidersEngine
{
    /// <summary>
    /// Start and end of the providers engine: the host's channel list, the providers and tuner
    /// sources, and the scheduler table.
    /// </summary>
    public static class ProvidersEngineInterface
    {
        /// <summary>
        /// Loads the channel list the host gives (an old single-file list is converted), hands it to
        /// the engine's channel-list requests and creates the providers and tuner-source managers.
        /// ip may be null.
        /// </summary>
        public static void Init(InitParameters prms, IInitProgress ip)
        {
            PEMain.st = new PEMain() { InitParameters = prms };

            ChList.ChannelList._m = prms.ChannelList;
            prms.ChannelList.Load(ip);
            PEMain.st.Log(String.Format("Channel list loaded: {0} channels", prms.ChannelList.GetChannelsCount()));
            BaseEngineCP.StaticProgEngineEvents.OnGetChannelList = prms.ChannelList.GetSubChannelListProc;

            ProvidersManager._m = new ProvidersManager();
            TvSourcesManager._m = new TvSourcesManager();
        }

        /// <summary>
        /// Runs once the host is ready to act on scheduled tasks: loads the scheduler table.
        /// </summary>
        public static void AfterInitOfUI()
        {
            SchedulerProcessor.Load(PEMain.st.InitParameters.ApplicationDataPath);
        }

        /// <summary>
        /// Undoes Init and AfterInitOfUI, except the channel list, which the host unloads itself.
        /// </summary>
        public static void Done()
        {
            SchedulerProcessor.Unload();
            BaseEngineCP.StaticProgEngineEvents.OnGetChannelList = null;
            TvSourcesManager._m = null;
            ProvidersManager._m = new ProvidersManager();
        }
    }
}
