using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using EngineWrapper.ProgEngine;
using Providers.Devices;

namespace Providers
{
    /// <summary>
    /// The TV sources: the devices the engine has started, one provider each, and what a channel
    /// needs of them to be opened.
    /// </summary>
    public class TvSourcesManager
    {
        public static TvSourcesManager _m;

        List<Provider> m_Sources = new List<Provider>();

        /// <summary>
        /// Starts the devices of the channel list and the enabled other devices on the engine,
        /// then registers a provider for each device the engine reports started.
        /// </summary>
        public void StartDevicesAndUpdateTuners()
        {
            SortedDictionary<uint, ETunerTypes> devices = new SortedDictionary<uint, ETunerTypes>();
            foreach (Channel ch in ChList.ChannelList._m.GetSubChannelListProc(BaseTypes.ChannelsTreeFormat.ESubListType.All, null, null))
                if (!devices.ContainsKey(ch.m_ID.m_DevID.All))
                    devices[ch.m_ID.m_DevID.All] = ch.m_TunerType;
            foreach (KeyValuePair<uint, ETunerTypes> d in EnabledOtherDevicesList.GetDevices())
                devices[d.Key] = d.Value;

            IEnginePlatformApi api = EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper;
            api.EnAPI_Devices_StartDevices(String.Join(",", devices.Keys));

            lock (m_Sources)
            {
                m_Sources.Clear();
                foreach (string s in JniTextConvertor.MySplit(api.EnAPI_Devices_GetList(EModuleListType.Devices)))
                {
                    uint id;
                    ETunerTypes type;
                    if (!uint.TryParse(s.Trim(), out id) || !devices.TryGetValue(id, out type))
                        continue;
                    Provider prov = new Provider() { m_DeviceID = new DeviceID(id), m_TunerType = type, m_Caption = String.Format("{0} 0x{1:X}", type, id) };
                    m_Sources.Add(prov);
                    ProvidersManager._m.AddProvider(prov);
                }
                PEMain.st.Log(String.Format("Devices started: {0}", m_Sources.Count));
            }
        }

        /// <summary>
        /// With no source started the user is asked to set one up (the service's dialogs show
        /// nothing).
        /// </summary>
        public void StartupInitSettingsAndUpdateProvidersIfNeed_FromStartApplication(ProvidersEngine.MyDialogOwner owner)
        {
            lock (m_Sources)
            {
                if (m_Sources.Count > 0)
                    return;
            }
            PEMain.st.Log("No TV source started");
            PEMain.st.InitParameters.DialogsApi.InternetTVOptionsDlg(owner, null, DeviceID.Empty(), null);
        }

        /// <summary>
        /// The provider parameters a channel is opened with: its provider's, and in dual tuner
        /// mode also those of the other sources of the same tuner type (on one dish), so the
        /// engine may take a free one. Empty without a provider.
        /// </summary>
        public List<ProviderParams> FindSameDiseqTreeItems(Provider prov, ChannelID id, bool dualTunerMode)
        {
            List<ProviderParams> list = new List<ProviderParams>();
            if (prov == null)
                return list;
            list.Add(MakeParams(prov));
            if (!dualTunerMode)
                return list;
            lock (m_Sources)
            {
                foreach (Provider p in m_Sources)
                    if (p != prov && p.m_TunerType == prov.m_TunerType)
                        list.Add(MakeParams(p));
            }
            return list;
        }

        /// <summary>
        /// The provider of the channel's device, else (Full2) a started source of its tuner type;
        /// null when there is neither.
        /// </summary>
        public Provider FlexyFindProviderForChannelID(ChannelID id, ETunerTypes type, TvSourceItem.EObjectFindMode mode)
        {
            Provider prov = ProvidersManager._m.FindProviderForDeviceID(id.m_DevID);
            if (prov != null || mode != TvSourceItem.EObjectFindMode.Full2)
                return prov;
            lock (m_Sources)
                return m_Sources.Find(p => p.m_TunerType == type);
        }

        static ProviderParams MakeParams(Provider prov)
        {
            return new ProviderParams() { m_DevID = prov.m_DeviceID, m_TunerType = prov.m_TunerType, m_Name = prov.m_Caption };
        }
    }
}
