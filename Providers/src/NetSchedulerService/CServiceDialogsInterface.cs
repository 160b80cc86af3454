/*
 * Gives the providers engine a dialogs implementation for a process with no user interface: every
 * dialog method does nothing, and the two that return a bool answer false. ProvidersEngine() in
 * EngineAndProvidersManager passes a new instance as DialogsApi on each start, so provider code
 * that asks for options, scan report, transponder or channel list dialogs goes on without waiting
 * for a user.
 */
using ChList;
using ExchangeHub.AppUpdate;
using ProvidersEngine;
using ProvidersEngine.Scheduler;
using Providers;
using Providers.OTTBase;
using Providers.Satellite.Objects;
using BaseTypes;
using System.Collections.Generic;
using EngineWrapper.ProgEngine;
using ExchangeHub;
using NetSchedulerService;

namespace NetSchedulerService
{
    public class CServiceDialogsInterface : ProvidersEngine.IDialogsInterface
    {
        #region IDialogsInterface Members

        /// <summary>
        /// Both bool-returning methods answer false without reading their arguments, so a caller
        /// gets the same result as for any dialog that returned false.
        /// </summary>
        public bool ScannerReportDlg(MyDialogOwner parent, List<Channel> new_channel_list, List<Channel> old_channel_list)
        {
            return false;
        }

        public bool ChannelListPropertiesDlg(MyDialogOwner parent, ChannelTree tree, bool new_form)
        {
            return false;
        }

        /// <summary>
        /// The DialogResultAction passed to the void methods is never invoked here, so any work a
        /// caller attaches to the dialog result does not run.
        /// </summary>
        public void InternetTVOptionsDlg(MyDialogOwner owner, Provider baseProv, DeviceID baseDeviceID, DialogResultAction action)
        {
            
        }

        public void IptvOptionsDlg(MyDialogOwner owner, BaseNetProvider prov, DialogResultAction action)
        {
            
        }

        public void SatIpOptionsDlg(MyDialogOwner owner, SatIpProviderType prov, DialogResultAction action)
        {
            
        }

        public void IptvBlindSearchOptionsDlg(MyDialogOwner owner, BlindSearchIPTVProvider prov, DialogResultAction action)
        {
            
        }

        public void IptvBlindSearchScanDlg(BlindSearchIPTVProvider prov)
        {
            
        }


        public void ProgMediaClientOptionsDlg(MyDialogOwner owner, ProgMediaClientProvider prov, DialogResultAction action)
        {
        }

        public void KartinaOptionsTvDlg(MyDialogOwner owner, OTTBaseProviderType prov, string err, DialogResultAction action)
        {

        }

        public void BDADeviceOptionsDlg(MyDialogOwner owner, DeviceID devID, DialogResultAction action)
        {
        }

        public void CableTranspondersListDlg(MyDialogOwner owner, DvbTunerProvider prv, DialogResultAction action)
        {
        }


        public void LnbSettingDlg(MyDialogOwner owner, Lnb lnb, DialogResultAction result_action)
        {
        }

        public void DiseqPositionerDlg(MyDialogOwner owner, Positioner obj, DialogResultAction result_action)
        {
        }

        public void SwitchSettingsDlg(MyDialogOwner owner, Switch sw, DialogResultAction action)
        {
        }

        #endregion
    }
}
