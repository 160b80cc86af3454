/*
 * Specialises the base guide form as a standalone viewer: it keeps the startup file, supplies one
 * demo back API for its lifetime and titles itself from the open file.
 */
using System;
using System.IO;
using EPG.UI;
using EPG.UIForms;

namespace ProgGuide
{
    /// <summary>
    /// The guide window as a plain file viewer: no current channel, no archive, no scheduler.
    /// </summary>
    public class ProgGuideForm : BaseEpgForm
    {
        private readonly IEpgRenderBackAPI m_BackAPI = new EpgRenderBackAPIDemo();

        public ProgGuideForm(string startupFileName)
        {
            m_StartupFileName = startupFileName;
            ShowInTaskbar = true;
        }

        protected override IEpgRenderBackAPI GetEpgRenderBackAPI()
        {
            return m_BackAPI;
        }

        protected override EPGChannelListHelperParams MakeEPGChannelListHelperParams(EChannelsFilter f)
        {
            // The filter f is not used; parameters come from the storage only.
            return CommonFunctions.MakeEPGChannelListHelperParams(EpgStorage);
        }

        protected override void UpdateFormCaption()
        {
            // A path ending in guide.xml gives "guide.xml - Programme guide".
            Text = String.IsNullOrEmpty(m_FileName) ? "Programme guide" : Path.GetFileName(m_FileName) + " - Programme guide";
        }
    }
}
