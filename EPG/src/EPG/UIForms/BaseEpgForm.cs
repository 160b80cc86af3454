/*
 * Hosts one swappable guide renderer inside EpgBackPanel and wires the menus, toolbar, status bar
 * and event context menu to it. On Load the form reads saved settings, decides between host mode
 * (EpgStorage assigned before Load) and file-viewer mode, builds the renderer with
 * ChangeRenderType and fills it with SetFilter. Every way of opening a file (dialog, recent list,
 * drag and drop, or the startup name picked up by the timer) goes through OpenFile, which swaps in
 * a fresh storage and calls SetFilter to rebuild the channel list, language menu and filter menu.
 * EpgStorage is compared with EpgStartStorage throughout to decide file mode and which storage
 * this form may dispose. Many virtual hooks are empty or return null or false here, so a derived
 * form supplies the host API and channel list params that SetFilter and GotoOrAtNow dereference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CrossPlatformCpp;
using EPG.UI;
using EPG.Data;
using ChList;
using String=System.String;


namespace EPG.UIForms
{
    /// <summary>
    /// The form itself implements IProgressDisplay and is passed as the progress target to
    /// Import.ReadEpgFile in OpenFile, so import progress drives ProgressBar1 in the status bar.
    /// </summary>
    public class BaseEpgForm : Form, EPG.Data.IProgressDisplay
        {
        /// <summary>
        /// The single live renderer, docked in EpgBackPanel. It is null until ChangeRenderType
        /// first runs in Load, and each view change replaces it with a new object instead of
        /// reconfiguring it.
        /// </summary>
        protected EPG.UI.BaseEpgRender EpgRender;
        /// <summary>
        /// Filter given to the last SetFilter call; ChangeRenderType and RecreateChannelList reuse
        /// it when they rebuild the helper params.
        /// </summary>
        protected EPG.UI.EChannelsFilter m_lastFilter;
        /// <summary>
        /// Path of the file on view, set only through SetFilter. While it is null or empty there is
        /// no file entry in the filter menu and UpdateData does nothing.
        /// </summary>
        protected string m_FileName = null;
        /// <summary>
        /// Header info copied from the importer after the last read in OpenFile; the info dialog
        /// shows it only while m_FileName is set.
        /// </summary>
        protected EPG.Data.XmlInfo m_XmlInfo;
        /// <summary>
        /// True whenever the storage on view is not the host's start storage. It hides import and
        /// scheduler controls, turns off scheduler functions on new renderers and clears the
        /// activity icon.
        /// </summary>
        protected bool m_bShowFileMode = false;

        /// <summary>
        /// Storage on display. A host may assign it before Load; otherwise Load creates an empty
        /// one, and OpenFile or a rebuilding SetFilter can replace it later.
        /// </summary>
        protected EpgDataStorage EpgStorage;
        /// <summary>
        /// Params object built by MakeEPGChannelListHelperParams and handed to the renderer; its
        /// Storage member has to follow EpgStorage, which OpenFile and SetFilter keep in step.
        /// </summary>
        protected EPGChannelListHelperParams m_EPGChannelListHelperParams;
        /// <summary>
        /// File name to open after the form is shown. The activity timer consumes it on a tick and
        /// clears it before opening.
        /// </summary>
        protected string m_StartupFileName;
        protected EpgDataStorage EpgStartStorage;
        /// <summary>
        /// Event count last written to the status label. The timer redraws only when the live count
        /// differs, and ForceUpdateStatus sets -1 to force a redraw.
        /// </summary>
        protected int m_LastTotalValue;
        /// <summary>
        /// Index of the activity animation frame currently shown, always kept below the image count
        /// by the modulo in the timer handler.
        /// </summary>
        protected int m_activityImage;
        /// <summary>
        /// Loaded in the Load handler and saved on close; zoom, styles, recent files and find
        /// history live here.
        /// </summary>
        EpgFormSettings Settings = new EpgFormSettings();
        /// <summary>
        /// Backing field of DialogDefaultLanguageID. Load writes it directly through SetLanguageID3
        /// before any renderer exists, bypassing the setter.
        /// </summary>
        BaseTypes.LanguageID m_DialogDefaultLanguageID = BaseTypes.LanguageID.Default();
        /// <summary>
        /// The setter pushes the language to the live renderer when there is one. ChangeRenderType
        /// also pushes it to each new renderer, so the choice survives a change of view.
        /// </summary>
        protected BaseTypes.LanguageID DialogDefaultLanguageID
            {
            get { return m_DialogDefaultLanguageID; }
            set
                {
                m_DialogDefaultLanguageID = value;
                if (EpgRender != null)
                    EpgRender.SetDefaultLanguageID(value);
                }
            }
        #region Create/Destroy form

        /// <summary>
        /// Zoom limits in percent, shared by the combo box, the buttons and the captions.
        /// </summary>
        static int MAX_ZOOM = 1200;
        static int MIN_ZOOM = 50;
        /// <summary>
        /// Step used by the zoom buttons and menu items: 100% becomes 115% on Zoom In or 85% on
        /// Zoom Out.
        /// </summary>
        static int ZOOM_STEP = 15;
        /// <summary>
        /// Both flags are assigned only in SetAccessedFunctions and read by the Tools menu and
        /// context menu handlers to show or enable the mark items.
        /// </summary>
        bool IsPossibleMarkForRecord = false;
        bool IsPossibleMarkForReminder = false;
        /// <summary>
        /// Time of the last progress refresh, used to throttle IProgressDisplay_Inc to one refresh
        /// every 200 ms.
        /// </summary>
        DateTime m_OnIncProcessLastTime = DateTime.MinValue;
        #endregion

        /// <summary>
        /// Only builds the controls and scales the main menu. Storage, renderer and localized
        /// strings are set up in Load, so fields such as EpgStorage and m_StartupFileName can still
        /// be assigned after construction.
        /// </summary>
        public BaseEpgForm()
            {

            InitializeComponent();
            MeldaTraNet.bc.DialogPositionStore.UpdateMenuScale(MainMenuStrip1);
            }
        /// <summary>
        /// Replaces the designer captions with localized strings, then copies menu captions to the
        /// matching context menu items and toolbar tooltips, so each action is translated through
        /// one string key. Both file dialog filters are also rebuilt here from localized names.
        /// </summary>
        void InitStrings()
            {
            fileToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_File");
            openToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Open");
            exportToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Export");
            importToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Import");
            importRelationsToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Import_Relations");
            xmlTVToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_ExportXmlTV");
            htmlToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_ExportHtml");
            recentFilesToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Recent");
            exitToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Exit");
            playbackFromArchiveToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Playback_from_archive");
            viewToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_View");
            listToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_List");
            magazineToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Magazine");
            gridToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Grid");
            zoomOutToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Zoom_Out");
            zoomInToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Zoom_In");
            nowToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Now");
            findToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Find");

            toolsToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Tools");
            copyToClipboardToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_CopyProgramm");
            markForReminderToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_MarkForReminder");
            markForRecordToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_MarkForRecord");
            CancelOfMarkToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_CancelOfMark");
            schedulerToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Scheduler");
            updateToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Update");
            settingsToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Settings");
            informationToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Information");
            helpToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_Help");
            aboutToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_AboutMe");
            findNextToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_FindNext");
            findFirstToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_FindFirst");
            matchCaseToolStripMenuItem.Text = CommonFunctions.GetString("EpgForm_MatchCase");

            // The context menu entries take their captions from the Tools menu items set just
            // above, so this block has to follow those assignments.
            playbackFromArchiveToolStripMenuItem1.Text = playbackFromArchiveToolStripMenuItem.Text;
            EventMarkForRecordToolStripMenuItem1.Text = markForRecordToolStripMenuItem.Text;
            EventMarkForReminderToolStripMenuItem1.Text = markForReminderToolStripMenuItem.Text;
            EventCopyToClipboardToolStripMenuItem1.Text = copyToClipboardToolStripMenuItem.Text;
            CancelEventMarkToolStripMenuItem1.Text = CancelOfMarkToolStripMenuItem.Text;
            //can not change shortcutext on built menu
            zoomOutToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.OemMinus;
            zoomInToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Oemplus;
            findToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            nowToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Home;
            copyToClipboardToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            
           
            // Toolbar tooltips copy the menu captions already assigned, so moving this block above
            // them would show the designer texts.
            OpentoolStripButton2.ToolTipText = openToolStripMenuItem.Text;
            ImportToolStripButton2.ToolTipText = importToolStripMenuItem.Text;
            ImportRelationToolStripButton3.ToolTipText = importRelationsToolStripMenuItem.Text;
            ExportToolStripButton1.ToolTipText = exportToolStripMenuItem.Text;
            RefreshToolStripButton1.ToolTipText = updateToolStripMenuItem.Text;
            
            ListStyletoolStripButton3.ToolTipText = listToolStripMenuItem.Text;
            MagazineStyletoolStripButton4.ToolTipText = magazineToolStripMenuItem.Text;
            GridStyletoolStripButton5.ToolTipText = gridToolStripMenuItem.Text;
            
            ZoomOutToolStripButton6.ToolTipText = zoomOutToolStripMenuItem.Text;
            ZoomInToolStripButton7.ToolTipText = zoomInToolStripMenuItem.Text;
            ZoomToolStripComboBox1.ToolTipText = CommonFunctions.GetString("EPG_Zoom");
            
            FindSplitButton1.ToolTipText = findToolStripMenuItem.Text;
            FindComboBox1.ToolTipText = findToolStripMenuItem.Text;
            NowToolStripButton2.ToolTipText = nowToolStripMenuItem.Text;
            
            MarkForRecordtoolStripButton1.ToolTipText = markForRecordToolStripMenuItem.Text;
            MarkForRemindertoolStripButton2.ToolTipText = markForReminderToolStripMenuItem.Text;
            SchedulerToolStripButton3.ToolTipText =schedulerToolStripMenuItem.Text;
            SettingsToolStripButton4.ToolTipText =  settingsToolStripMenuItem.Text;

            this.importDialog.Title = CommonFunctions.GetString("OpenInportDialogTitle");
            
            // The import filter is a sequence of caption and pattern pairs separated by '|'. The
            // first pair lists every supported extension, and the order of pairs fixes the 1-based
            // FilterIndex values; this string replaces the filter set in the designer.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommonFunctions.GetString("FileDialogMaskAllSupported"));
            sb.Append("|*.xml;*.xmltv;*.zip;*.gz;*.ndx;*.pdt|");
            sb.Append(CommonFunctions.GetString("FileDialogMaskXmltv"));
            sb.Append("(*.xml;*.xmltv)");
            sb.Append("|*.xml;*.xmltv|");

            sb.Append(CommonFunctions.GetString("FileDialogMaskArchive"));
            sb.Append("(*.zip;*.gz)");
            sb.Append("|*.zip;*.gz|");

            sb.Append(CommonFunctions.GetString("FileDialogMaskJTV"));
            sb.Append("(*.ndx;*.pdt)");
            sb.Append("|*.ndx;*.pdt|");

            sb.Append(CommonFunctions.GetString("FileDialogMaskAll"));
            sb.Append("(*.*)");
            sb.Append("|*.*");
            this.importDialog.Filter = sb.ToString();

            // The default export name has no extension. ExportDialog adds one according to the
            // chosen filter.
            this.exportDialog.FileName = "TVGuid";
            this.exportDialog.Title = CommonFunctions.GetString("ExportDialogTitle");
            // The export filter order must match ExportDialog: XmlTV is index 1, HTML is index 2
            // and all files is index 3, which ExportDialog treats like HTML.
            sb = new StringBuilder();
            sb.Append(CommonFunctions.GetString("FileDialogMaskXmltv"));
            sb.Append("(*.xml;*.xmltv)");
            sb.Append("|*.xml;*.xmltv|");

            sb.Append(CommonFunctions.GetString("FileDialogMaskHTML"));
            sb.Append("(*.html;*.html)");
            sb.Append("|*.html;*.html|");
            sb.Append(CommonFunctions.GetString("FileDialogMaskAll"));
            sb.Append("(*.*)");
            sb.Append("|*.*");
            this.exportDialog.Filter = sb.ToString();
            }

        /// <summary>
        /// Shows or hides the import and scheduler controls from m_bShowFileMode and
        /// IsMeldaTraMode. It runs from Load and at the end of every SetFilter, because each filter
        /// change can switch file mode on or off.
        /// </summary>
        void SetAccessedFunctions( )
            {
            // Import and scheduling are offered only inside the host application and only when the
            // host's own storage is on display.
            bool b = !m_bShowFileMode && IsMeldaTraMode();
            ImportToolStripButton2.Visible = b;
            ImportRelationToolStripButton3.Visible = b;
            toolStripMenuItem8.Visible = b;
            importToolStripMenuItem.Visible = b;
            importRelationsToolStripMenuItem.Visible = b;

            IsPossibleMarkForRecord = !m_bShowFileMode && IsMeldaTraMode();
            MarkForRecordtoolStripButton1.Visible = IsPossibleMarkForRecord;
            markForRecordToolStripMenuItem.Visible = IsPossibleMarkForRecord;

            IsPossibleMarkForReminder = !m_bShowFileMode && IsMeldaTraMode();
            MarkForRemindertoolStripButton2.Visible = IsPossibleMarkForReminder;
            markForReminderToolStripMenuItem.Visible = IsPossibleMarkForReminder;

            // The scheduler item, both cancel entries and their separators appear when either mark
            // kind is allowed, so they hide together with the mark buttons.
            schedulerToolStripMenuItem.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            CancelOfMarkToolStripMenuItem.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            CancelEventMarkToolStripMenuItem1.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            toolStripMenuItem6.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            SchedulerToolStripButton3.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            toolStripSeparator5.Visible = IsPossibleMarkForReminder || IsPossibleMarkForRecord;
            }
        /// <summary>
        /// Copies values that Settings.Load has just read into the controls, so it must run after
        /// that call in Load.
        /// </summary>
        void SetupLoadedSettings()
            {
            matchCaseToolStripMenuItem.Checked = Settings.m_FindMatchCase;
            // The saved history is appended once here; the find handlers later clear the box
            // before re-adding the history.
            FindComboBox1.Items.AddRange(Settings.m_FindHistory.ToArray());
            // Setting the zoom box text fires TextChanged and SetZoom, but EpgRender is still null
            // at this point, so only the captions change. The renderer receives its zoom later
            // through LoadStyleAndZoom.
            UpdateZoomCaptions(true);
            MainMenuStrip1.Visible = Settings.m_bShowMainMenu;
            ToolBarToolStrip1.Visible = Settings.m_bShowToolbar;
            StatusBar.Visible = Settings.m_bShowStatusBar;
            }
        private void BaseEpgForm_Load(object sender, EventArgs e)
            {
            this.SuspendLayout();
            // The saved guide language is read before the renderer is created, so the renderer
            // starts with it.
            m_DialogDefaultLanguageID.SetLanguageID3(CommonFunctions.Ini.ReadString("BaseEpgForm", "DefaultGuideLanguage", DialogDefaultLanguageID.GetLanguageID3()));
            Settings.Load();
            SetupLoadedSettings();

            // A null EpgStorage at load means no host supplied data, so the form runs as a plain
            // file viewer. EpgStartStorage records the host storage, or null, so later code can
            // tell which storage it may dispose.
            m_bShowFileMode = EpgStorage == null;
            EpgStartStorage = EpgStorage;
            if (EpgStorage == null)
                {
                EpgStorage = new EpgDataStorage();
                }
            // Localized strings, including the dialog filters, are applied after the mode is
            // decided and before the renderer is created.
            InitStrings();
            if (!DesignMode)
                {
                // Renderer creation and filtering are skipped in the designer, where no storage or
                // host API exists.
                ChangeRenderType(Settings.m_RenderType);
                // TotalRecreateList is false, so SetFilter keeps the helper params
                // ChangeRenderType has just built, then fills the channel list, language menu and
                // filter menu and moves the view to now.
                SetFilter(EChannelsFilter.CurrentChannelList, null, false);
                }
            // Run again here so the visibility is also set when the designer path above skipped
            // SetFilter.
            SetAccessedFunctions();
            // Sizes the total label and re-fits the filter button once at load, without waiting
            // for a change of the label text.
            BaseTotalProgramsToolStripStatusLabel2_TextChanged(null, null);

            this.ResumeLayout();
            }

        /// <summary>
        /// The timer starts only once the form is shown, so the startup file and the status updates
        /// begin after the form appears.
        /// </summary>
        void BaseEpgForm_Shown(object sender, EventArgs e)
            {
            activityTimer.Start();
            }

        private void BaseEpgForm_FormClosed(object sender, FormClosedEventArgs e)
            {
            // Renderer settings are saved here as well because ChangeRenderType saves them only
            // when the view type changes.
            if (EpgRender != null)
                CommonFunctions.SaveRenderSettins(EpgRender);

            // The guide language is written to the same ini section and key that Load reads, so
            // the next session starts with it.
            CommonFunctions.Ini.WriteString("BaseEpgForm", "DefaultGuideLanguage", DialogDefaultLanguageID.GetLanguageID3());
            Settings.Save();
            if (EpgStorage != null)
                {
                // Only storage this form created is disposed; the start storage belongs to the
                // caller.
                if (EpgStorage != EpgStartStorage)
                    EpgStorage.Dispose();
                }
            // A full collection is forced after the storage is released because guide data can be
            // large.
            System.GC.Collect();
            }
        #region Virtual Functins
        //get api for epg render to communicate with
        virtual protected IEpgRenderBackAPI GetEpgRenderBackAPI()
            {
            // The base form returns no host API. Overrides supply the object passed to the
            // renderer's Init and used by GotoOrAtNow and the archive playback handlers.
            return null;
            }
        virtual protected System.Windows.Forms.ImageList GetChannelTypesImages()
            {
            return null;
            }
        /// <summary>
        /// Called with the active filter. SetFilter reads Storage from the result when it rebuilds,
        /// and the renderer receives it in Init and UpdateChannelList.
        /// </summary>
        virtual protected EPGChannelListHelperParams MakeEPGChannelListHelperParams(EChannelsFilter f)
            {
            return null;
            }
        /// <summary>
        /// False in the base form, so without an override the import, mark and scheduler controls
        /// stay hidden.
        /// </summary>
        virtual protected bool IsMeldaTraMode()
            {
            return false;
            }
        virtual protected void OnImportFile()
            {
            }

        virtual protected void OnImportRelations()
            {
            }

        virtual protected void OnMarkForScheduler(bool record)
            {
            }
        virtual protected void OnCancelMark()
            {
            }
        /// <summary>
        /// Decides whether the cancel items are enabled; the menu handlers ask it only when at
        /// least one mark kind is allowed.
        /// </summary>
        virtual protected bool IsCancelOrEditPossible()
            {
            return false;
            }
        virtual protected void OnSchedulerDialog()
            {
            }
        virtual protected void UpdateFormCaption()
            {
            }

        /// <summary>
        /// Called only when the user picks a language from the status bar menu; the automatic
        /// choice in CreateLanguageList does not call it.
        /// </summary>
        virtual protected void OnEpgLanguageChange(BaseTypes.LanguageID id)
            {
            }

        /// <summary>
        /// Returns the entry matching currentLng if there is one, otherwise the first entry. Only
        /// when the list is empty does it return currentLng unchanged.
        /// </summary>
        virtual protected BaseTypes.LanguageID GetDefaultLanguage(List<BaseTypes.LanguageID> alLanguages, BaseTypes.LanguageID currentLng)
            {
            foreach (BaseTypes.LanguageID id in alLanguages)
                {
                if (id.Compare(currentLng))
                    return id;
                }
            if (alLanguages.Count > 0)
                return alLanguages[0];
            return currentLng;
            }

        /// <summary>
        /// The base refresh rereads the current file from disk through OpenFile; with no file on
        /// view nothing happens.
        /// </summary>
        virtual protected void UpdateData()
            {
            if (!String.IsNullOrEmpty(m_FileName))
                OpenFile(m_FileName);
            }
        #endregion

        /// <summary>
        /// Returns false and changes nothing when the requested type is already active. Otherwise
        /// it builds a new renderer, moves the current channel and time onto it, swaps it into the
        /// panel, stores the type in Settings and updates the toolbar checks.
        /// </summary>
        virtual protected bool ChangeRenderType(ERender newRender)
            {
            // A null renderer counts as ERender.None, so the first call with any real type always
            // builds one.
            ERender oldRender = EpgRender == null ? ERender.None : EpgRender.GetRenderType();
            if (newRender == oldRender)
                return false;
            CommonFunctions.SaveRenderSettins(EpgRender);

            #region Make new Epg Renderer
            DateTime curTime = DateTime.MinValue;
            BaseTypes.ChannelID curID = new BaseTypes.ChannelID();
            BaseEpgRender old = null;

            EpgBackPanel.SuspendLayout();
            this.SuspendLayout();
            BaseEpgRender r = BaseEpgRender.CreateByID(newRender);
            // Helper params are rebuilt from the last filter for every new renderer, so the new
            // view lists the same channels as the old one.
            m_EPGChannelListHelperParams = MakeEPGChannelListHelperParams(this.m_lastFilter);
            r.SelectionChanged += new BaseEpgRender.SelectionChangedEvent(SelectionChangedProc);
            r.EventContextMenu = EventContextMenuStrip1;
            r.ChannelTypesImageList = GetChannelTypesImages() != null ? GetChannelTypesImages() : null;
            // Scheduler functions are fixed when the renderer is created from m_bShowFileMode;
            // this class sets the flag nowhere else.
            r.SchedulerFunctions = !m_bShowFileMode;
            r.Init(m_EPGChannelListHelperParams, GetEpgRenderBackAPI());

            // The channel and time are taken from the outgoing renderer so the new view opens at
            // the same place.
            if (EpgRender != null)
                {
                curID = EpgRender.CurrentChannelID;
                curTime = EpgRender.CurrentEpgEventTime;

                CommonFunctions.SaveRenderSettins(EpgRender);
                old = EpgRender;
                }

            // The new renderer is added and focused before the old one is removed and disposed, so
            // the panel is never left empty.
            EpgRender = r;
            EpgRender.SetDefaultLanguageID(DialogDefaultLanguageID);
            // Style and zoom are loaded only after EpgRender points at the new renderer, because
            // LoadStyleAndZoom reads and configures EpgRender.
            LoadStyleAndZoom();
            
            EpgBackPanel.Controls.Add( EpgRender );
            EpgRender.Dock = DockStyle.Fill;
            EpgRender.BringToFront();

            // Saved per-renderer settings are applied after the style preset, so user settings win
            // over the preset.
            CommonFunctions.LoadRenderSettings(EpgRender);
            // The channel list is filled before GotoOrAtNow so the saved channel can be found in
            // it.
            EpgRender.UpdateChannelList(m_EPGChannelListHelperParams);
            EpgRender.Focus();
            GotoOrAtNow(curID, curTime);
            if( old != null )
            {
                EpgBackPanel.Controls.Remove(old);
                old.Dispose();
            }
            #endregion

            // The type is stored before UpdateZoomCaptions, which reads the zoom kept for
            // Settings.m_RenderType; the reverse order would show the previous view's zoom.
            Settings.m_RenderType = newRender;
            UpdateZoomCaptions(true);
            this.ListStyletoolStripButton3.Checked = newRender == ERender.EpgCaptionsList;
            this.MagazineStyletoolStripButton4.Checked = newRender == ERender.EpgMagazineList;
            this.GridStyletoolStripButton5.Checked = newRender == ERender.Grid;


            EpgBackPanel.ResumeLayout();
            this.ResumeLayout();
            return true;
            }

        /// <summary>
        /// Applies the saved style and the zoom of the current view type to EpgRender. It runs for
        /// each new renderer and again after the settings dialog closes; a type missing from the
        /// switch gets only the zoom.
        /// </summary>
        void LoadStyleAndZoom()
            {
            RParams rpSettings = null;
            switch (EpgRender.GetRenderType())
                {
                // Each view type has its own saved style, and the last argument is the preset used
                // as a fallback. Magazine uses a list-type preset.
                case ERender.Grid: rpSettings = RParams.LoadPreset(RParams.EListType.Grid, Settings.m_GridStyle, "g0"); break;
                case ERender.EpgCaptionsList: rpSettings = RParams.LoadPreset(RParams.EListType.List, Settings.m_ListStyle, "l0"); break;
                case ERender.EpgMagazineList: rpSettings = RParams.LoadPreset(RParams.EListType.List, Settings.m_MagazineStyle, "m0"); break;
                }
            if (rpSettings != null)
                {
                EpgRender.SetParameters(rpSettings);
                // The preset is disposed once applied, so the renderer must not keep a reference
                // to it.
                rpSettings.Dispose();
                }
            // Zoom is kept per render type, so switching from grid to list can change the zoom
            // shown.
            EpgRender.SetZoom(Settings.GetZoom(EpgRender.GetRenderType()));

            }
        /// <summary>
        /// Fallback order for the channel is the given id, then the host's current channel, then
        /// the renderer's current channel, then the first listed channel. If all of them are empty,
        /// Goto receives the empty id.
        /// </summary>
        protected void GotoOrAtNow(BaseTypes.ChannelID oldID, DateTime oldTime)
            {
            //navigate goto current time on current channel
            if (oldID.IsEmpty())
                {
                // This line is reached in file mode too, so GetEpgRenderBackAPI must return a
                // non-null object here.
                BaseTypes.Channel c = this.GetEpgRenderBackAPI().IEpgRenderBackAPI_GetCurrentChannel();
                if (c != null)
                    oldID = c.m_ID;
                else
                    {
                    oldID = EpgRender.CurrentChannelID;
                    if (oldID.IsEmpty() && EpgRender.GetEpgChannelList().Count > 0)
                        oldID = EpgRender.GetEpgChannelList()[0].OrigenalChannel.m_ID;
                    }
                }
            // MinValue means "no time given" and is replaced with the current UTC time.
            if (oldTime == DateTime.MinValue)
                oldTime = ChannelTime.UtcNow();
            if (EpgRender != null)
              EpgRender.Goto(oldID, oldTime);
            }

        /// <summary>
        /// Reapplies the last filter and file with a full rebuild of the params; nothing happens
        /// before a renderer exists. Derived forms can call it after the data behind the list
        /// changes.
        /// </summary>
        protected void RecreateChannelList()
            {
            if (EpgRender != null)
                {
                SetFilter(m_lastFilter, m_FileName, true);
                }
            }
        /// <summary>
        /// Writes the channels the renderer currently lists, so the active filter decides what ends
        /// up in the exported file.
        /// </summary>
        void ExportDialog(bool xmlTV)
            {
            // FileDialog filter indices are 1-based: 1 is XmlTV and 2 is HTML.
            exportDialog.FilterIndex = xmlTV ? 1 : 2;
            if (exportDialog.ShowDialog(this) == DialogResult.OK)
                {

                // The index is read back after the dialog closes because the user may pick another
                // filter inside it.
                int iFilerIndex = exportDialog.FilterIndex;
                String strFname = exportDialog.FileName;

                // An extension is added only if the user typed none. Filter index 1 gives .xml and
                // any other index gives .html, including the "all files" entry.
                if (System.IO.Path.GetExtension(strFname) == "")
                    strFname += (iFilerIndex == 1 ? ".xml" : ".html");

                if (iFilerIndex == 1)
                    EpgExport.ExportXmlTV(strFname, EpgRender.EpgStorage, EpgRender.GetEpgChannelList());
                else
                    EpgExport.ExportToHTML(strFname, EpgRender.EpgStorage, EpgRender.GetEpgChannelList(), DialogDefaultLanguageID);

                }
            }
        #region IProgressDisplay Members

        /// <summary>
        /// Value is reset after Maximum is set, so every run starts with an empty bar.
        /// </summary>
        public void IProgressDisplay_Init(int max)
            {
            this.ProgressBar1.ProgressBar.Maximum = max;
            this.ProgressBar1.ProgressBar.Value = 0;
            }

        public void IProgressDisplay_Inc()
            {
            // The bar stops one short of Maximum. With max 10, Value goes 0..9, and extra calls
            // are ignored rather than throwing.
            if (this.ProgressBar1.ProgressBar.Value + 1 < this.ProgressBar1.ProgressBar.Maximum)
                {
                this.ProgressBar1.ProgressBar.Value++;
                //no realtime change control in another thread but this fuction
                if (DateTime.Now - m_OnIncProcessLastTime > TimeSpan.FromMilliseconds(200))
                    {
                    m_OnIncProcessLastTime = DateTime.Now;
                    }
                }
            }

        #endregion

        /// <summary>
        /// Reads a guide file into a new storage, replaces the previous storage when this form owns
        /// it, and ends with a full SetFilter that points the view at the file.
        /// </summary>
        void OpenFile(string fname)
            {
            // The wait cursor and progress bar are turned on and DoEvents lets them paint before
            // the import blocks the UI thread.
            System.Windows.Forms.Application.UseWaitCursor = true;
            ProgressBar1.Visible = true;
            System.Windows.Forms.Application.DoEvents();
            // The file enters the recent list before it is read, so it stays listed even when the
            // import fails.
            Settings.AddRecentFile(fname);
            List<EPG.Data.ImportEpgChannel> importedChannels = null;
            try
                {
                string xmlTitle = "";
                importedChannels = EPG.Data.Import.ReadEpgFile(NoPCL.API.Owner.File_FromUri(fname), null, null, this, ref xmlTitle);
                // The importer's info is read through the Import class right after this read, so
                // it belongs to this file and not to a later import.
                m_XmlInfo = EPG.Data.Import.m_LastXmlInfo;

                if (EpgStorage != null)
                    {
                    if (EpgStorage != EpgStartStorage)
                        EpgStorage.Dispose();
                    }
                // The previous storage is released above unless it is the one the host passed in.
                // EpgStartStorage stays owned by the caller and must never be disposed here.
                EpgStorage = new EpgDataStorage();
                // The helper params must point at the new storage before SetFilter rebuilds them.
                // Otherwise the renderer would keep a reference to the disposed object.
                m_EPGChannelListHelperParams.Storage = EpgStorage;
                // A null or empty result leaves the new storage empty. Channels are imported with
                // an empty device id into a group generated from the imported channels and a
                // throwaway ChannelList.
                if (importedChannels != null)
                    {
                    if (importedChannels.Count > 0)
                        {
                        ChannelList fakechanlist = new ChannelList(null);
                        ChList.Storage.DevChannelsGroup fakeGroup = EpgStorage.CreateFakeChListForEpgList(importedChannels, fakechanlist);
                        EpgStorage.ImportList(importedChannels, BaseTypes.DeviceID.Empty(), fakeGroup);
                        IProgressDisplay_Inc();
                        }
                    }
                // A full collection runs after the previous storage has been dropped and the new
                // data has been loaded.
                System.GC.Collect();
                }
            catch (Exception)
                {
                ProgressBar1.Visible = false;
                // Shown before the finally block hides the bar too, so the hiding happens before
                // the modal message box appears. The filter below is still reset even after a
                // failed import, so the view then shows the fresh, empty storage.
                MessageBox.Show(this, CommonFunctions.GetString("EPG_Import_Error_during|_importing_file"));
                }
            finally
                {
                ProgressBar1.Visible = false;
                System.Windows.Forms.Application.UseWaitCursor = false;
                }

            // Sets m_FileName to this path, which adds the file to the filter menu, makes
            // UpdateData reopen it and lets the info dialog show its header.
            SetFilter(EChannelsFilter.AllFromFromMgazine, fname, true);
            }

 
        #region LanguageChanger
        /// <summary>
        /// Orders languages by the names GetName(-1) returns; it is passed to List.Sort as a
        /// Comparison delegate.
        /// </summary>
        int ILanguageComparer_Compare(BaseTypes.LanguageID x, BaseTypes.LanguageID y)
            {
            return x.GetName(-1).CompareTo(y.GetName(-1));
            }
        /// <summary>
        /// Rebuilds the language drop-down from the languages of the channels the renderer lists,
        /// then selects and checks the default. Each SetFilter calls it after the channel list is
        /// updated.
        /// </summary>
        void CreateLanguageList()
            {
            // Only languages used by the channels currently listed are offered.
            Dictionary<uint, int> dic = EpgStorage.GetLanguageList(EpgRender.GetEpgChannelList());
            List<BaseTypes.LanguageID> lngs = new List<BaseTypes.LanguageID>();
            foreach (uint id in dic.Keys)
                {
                lngs.Add(new BaseTypes.LanguageID(id));
                }
            // Languages are sorted by display name so the menu order is stable.
            if (lngs.Count > 1)
                lngs.Sort(ILanguageComparer_Compare);

            // GetDefaultLanguage keeps the current default when it is in the list, otherwise takes
            // the first sorted entry. For example, sorted English and German with a default of
            // French gives English; an empty list keeps French and leaves the menu empty.
            DialogDefaultLanguageID = GetDefaultLanguage(lngs, m_DialogDefaultLanguageID);

            languageDropDownButton.DropDownItems.Clear();
            bool bChecked = false;
            foreach (BaseTypes.LanguageID lng in lngs)
                {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = lng.GetName();
                item.DisplayStyle = ToolStripItemDisplayStyle.Text;
                item.Tag = lng;
                item.Click += LanguageItem_Click;
                item.Checked = lng.Compare(DialogDefaultLanguageID);
                bChecked |= item.Checked;
                languageDropDownButton.DropDownItems.Add(item);
                }
            // If the default language is not in the list, the first listed language is checked and
            // becomes the default.
            if (!bChecked && lngs.Count > 0)
                {
                ((ToolStripMenuItem)languageDropDownButton.DropDownItems[0]).Checked = true;
                DialogDefaultLanguageID = lngs[0];
                }
            // With no languages the button shows the name of the default that was kept.
            languageDropDownButton.Text = DialogDefaultLanguageID.GetName();
            }
        /// <summary>
        /// The clicked item's Tag holds its LanguageID, set in CreateLanguageList. The property
        /// setter passes the language to the renderer before the hook runs, and afterwards only the
        /// clicked item remains checked.
        /// </summary>
        void LanguageItem_Click(object sender, EventArgs e)
            {
            DialogDefaultLanguageID = (BaseTypes.LanguageID)((ToolStripMenuItem)sender).Tag;
            OnEpgLanguageChange(DialogDefaultLanguageID);
            languageDropDownButton.Text = ((ToolStripMenuItem)sender).Text;
            // The cast in the loop holds because CreateLanguageList fills this drop-down with menu
            // items only.
            foreach (ToolStripMenuItem item in languageDropDownButton.DropDownItems)
                item.Checked = item == sender;

            }

        #endregion

        virtual protected void OnFilterClicked(object tag, string caption)
            {
            // The base class treats a string tag as a file path. Derived forms handle other tag
            // types.
            if (tag is String)
                OpenFile((String)tag);
            }

        virtual protected void CreateFiltersMenu(ToolStripItemCollection DropDownItems, ref ToolStripMenuItem current)
            {
            // This clears FilterDropDownButton1 itself rather than the collection passed in. Both
            // refer to the same collection when called from SetFilter.
            FilterDropDownButton1.DropDownItems.Clear();

            if (!String.IsNullOrEmpty(m_FileName))
                {
                // The file entry carries its path in Tag, so a click runs Filter_Click and then
                // OnFilterClicked, which reopens the file through OpenFile.
                ToolStripMenuItem item = new ToolStripMenuItem(m_FileName);
                DropDownItems.Add(item);
                item.Click += Filter_Click;
                item.Tag = m_FileName;
                // Image 5 is the selected variant of the text-list icon.
                item.Image = this.ListTypesImageList1.Images[5];
                // Returning the entry through current tells SetFilter which text to show on the
                // filter button.
                current = item;
                }
            }

        /// <summary>
        /// Shared click handler for filter entries; CreateFiltersMenu attaches it to the file
        /// entry, and overrides can attach it to their own entries.
        /// </summary>
        protected void Filter_Click(object sender, EventArgs e)
            {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // Clicking the filter that is already active does nothing.
            if (item.Checked)
                return;
            OnFilterClicked(item.Tag, item.Text);
            }
        /// <summary>
        /// Central refresh. It records the filter and file, optionally rebuilds the params and
        /// takes the storage from them, then updates the renderer's channel list, the language and
        /// filter menus, the allowed features, the position (now, on a default channel) and the
        /// caption.
        /// </summary>
        protected virtual void SetFilter(EChannelsFilter filter, string fname, bool TotalRecreateList)
            {
            this.SuspendLayout();
            m_lastFilter = filter;
            m_FileName = fname;
            if (TotalRecreateList)
                {
                m_EPGChannelListHelperParams = MakeEPGChannelListHelperParams(filter);
                // After a rebuild the storage on view comes from the params, so
                // MakeEPGChannelListHelperParams decides which storage is shown.
                this.EpgStorage = m_EPGChannelListHelperParams.Storage;
                }
            // File mode is on whenever the active storage is not the one supplied at startup.
            // After any file is opened, scheduler functions stay hidden until the host storage is
            // shown again.
            this.m_bShowFileMode = (EpgStartStorage != null && EpgStartStorage == EpgStorage) ? false : true;
            EpgRender.UpdateChannelList(m_EPGChannelListHelperParams);
            // CreateLanguageList reads the renderer's channel list, so it has to follow
            // UpdateChannelList.
            CreateLanguageList();
            ToolStripMenuItem item = null;
            CreateFiltersMenu(FilterDropDownButton1.DropDownItems, ref item);
            FilterDropDownButton1.Text = item == null ? "" : item.Text;
            SetAccessedFunctions();

            // An empty id and MinValue make GotoOrAtNow pick a default channel and the current
            // time, so every filter change jumps to now.
            GotoOrAtNow(new BaseTypes.ChannelID(), DateTime.MinValue);
            UpdateFormCaption();
            this.ResumeLayout();
            }
        #region Toolstrip event handlers
        /// <summary>
        /// For example, with client width 680, padding 11 (1 left plus 10 right), a gap of 4 and
        /// visible items 69, 30 and 92 wide, the budget is 669 - (65 + 26 + 88) = 490 and the
        /// filter button becomes 486 wide.
        /// </summary>
        private void StatusBar_SizeChanged(object sender, EventArgs e)
            {
            // The filter button takes the width left over after the other visible items. Each item
            // is charged its width minus the gap measured between two neighbours, and the gap is
            // subtracted once more at the end.
            int rightItemsSize = StatusBar.ClientRectangle.Width- StatusBar.Padding.Size.Width;
              int pad =TotalCounerStatusLabel.Bounds.Left- languageDropDownButton.Bounds.Right; 
            foreach (ToolStripItem item in StatusBar.Items)
                {
                if (item.Visible && item != FilterDropDownButton1)
                    rightItemsSize -= item.Width - pad;
                }
            FilterDropDownButton1.Width = rightItemsSize - pad;
            }

        void activityTimer_Tick(object sender, EventArgs e)
            {
            if (DesignMode)
                return;

            // EpgStorage must exist by the first tick; Load creates an empty one when no host
            // storage was passed in.
            int total = EpgStorage.GetTotalEventsCount();
            // The status also refreshes when the mode and the icon disagree, so switching into
            // file mode clears the animation even if the total stays the same.
            if (total != m_LastTotalValue || m_bShowFileMode != (TotalCounerStatusLabel.Image == null))
                {
                m_LastTotalValue = total;
                if (m_bShowFileMode)
                    {
                    TotalCounerStatusLabel.Image = null;
                    }
                else
                    {
                    // Each tick that sees a changed total advances one frame of the activity
                    // animation, wrapping at the image count. With 8 images the frames run 0..7,
                    // then back to 0.
                    m_activityImage = (m_activityImage + 1) % activityIndicatorImageList.Images.Count;
                    TotalCounerStatusLabel.Image = activityIndicatorImageList.Images[m_activityImage];
                    }
                // Changing the text fires the label's TextChanged handler, which widens the label
                // when needed and re-fits the filter button.
                TotalCounerStatusLabel.Text = CommonFunctions.GetString("EPG_Total") + ": " + total;
                }
            // The startup file is cleared before opening, so a slow open that lets the timer tick
            // again cannot reopen it. Opening from the timer puts it after the form has been
            // shown.
            if (!String.IsNullOrEmpty(this.m_StartupFileName))
                {
                String fname = m_StartupFileName;
                m_StartupFileName = null;
                OpenFile(fname);
                }
            }

        /// <summary>
        /// Its parameters match a storage data-changed notification, so it can be attached to one
        /// to show new data on the next tick; in file mode it does nothing.
        /// </summary>
        protected void ForceUpdateStatus(EpgDataStorage storage, EpgDataChangedEventArgs e)
            {
            // Setting -1 can never equal a real count, so the next timer tick always redraws the
            // total.
            if (!m_bShowFileMode)
                m_LastTotalValue = -1;

            }
        /// <summary>
        /// Also attached to the progress bar's VisibleChanged event, so showing or hiding the bar
        /// during an import re-fits the status bar items.
        /// </summary>
        private void BaseTotalProgramsToolStripStatusLabel2_TextChanged(object sender, EventArgs e)
            {
            // An empty or one-character label is skipped, which also covers the call made during
            // load before any total is set.
            if (DesignMode || TotalCounerStatusLabel.Text.Length <= 1)
                return;

            // The Graphics object from CreateGraphics is released by the using block once the text
            // is measured.
            using (Graphics gr = StatusBar.CreateGraphics())
                {
                // The label is widened to fit its text plus icon plus 5 pixels, but it is never
                // shrunk. This keeps it from jittering as the count changes.
                int w = (int)gr.MeasureString(TotalCounerStatusLabel.Text, TotalCounerStatusLabel.Font, 2000).Width;
                if (TotalCounerStatusLabel.Image != null)
                    w += TotalCounerStatusLabel.Image.Width;
                w += 5;
                if (w > TotalCounerStatusLabel.Width)
                    TotalCounerStatusLabel.Width = w;
                }
            // With the label width settled, the filter button is given whatever width remains.
            StatusBar_SizeChanged(null, null);
            }

        #region zoom
        int GetZoomFromText()
            {
            // The percent sign is stripped and parsing is lenient: "120 %" gives 120. TryParse
            // sets val to 0 on failure, so bad text yields 0, which is below MIN_ZOOM.
            String txt = ZoomToolStripComboBox1.Text.Replace('%', ' ').Trim();
            int val = -1;
            Int32.TryParse(txt, out val);
            return val;
            }
        /// <summary>
        /// Reached through the zoom box's TextChanged, so typed text, list entries and the zoom
        /// buttons all apply their zoom here.
        /// </summary>
        void SetZoom()
            {
            int val = GetZoomFromText();
            // Text outside 50..1200%, and unparsable text (-1), is ignored, so partial typing does
            // not apply a zoom.
            if (val < MIN_ZOOM || val > MAX_ZOOM)
                return;
            if (EpgRender != null)
                {

                Settings.SetZoom(EpgRender.GetRenderType(), val);
                EpgRender.SetZoom(val);
                }
            // The text is not rewritten here: the box already holds it, and setting it again would
            // fire TextChanged once more.
            UpdateZoomCaptions(false);
            }
        /// <summary>
        /// Updates the status label, optionally the zoom box text, and both button states from the
        /// stored zoom. For example, a stored 50 disables Zoom Out and a stored 1200 disables Zoom
        /// In.
        /// </summary>
        void UpdateZoomCaptions(bool includeText)
            {
            if (this.DesignMode)
                return;

            // The captions read the zoom saved for the stored render type. SetZoom saves the value
            // before calling this, so the two stay in step.
            int val = Settings.GetZoom(Settings.m_RenderType);
            ZoomToolStripStatusLabel1.Text = String.Format("{0}: {1}%", CommonFunctions.GetString("EPG_Zoom"), val);
            if (includeText)
                ZoomToolStripComboBox1.Text = val.ToString() + "%";

            ZoomOutToolStripButton6.Enabled = val > MIN_ZOOM;
            ZoomInToolStripButton7.Enabled = val < MAX_ZOOM;
            }
        /// <summary>
        /// Also handles the Zoom In menu item. For example, 100% becomes 115%, and the new text is
        /// applied through TextChanged and SetZoom.
        /// </summary>
        private void ZoomPlusToolStripButton7_Click(object sender, EventArgs e)
            {
            int val = GetZoomFromText();
            // The step is applied only when the current text is in range. Setting the combo text
            // triggers SetZoom through TextChanged. For example, 1190 plus 15 is clamped to 1200.
            if (val >= MIN_ZOOM && val <= MAX_ZOOM)
                {
                val += ZOOM_STEP;
                if (val > MAX_ZOOM)
                    val = MAX_ZOOM;
                ZoomToolStripComboBox1.Text = val.ToString() + "%";
                }
            // The button state follows the computed value, so reaching 1200 turns Zoom In off at
            // once.
            ZoomInToolStripButton7.Enabled = val < MAX_ZOOM;
            }

        /// <summary>
        /// Also handles the Zoom Out menu item and mirrors Zoom In in the other direction.
        /// </summary>
        private void ZoomMinusToolStripButton6_Click(object sender, EventArgs e)
            {
            int val = GetZoomFromText();
            if (val >= MIN_ZOOM && val <= MAX_ZOOM)
                {
                // For example, 60 minus 15 gives 45, which is clamped to 50.
                val -= ZOOM_STEP;
                if (val < MIN_ZOOM)
                    val = MIN_ZOOM;
                ZoomToolStripComboBox1.Text = val.ToString() + "%";
                }
            // The button state follows the computed value, so reaching 50 turns Zoom Out off at
            // once.
            ZoomOutToolStripButton6.Enabled = val > MIN_ZOOM;
            }
        #endregion

        /// <summary>
        /// Subscribed to every renderer created in ChangeRenderType; the base form takes no action
        /// when the selection changes.
        /// </summary>
        void SelectionChangedProc(BaseEpgRender render, BaseTypes.EpgEvent ev)
            {

            }
        #endregion
        #region  Toolbar eventhandlers

        /// <summary>
        /// The view checks reflect the live renderer. Find follows the find button, which is
        /// enabled only while the find box holds text.
        /// </summary>
        private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
            {
            ERender renderType = EpgRender == null ? ERender.None : EpgRender.GetRenderType();
            listToolStripMenuItem.Checked = renderType == ERender.EpgCaptionsList;
            magazineToolStripMenuItem.Checked = renderType == ERender.EpgMagazineList;
            gridToolStripMenuItem.Checked = renderType == ERender.Grid;
            findToolStripMenuItem.Enabled = FindSplitButton1.Enabled;
            }
        /// <summary>
        /// Each of the three view commands does nothing when that view is already active, because
        /// ChangeRenderType returns early for the current type.
        /// </summary>
        private void listToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ChangeRenderType(ERender.EpgCaptionsList);
            }

        private void magazineToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ChangeRenderType(ERender.EpgMagazineList);
            }
        private void gridToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ChangeRenderType(ERender.Grid);
            }

        private void ZoomToolStripComboBox1_TextChanged(object sender, EventArgs e)
            {
            if (!DesignMode)
                SetZoom();
            }
        /// <summary>
        /// The zoom label in the status bar is shown only while the toolbar holding the zoom box is
        /// hidden, so the zoom stays visible either way.
        /// </summary>
        private void ToolBarToolStrip1_VisibleChanged(object sender, EventArgs e)
            {
            ZoomToolStripStatusLabel1.Visible = !ToolBarToolStrip1.Visible;
            }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The first Find call only shows the toolbar and focuses the box. A second call while
            // the box has focus runs the search.
            ToolBarToolStrip1.Visible = true;
            if (FindComboBox1.Focused == false)
                FindComboBox1.Focus();
            else
                FindSplitButton1_ButtonClick(null, null);
            }
        #endregion
        #region  File Menu eventhandlers

        /// <summary>
        /// A cancelled dialog leaves the current view and storage untouched.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
            {
            //get filename
            if (importDialog.ShowDialog(this) == DialogResult.OK)
                OpenFile(importDialog.FileName);
            }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
            {
            this.Close();
            }

        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
            {
            recentFilesToolStripMenuItem.DropDownItems.Clear();
            foreach (string s in Settings.m_RecentFiles)
                {
                ToolStripMenuItem item = new ToolStripMenuItem(s);
                item.Tag = s;
                item.Click += RecentFiles_Click;
                recentFilesToolStripMenuItem.DropDownItems.Add(item);
                }
            // The recent-files list is rebuilt each time the menu opens, so it reflects files
            // opened since.
            recentFilesToolStripMenuItem.Enabled = recentFilesToolStripMenuItem.DropDownItems.Count > 0;
            }
        /// <summary>
        /// Tag holds the path stored when the menu was built in
        /// fileToolStripMenuItem_DropDownOpening.
        /// </summary>
        void RecentFiles_Click(object sender, EventArgs e)
            {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            OpenFile((string)item.Tag);
            }
        /// <summary>
        /// The toolbar export button is wired to this handler as well, so it always starts with the
        /// XmlTV filter.
        /// </summary>
        private void xmlTVToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ExportDialog(true);
            }

        private void htmlToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ExportDialog(false);
            }

        /// <summary>
        /// After the hook runs, the renderer reloads its list from the same params object, so data
        /// the hook added to that storage appears without a filter change.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnImportFile();
            EpgRender.UpdateChannelList(m_EPGChannelListHelperParams);

            System.GC.Collect();
            }

        private void importRelationsToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnImportRelations();
            EpgRender.UpdateChannelList(m_EPGChannelListHelperParams);
            }
        /// <summary>
        /// Search for the next match. The text is added to the history and the box reloaded before
        /// searching; FindText gets true as its third argument here and false for First, and a miss
        /// or empty text beeps.
        /// </summary>
        private void FindSplitButton1_ButtonClick(object sender, EventArgs e)
            {
            if (FindComboBox1.Text.Length > 0)
                {
                Settings.AddFindHistory(FindComboBox1.Text);
                // Items are cleared and re-added so the drop-down mirrors Settings.m_FindHistory,
                // whose order is decided by AddFindHistory.
                FindComboBox1.Items.Clear();
                FindComboBox1.Items.AddRange(Settings.m_FindHistory.ToArray());
                // The second argument means "ignore case", so it is the inverse of the Match case
                // check.
                if (!EpgRender.FindText(FindComboBox1.Text, !matchCaseToolStripMenuItem.Checked, true))
                    System.Media.SystemSounds.Beep.Play();
                }
            else
                System.Media.SystemSounds.Beep.Play();
            }

        /// <summary>
        /// Searches from the start. Unlike the button handler it does not test for empty text; its
        /// menu item is disabled then by FindSplitButton1_DropDownOpening.
        /// </summary>
        private void findFirstToolStripMenuItem_Click(object sender, EventArgs e)
            {
            Settings.AddFindHistory(FindComboBox1.Text);
            FindComboBox1.Items.Clear();
            FindComboBox1.Items.AddRange(Settings.m_FindHistory.ToArray());
            if (!EpgRender.FindText(FindComboBox1.Text, !matchCaseToolStripMenuItem.Checked, false))
                System.Media.SystemSounds.Beep.Play();
            }

        /// <summary>
        /// The check is toggled by hand here and stored in Settings at once, so the next session
        /// starts with the same setting.
        /// </summary>
        private void matchCaseToolStripMenuItem_Click(object sender, EventArgs e)
            {
            matchCaseToolStripMenuItem.Checked = !matchCaseToolStripMenuItem.Checked;
            Settings.m_FindMatchCase = matchCaseToolStripMenuItem.Checked;

            }

        private void FindComboBox1_TextChanged(object sender, EventArgs e)
            {
            FindSplitButton1.Enabled = FindComboBox1.Text.Length > 0;
            }
        /// <summary>
        /// Enter runs the same search as the find button; Escape moves focus back to the guide.
        /// Both are marked handled so the combo box does not act on them too.
        /// </summary>
        private void FindComboBox1_KeyDown(object sender, KeyEventArgs e)
            {
            switch (e.KeyCode)
                {
                case Keys.Return:
                    FindSplitButton1_ButtonClick(null, null);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    EpgRender.Focus();
                    e.Handled = true;
                    break;
                }
            }

        private void FindComboBox1_KeyPress(object sender, KeyPressEventArgs e)
            {
            // Enter and Escape are handled in KeyDown; swallowing them here too stops the key
            // press from reaching the combo box and producing a beep.
            if( e.KeyChar == (char)Keys.Escape ||  e.KeyChar == (char)Keys.Return )
                e.Handled = true;
            }
        /// <summary>
        /// Next and First are enabled only while the find box holds text.
        /// </summary>
        private void FindSplitButton1_DropDownOpening(object sender, EventArgs e)
            {
            bool b = FindComboBox1.Text.Length > 0;
            findNextToolStripMenuItem.Enabled = b;
            findFirstToolStripMenuItem.Enabled = b;
            }


        /// <summary>
        /// Keeps the current channel and jumps to the present time; the View menu Now item uses
        /// this handler too.
        /// </summary>
        private void NowToolStripButton2_Click(object sender, EventArgs e)
            {
            if (EpgRender != null)
                {
                BaseTypes.ChannelID id =EpgRender.CurrentChannelID;
                EpgRender.Goto(id, ChannelTime.UtcNow());
                }
            }

        private void EventContextMenuStrip1_Opening(object sender, CancelEventArgs e)
            {
            EpgChannel c = EpgRender.GetCurrentEpgChannel();
            BaseTypes.EpgEvent ev = EpgRender.GetCurrentEpgEvent();
            this.EventMarkForRecordToolStripMenuItem1.Visible = IsPossibleMarkForRecord;
            this.EventMarkForReminderToolStripMenuItem1.Visible = IsPossibleMarkForReminder;
            this.EventMarkForRecordToolStripMenuItem1.Enabled = ev != null;
            // Marking and copying require a selected programme.
            this.EventMarkForReminderToolStripMenuItem1.Enabled = this.EventMarkForRecordToolStripMenuItem1.Enabled;

            EventCopyToClipboardToolStripMenuItem1.Enabled = EventMarkForRecordToolStripMenuItem1.Enabled;
            CancelEventMarkToolStripMenuItem1.Visible = IsPossibleMarkForRecord || IsPossibleMarkForReminder;
            if (IsPossibleMarkForRecord || IsPossibleMarkForReminder)
                CancelEventMarkToolStripMenuItem1.Enabled = IsCancelOrEditPossible();

            // Visibility here depends on the toolbar button rather than IsPossibleMarkForReminder.
            // SetAccessedFunctions sets both to the same value.
            toolStripMenuItem10.Visible = IsPossibleMarkForRecord || MarkForRemindertoolStripButton2.Visible;

            playbackFromArchiveToolStripMenuItem.Enabled = ev != null && c != null && CommonFunctions.IsInArchive(GetEpgRenderBackAPI(), c.OrigenalChannel.m_ID, ev);
            }

        /// <summary>
        /// Recomputes the Tools menu state from the current selection each time the menu opens, so
        /// items always match the selected programme.
        /// </summary>
        private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
            {
            EpgChannel c = EpgRender.GetCurrentEpgChannel();
            BaseTypes.EpgEvent ev = EpgRender.GetCurrentEpgEvent();

            copyToClipboardToolStripMenuItem.Enabled = ev != null;
            this.markForRecordToolStripMenuItem.Enabled = copyToClipboardToolStripMenuItem.Enabled;
            markForReminderToolStripMenuItem.Enabled = copyToClipboardToolStripMenuItem.Enabled;
            if (IsPossibleMarkForRecord || IsPossibleMarkForReminder)
                CancelOfMarkToolStripMenuItem.Enabled = IsCancelOrEditPossible();

            playbackFromArchiveToolStripMenuItem1.Enabled = ev != null && c != null && CommonFunctions.IsInArchive(GetEpgRenderBackAPI(), c.OrigenalChannel.m_ID, ev);

            }

        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The storage lock is held while the current event is read and formatted.
            lock (EpgStorage)
                {
                BaseTypes.EpgEvent ev = EpgRender.GetCurrentEpgEvent();
                if (ev == null)
                    {
                    System.Media.SystemSounds.Beep.Play();
                    return;
                    }
                // When the formatted text is empty nothing is put on the clipboard.
                String txt = CommonFunctions.GetEventAsText(ev,DialogDefaultLanguageID);
                if (!String.IsNullOrEmpty(txt))
                    Clipboard.SetText(txt);
                }
            }

        private void playbackFromArchiveToolStripMenuItem_Click(object sender, EventArgs e)
            {
            lock (EpgStorage)
                {
                BaseTypes.EpgEvent ev = EpgRender.GetCurrentEpgEvent();
                EpgChannel c = EpgRender.GetCurrentEpgChannel();
                if (ev == null || c == null)
                    {
                    System.Media.SystemSounds.Beep.Play();
                    return;
                    }
                // The archive check is repeated at click time because the menu state was computed
                // when the menu opened.
                if (CommonFunctions.IsInArchive(GetEpgRenderBackAPI(), c.OrigenalChannel.m_ID, ev))
                    {
                    // Playback is handed to the host by switching the channel to the event's UTC
                    // start time.
                    GetEpgRenderBackAPI().IEpgRenderBackAPI_SetCurrentChannel(c.OrigenalChannel.m_ID, ev.UtcTime);
                    }
                else
                    System.Media.SystemSounds.Beep.Play();
                }
            }

        /// <summary>
        /// The mark handlers share one hook, passing true for recording and false for a reminder;
        /// the toolbar buttons and context items use these same handlers.
        /// </summary>
        private void markForRecordToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnMarkForScheduler(true);
            }

        private void markForReminderToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnMarkForScheduler(false);
            }

        private void CancelOfMarkToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnCancelMark();
            }
        private void schedulerToolStripMenuItem_Click(object sender, EventArgs e)
            {
            OnSchedulerDialog();
            }
        /// <summary>
        /// The dialog receives this form's Settings object. After it closes, the bars follow the
        /// new flags and the style and zoom are applied again to the live renderer.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
            {
            using (EpgSettingsForm form = new EpgSettingsForm())
                {
                form.Settings = Settings;
                form.ShowDialog(this);
                this.MainMenuStrip1.Visible = Settings.m_bShowMainMenu;
                this.ToolBarToolStrip1.Visible = Settings.m_bShowToolbar;
                this.StatusBar.Visible = Settings.m_bShowStatusBar;
                LoadStyleAndZoom();
                }
            }
        #endregion
        #region  Tools menu eventhandlers
        /// <summary>
        /// Also opened by clicking the total count label in the status bar.
        /// </summary>
        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
            {
            using (InfoForm form = new InfoForm())
                {
                form.m_EpgStorage = EpgStorage;
                // When no file is open, "epg.dat" is shown only in the host mode flagged by
                // bMeldaTraMode.
                form.m_FileName = !String.IsNullOrEmpty(m_FileName) ? m_FileName : CommonFunctions.bMeldaTraMode ? "epg.dat" : "";
                // Header info is passed only while a file is on view, matching the file name shown
                // above it.
                form.m_XmlInfo = !String.IsNullOrEmpty(m_FileName) ? m_XmlInfo : null;
                form.ShowDialog(this);
                }
            }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
            {
            UpdateData();
            }


        #endregion
        #region dragndrop
        
        /// <summary>
        /// Errors that escape OpenFile, for example from the SetFilter call at its end, are shown
        /// as a message box instead of leaving the drop handler.
        /// </summary>
        private void BaseEpgForm_DragDrop(object sender, DragEventArgs e)
            {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                string[] listOfFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                try
                    {
                    // Only the first dropped file is opened.
                    if (listOfFiles.Length > 0 ) 
                    OpenFile(listOfFiles[0]);
                    }
                catch (Exception ex)
                    {
                    MessageBox.Show(ex.Message);
                    }
                }
            }
        /// <summary>
        /// Only file drops are accepted, and they show the copy cursor; AllowDrop is turned on in
        /// InitializeComponent.
        /// </summary>
        private void BaseEpgForm_DragEnter(object sender, DragEventArgs e)
            {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
            }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the image lists, timer and context menu created with it, so Dispose releases them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip MainMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magazineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridToolStripMenuItem;
        protected System.Windows.Forms.ToolStrip ToolBarToolStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schedulerToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importRelationsToolStripMenuItem;
        /// <summary>
        /// The designer filter is replaced in InitStrings by a localized one in the same order.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog exportDialog;
        private System.Windows.Forms.ToolStripMenuItem xmlTVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem htmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton languageDropDownButton;
        /// <summary>
        /// Hidden by default; OpenFile shows it during an import and hides it again in its finally
        /// block.
        /// </summary>
        protected System.Windows.Forms.ToolStripProgressBar ProgressBar1;
        /// <summary>
        /// AutoSize is off, so only the width set in the TextChanged handler decides its size, and
        /// that width never shrinks.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel TotalCounerStatusLabel;
        /// <summary>
        /// Frames of the activity animation, cycled by the timer while the host storage is on view.
        /// </summary>
        private System.Windows.Forms.ImageList activityIndicatorImageList;
        /// <summary>
        /// No Interval is set, so it ticks at the Timer default of 100 ms once Shown starts it.
        /// </summary>
        private System.Windows.Forms.Timer activityTimer;
        /// <summary>
        /// AutoSize is off and overflow is disabled; StatusBar_SizeChanged gives it the width left
        /// over by the other items.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton FilterDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox FindComboBox1;
        private System.Windows.Forms.ToolStripSplitButton FindSplitButton1;
        protected System.Windows.Forms.ToolStripButton OpentoolStripButton2;
        protected System.Windows.Forms.ToolStripButton ExportToolStripButton1;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ListStyletoolStripButton3;
        private System.Windows.Forms.ToolStripButton MagazineStyletoolStripButton4;
        private System.Windows.Forms.ToolStripButton GridStyletoolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ZoomInToolStripButton7;
        private System.Windows.Forms.ToolStripButton ZoomOutToolStripButton6;
        /// <summary>
        /// The list offers preset values from 60% to 500%, but any typed value from 50 to 1200 is
        /// accepted by SetZoom.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox ZoomToolStripComboBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton NowToolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem findNextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findFirstToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem matchCaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel ZoomToolStripStatusLabel1;
        protected System.Windows.Forms.ToolStripButton ImportToolStripButton2;
        protected System.Windows.Forms.ToolStripButton ImportRelationToolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton MarkForRecordtoolStripButton1;
        private System.Windows.Forms.ToolStripButton MarkForRemindertoolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton SchedulerToolStripButton3;
        protected System.Windows.Forms.ToolStripButton SettingsToolStripButton4;
        private System.Windows.Forms.ToolStripMenuItem nowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markForReminderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markForRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ContextMenuStrip EventContextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem EventMarkForRecordToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem EventMarkForReminderToolStripMenuItem1;
        /// <summary>
        /// Its designer filter is replaced in InitStrings, and OpenFile reads the path the user
        /// chose.
        /// </summary>
        protected System.Windows.Forms.OpenFileDialog importDialog;
        /// <summary>
        /// Fills the client area between the toolbar and the status bar; ChangeRenderType docks
        /// each renderer inside it.
        /// </summary>
        private System.Windows.Forms.Panel EpgBackPanel;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem EventCopyToClipboardToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        /// <summary>
        /// The first three images have selected variants three positions later; CreateFiltersMenu
        /// uses index 5 for the file entry.
        /// </summary>
        protected System.Windows.Forms.ImageList ListTypesImageList1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CancelEventMarkToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem CancelOfMarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        protected System.Windows.Forms.ToolStripButton RefreshToolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem playbackFromArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem playbackFromArchiveToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;

        /// <summary>
        /// The renderer is a child of EpgBackPanel and is released with the form's controls in
        /// base.Dispose; the storage is handled in FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Builds the menus, toolbar, status bar, context menu and panel and wires their events.
        /// Many events share one handler, so a toolbar button, its menu item and its context menu
        /// item run the same code.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseEpgForm));
            this.MainMenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importRelationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xmlTVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magazineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.nowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackFromArchiveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.markForRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markForReminderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelOfMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schedulerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.languageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.TotalCounerStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ZoomToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.FilterDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolBarToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.OpentoolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.ImportToolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.ImportRelationToolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.ExportToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.RefreshToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ListStyletoolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.MagazineStyletoolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.GridStyletoolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ZoomOutToolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.ZoomInToolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.ZoomToolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.NowToolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.FindComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.FindSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findFirstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.matchCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MarkForRecordtoolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.MarkForRemindertoolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.SchedulerToolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.SettingsToolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.exportDialog = new System.Windows.Forms.SaveFileDialog();
            this.importDialog = new System.Windows.Forms.OpenFileDialog();
            this.activityIndicatorImageList = new System.Windows.Forms.ImageList(this.components);
            this.activityTimer = new System.Windows.Forms.Timer(this.components);
            this.EventContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.playbackFromArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.EventCopyToClipboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.EventMarkForRecordToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.EventMarkForReminderToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelEventMarkToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.EpgBackPanel = new System.Windows.Forms.Panel();
            this.ListTypesImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.MainMenuStrip1.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.ToolBarToolStrip1.SuspendLayout();
            this.EventContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenuStrip1
            // 
            this.MainMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.MainMenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MainMenuStrip1.Name = "MainMenuStrip1";
            this.MainMenuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.MainMenuStrip1.Size = new System.Drawing.Size(680, 28);
            this.MainMenuStrip1.TabIndex = 0;
            this.MainMenuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.toolStripMenuItem8,
            this.importToolStripMenuItem,
            this.importRelationsToolStripMenuItem,
            this.toolStripMenuItem7,
            this.exportToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.recentFilesToolStripMenuItem.Text = "Recent files";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(185, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // importRelationsToolStripMenuItem
            // 
            this.importRelationsToolStripMenuItem.Name = "importRelationsToolStripMenuItem";
            this.importRelationsToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.importRelationsToolStripMenuItem.Text = "Import Relations";
            this.importRelationsToolStripMenuItem.Click += new System.EventHandler(this.importRelationsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(185, 6);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xmlTVToolStripMenuItem,
            this.htmlToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // xmlTVToolStripMenuItem
            // 
            this.xmlTVToolStripMenuItem.Name = "xmlTVToolStripMenuItem";
            this.xmlTVToolStripMenuItem.Size = new System.Drawing.Size(121, 24);
            this.xmlTVToolStripMenuItem.Text = "XmlTV";
            this.xmlTVToolStripMenuItem.Click += new System.EventHandler(this.xmlTVToolStripMenuItem_Click);
            // 
            // htmlToolStripMenuItem
            // 
            this.htmlToolStripMenuItem.Name = "htmlToolStripMenuItem";
            this.htmlToolStripMenuItem.Size = new System.Drawing.Size(121, 24);
            this.htmlToolStripMenuItem.Text = "Html";
            this.htmlToolStripMenuItem.Click += new System.EventHandler(this.htmlToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(185, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(188, 24);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.listToolStripMenuItem,
            this.magazineToolStripMenuItem,
            this.gridToolStripMenuItem,
            this.toolStripMenuItem4,
            this.nowToolStripMenuItem,
            this.findToolStripMenuItem,
            this.toolStripMenuItem5,
            this.zoomOutToolStripMenuItem,
            this.zoomInToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.listToolStripMenuItem.Text = "List";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // magazineToolStripMenuItem
            // 
            this.magazineToolStripMenuItem.Name = "magazineToolStripMenuItem";
            this.magazineToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.magazineToolStripMenuItem.Text = "Magazine";
            this.magazineToolStripMenuItem.Click += new System.EventHandler(this.magazineToolStripMenuItem_Click);
            // 
            // gridToolStripMenuItem
            // 
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            this.gridToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.gridToolStripMenuItem.Text = "Grid";
            this.gridToolStripMenuItem.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(143, 6);
            // 
            // nowToolStripMenuItem
            // 
            this.nowToolStripMenuItem.Name = "nowToolStripMenuItem";
            this.nowToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.nowToolStripMenuItem.Text = "Now";
            this.nowToolStripMenuItem.Click += new System.EventHandler(this.NowToolStripButton2_Click);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.findToolStripMenuItem.Text = "Find";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(143, 6);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.ZoomMinusToolStripButton6_Click);
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.ZoomPlusToolStripButton7_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playbackFromArchiveToolStripMenuItem1,
            this.toolStripMenuItem13,
            this.copyToClipboardToolStripMenuItem,
            this.toolStripMenuItem9,
            this.markForRecordToolStripMenuItem,
            this.markForReminderToolStripMenuItem,
            this.CancelOfMarkToolStripMenuItem,
            this.schedulerToolStripMenuItem,
            this.toolStripMenuItem6,
            this.updateToolStripMenuItem,
            this.toolStripMenuItem2,
            this.settingsToolStripMenuItem,
            this.toolStripMenuItem11,
            this.informationToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(57, 24);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
            // 
            // playbackFromArchiveToolStripMenuItem1
            // 
            this.playbackFromArchiveToolStripMenuItem1.Name = "playbackFromArchiveToolStripMenuItem1";
            this.playbackFromArchiveToolStripMenuItem1.Size = new System.Drawing.Size(223, 24);
            this.playbackFromArchiveToolStripMenuItem1.Text = "Playback from archive";
            this.playbackFromArchiveToolStripMenuItem1.Click += new System.EventHandler(this.playbackFromArchiveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(220, 6);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to Clipboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(220, 6);
            // 
            // markForRecordToolStripMenuItem
            // 
            this.markForRecordToolStripMenuItem.Name = "markForRecordToolStripMenuItem";
            this.markForRecordToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.markForRecordToolStripMenuItem.Text = "Mark for Record";
            this.markForRecordToolStripMenuItem.Click += new System.EventHandler(this.markForRecordToolStripMenuItem_Click);
            // 
            // markForReminderToolStripMenuItem
            // 
            this.markForReminderToolStripMenuItem.Name = "markForReminderToolStripMenuItem";
            this.markForReminderToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.markForReminderToolStripMenuItem.Text = "Mark for Reminder";
            this.markForReminderToolStripMenuItem.Click += new System.EventHandler(this.markForReminderToolStripMenuItem_Click);
            // 
            // CancelOfMarkToolStripMenuItem
            // 
            this.CancelOfMarkToolStripMenuItem.Name = "CancelOfMarkToolStripMenuItem";
            this.CancelOfMarkToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.CancelOfMarkToolStripMenuItem.Text = "Cancel of mark";
            this.CancelOfMarkToolStripMenuItem.Click += new System.EventHandler(this.CancelOfMarkToolStripMenuItem_Click);
            // 
            // schedulerToolStripMenuItem
            // 
            this.schedulerToolStripMenuItem.Name = "schedulerToolStripMenuItem";
            this.schedulerToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.schedulerToolStripMenuItem.Text = "Scheduler";
            this.schedulerToolStripMenuItem.Click += new System.EventHandler(this.schedulerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(220, 6);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(220, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(220, 6);
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            this.informationToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.informationToolStripMenuItem.Text = "Information";
            this.informationToolStripMenuItem.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(119, 24);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // StatusBar
            // 
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageDropDownButton,
            this.ProgressBar1,
            this.TotalCounerStatusLabel,
            this.ZoomToolStripStatusLabel1,
            this.FilterDropDownButton1});
            this.StatusBar.Location = new System.Drawing.Point(0, 446);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.StatusBar.Size = new System.Drawing.Size(680, 26);
            this.StatusBar.TabIndex = 1;
            this.StatusBar.Text = "statusStrip1";
            this.StatusBar.SizeChanged += new System.EventHandler(this.StatusBar_SizeChanged);
            // 
            // languageDropDownButton
            // 
            this.languageDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.languageDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.languageDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("languageDropDownButton.Image")));
            this.languageDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.languageDropDownButton.Name = "languageDropDownButton";
            this.languageDropDownButton.Size = new System.Drawing.Size(69, 24);
            this.languageDropDownButton.Text = "English";
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(90, 20);
            this.ProgressBar1.Visible = false;
            this.ProgressBar1.VisibleChanged += new System.EventHandler(this.BaseTotalProgramsToolStripStatusLabel2_TextChanged);
            // 
            // TotalCounerStatusLabel
            // 
            this.TotalCounerStatusLabel.AutoSize = false;
            this.TotalCounerStatusLabel.Name = "TotalCounerStatusLabel";
            this.TotalCounerStatusLabel.Size = new System.Drawing.Size(30, 21);
            this.TotalCounerStatusLabel.Text = "Total: 0";
            this.TotalCounerStatusLabel.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
            this.TotalCounerStatusLabel.TextChanged += new System.EventHandler(this.BaseTotalProgramsToolStripStatusLabel2_TextChanged);
            // 
            // ZoomToolStripStatusLabel1
            // 
            this.ZoomToolStripStatusLabel1.Name = "ZoomToolStripStatusLabel1";
            this.ZoomToolStripStatusLabel1.Size = new System.Drawing.Size(92, 21);
            this.ZoomToolStripStatusLabel1.Text = "Zoom: 100%";
            // 
            // FilterDropDownButton1
            // 
            this.FilterDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.FilterDropDownButton1.AutoSize = false;
            this.FilterDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FilterDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("FilterDropDownButton1.Image")));
            this.FilterDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FilterDropDownButton1.Name = "FilterDropDownButton1";
            this.FilterDropDownButton1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.FilterDropDownButton1.Size = new System.Drawing.Size(50, 24);
            this.FilterDropDownButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ToolBarToolStrip1
            // 
            this.ToolBarToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpentoolStripButton2,
            this.ImportToolStripButton2,
            this.ImportRelationToolStripButton3,
            this.ExportToolStripButton1,
            this.RefreshToolStripButton1,
            this.toolStripSeparator1,
            this.ListStyletoolStripButton3,
            this.MagazineStyletoolStripButton4,
            this.GridStyletoolStripButton5,
            this.toolStripSeparator2,
            this.ZoomOutToolStripButton6,
            this.ZoomInToolStripButton7,
            this.ZoomToolStripComboBox1,
            this.toolStripSeparator3,
            this.NowToolStripButton2,
            this.FindComboBox1,
            this.FindSplitButton1,
            this.toolStripSeparator4,
            this.MarkForRecordtoolStripButton1,
            this.MarkForRemindertoolStripButton2,
            this.toolStripSeparator5,
            this.SchedulerToolStripButton3,
            this.SettingsToolStripButton4});
            this.ToolBarToolStrip1.Location = new System.Drawing.Point(0, 28);
            this.ToolBarToolStrip1.Name = "ToolBarToolStrip1";
            this.ToolBarToolStrip1.Size = new System.Drawing.Size(680, 28);
            this.ToolBarToolStrip1.TabIndex = 2;
            this.ToolBarToolStrip1.Text = "toolStrip1";
            this.ToolBarToolStrip1.VisibleChanged += new System.EventHandler(this.ToolBarToolStrip1_VisibleChanged);
            // 
            // OpentoolStripButton2
            // 
            this.OpentoolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpentoolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("OpentoolStripButton2.Image")));
            this.OpentoolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpentoolStripButton2.Name = "OpentoolStripButton2";
            this.OpentoolStripButton2.Size = new System.Drawing.Size(23, 25);
            this.OpentoolStripButton2.Text = "toolStripButton2";
            this.OpentoolStripButton2.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // ImportToolStripButton2
            // 
            this.ImportToolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImportToolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("ImportToolStripButton2.Image")));
            this.ImportToolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportToolStripButton2.Name = "ImportToolStripButton2";
            this.ImportToolStripButton2.Size = new System.Drawing.Size(23, 25);
            this.ImportToolStripButton2.Text = "toolStripButton2";
            this.ImportToolStripButton2.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // ImportRelationToolStripButton3
            // 
            this.ImportRelationToolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImportRelationToolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("ImportRelationToolStripButton3.Image")));
            this.ImportRelationToolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportRelationToolStripButton3.Name = "ImportRelationToolStripButton3";
            this.ImportRelationToolStripButton3.Size = new System.Drawing.Size(23, 25);
            this.ImportRelationToolStripButton3.Text = "toolStripButton3";
            this.ImportRelationToolStripButton3.Click += new System.EventHandler(this.importRelationsToolStripMenuItem_Click);
            // 
            // ExportToolStripButton1
            // 
            this.ExportToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportToolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("ExportToolStripButton1.Image")));
            this.ExportToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportToolStripButton1.Name = "ExportToolStripButton1";
            this.ExportToolStripButton1.Size = new System.Drawing.Size(23, 25);
            this.ExportToolStripButton1.Text = "toolStripButton1";
            this.ExportToolStripButton1.Click += new System.EventHandler(this.xmlTVToolStripMenuItem_Click);
            // 
            // RefreshToolStripButton1
            // 
            this.RefreshToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshToolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("RefreshToolStripButton1.Image")));
            this.RefreshToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshToolStripButton1.Name = "RefreshToolStripButton1";
            this.RefreshToolStripButton1.Size = new System.Drawing.Size(23, 25);
            this.RefreshToolStripButton1.Text = "toolStripButton1";
            this.RefreshToolStripButton1.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
            // 
            // ListStyletoolStripButton3
            // 
            this.ListStyletoolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ListStyletoolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("ListStyletoolStripButton3.Image")));
            this.ListStyletoolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ListStyletoolStripButton3.Name = "ListStyletoolStripButton3";
            this.ListStyletoolStripButton3.Size = new System.Drawing.Size(23, 25);
            this.ListStyletoolStripButton3.Text = "toolStripButton3";
            this.ListStyletoolStripButton3.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // MagazineStyletoolStripButton4
            // 
            this.MagazineStyletoolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MagazineStyletoolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("MagazineStyletoolStripButton4.Image")));
            this.MagazineStyletoolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MagazineStyletoolStripButton4.Name = "MagazineStyletoolStripButton4";
            this.MagazineStyletoolStripButton4.Size = new System.Drawing.Size(23, 25);
            this.MagazineStyletoolStripButton4.Text = "toolStripButton4";
            this.MagazineStyletoolStripButton4.Click += new System.EventHandler(this.magazineToolStripMenuItem_Click);
            // 
            // GridStyletoolStripButton5
            // 
            this.GridStyletoolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GridStyletoolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("GridStyletoolStripButton5.Image")));
            this.GridStyletoolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GridStyletoolStripButton5.Name = "GridStyletoolStripButton5";
            this.GridStyletoolStripButton5.Size = new System.Drawing.Size(23, 25);
            this.GridStyletoolStripButton5.Text = "toolStripButton5";
            this.GridStyletoolStripButton5.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
            // 
            // ZoomOutToolStripButton6
            // 
            this.ZoomOutToolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomOutToolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("ZoomOutToolStripButton6.Image")));
            this.ZoomOutToolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomOutToolStripButton6.Name = "ZoomOutToolStripButton6";
            this.ZoomOutToolStripButton6.Size = new System.Drawing.Size(23, 25);
            this.ZoomOutToolStripButton6.Text = "toolStripButton6";
            this.ZoomOutToolStripButton6.Click += new System.EventHandler(this.ZoomMinusToolStripButton6_Click);
            // 
            // ZoomInToolStripButton7
            // 
            this.ZoomInToolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ZoomInToolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("ZoomInToolStripButton7.Image")));
            this.ZoomInToolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomInToolStripButton7.Name = "ZoomInToolStripButton7";
            this.ZoomInToolStripButton7.Size = new System.Drawing.Size(23, 25);
            this.ZoomInToolStripButton7.Text = "toolStripButton7";
            this.ZoomInToolStripButton7.Click += new System.EventHandler(this.ZoomPlusToolStripButton7_Click);
            // 
            // ZoomToolStripComboBox1
            // 
            this.ZoomToolStripComboBox1.Items.AddRange(new object[] {
            "60%",
            "100%",
            "200%",
            "300%",
            "500%"});
            this.ZoomToolStripComboBox1.Name = "ZoomToolStripComboBox1";
            this.ZoomToolStripComboBox1.Size = new System.Drawing.Size(75, 28);
            this.ZoomToolStripComboBox1.TextChanged += new System.EventHandler(this.ZoomToolStripComboBox1_TextChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 28);
            // 
            // NowToolStripButton2
            // 
            this.NowToolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NowToolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("NowToolStripButton2.Image")));
            this.NowToolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NowToolStripButton2.Name = "NowToolStripButton2";
            this.NowToolStripButton2.Size = new System.Drawing.Size(23, 25);
            this.NowToolStripButton2.Text = "toolStripButton2";
            this.NowToolStripButton2.Click += new System.EventHandler(this.NowToolStripButton2_Click);
            // 
            // FindComboBox1
            // 
            this.FindComboBox1.Name = "FindComboBox1";
            this.FindComboBox1.Size = new System.Drawing.Size(92, 28);
            this.FindComboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindComboBox1_KeyDown);
            this.FindComboBox1.TextChanged += new System.EventHandler(this.FindComboBox1_TextChanged);
            this.FindComboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FindComboBox1_KeyPress);
            // 
            // FindSplitButton1
            // 
            this.FindSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FindSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findNextToolStripMenuItem,
            this.findFirstToolStripMenuItem,
            this.toolStripMenuItem3,
            this.matchCaseToolStripMenuItem});
            this.FindSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("FindSplitButton1.Image")));
            this.FindSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindSplitButton1.Name = "FindSplitButton1";
            this.FindSplitButton1.Size = new System.Drawing.Size(32, 25);
            this.FindSplitButton1.Text = "toolStripSplitButton1";
            this.FindSplitButton1.ButtonClick += new System.EventHandler(this.FindSplitButton1_ButtonClick);
            this.FindSplitButton1.DropDownOpening += new System.EventHandler(this.FindSplitButton1_DropDownOpening);
            // 
            // findNextToolStripMenuItem
            // 
            this.findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
            this.findNextToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.findNextToolStripMenuItem.Text = "Next";
            this.findNextToolStripMenuItem.Click += new System.EventHandler(this.FindSplitButton1_ButtonClick);
            // 
            // findFirstToolStripMenuItem
            // 
            this.findFirstToolStripMenuItem.Name = "findFirstToolStripMenuItem";
            this.findFirstToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.findFirstToolStripMenuItem.Text = "First";
            this.findFirstToolStripMenuItem.Click += new System.EventHandler(this.findFirstToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
            // 
            // matchCaseToolStripMenuItem
            // 
            this.matchCaseToolStripMenuItem.Name = "matchCaseToolStripMenuItem";
            this.matchCaseToolStripMenuItem.Size = new System.Drawing.Size(152, 24);
            this.matchCaseToolStripMenuItem.Text = "Match case";
            this.matchCaseToolStripMenuItem.Click += new System.EventHandler(this.matchCaseToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 28);
            // 
            // MarkForRecordtoolStripButton1
            // 
            this.MarkForRecordtoolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MarkForRecordtoolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("MarkForRecordtoolStripButton1.Image")));
            this.MarkForRecordtoolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MarkForRecordtoolStripButton1.Name = "MarkForRecordtoolStripButton1";
            this.MarkForRecordtoolStripButton1.Size = new System.Drawing.Size(23, 25);
            this.MarkForRecordtoolStripButton1.Text = "toolStripButton1";
            this.MarkForRecordtoolStripButton1.Click += new System.EventHandler(this.markForRecordToolStripMenuItem_Click);
            // 
            // MarkForRemindertoolStripButton2
            // 
            this.MarkForRemindertoolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MarkForRemindertoolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("MarkForRemindertoolStripButton2.Image")));
            this.MarkForRemindertoolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MarkForRemindertoolStripButton2.Name = "MarkForRemindertoolStripButton2";
            this.MarkForRemindertoolStripButton2.Size = new System.Drawing.Size(23, 25);
            this.MarkForRemindertoolStripButton2.Text = "toolStripButton2";
            this.MarkForRemindertoolStripButton2.Click += new System.EventHandler(this.markForReminderToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 28);
            // 
            // SchedulerToolStripButton3
            // 
            this.SchedulerToolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SchedulerToolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("SchedulerToolStripButton3.Image")));
            this.SchedulerToolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SchedulerToolStripButton3.Name = "SchedulerToolStripButton3";
            this.SchedulerToolStripButton3.Size = new System.Drawing.Size(23, 25);
            this.SchedulerToolStripButton3.Text = "toolStripButton3";
            this.SchedulerToolStripButton3.Click += new System.EventHandler(this.schedulerToolStripMenuItem_Click);
            // 
            // SettingsToolStripButton4
            // 
            this.SettingsToolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SettingsToolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("SettingsToolStripButton4.Image")));
            this.SettingsToolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SettingsToolStripButton4.Name = "SettingsToolStripButton4";
            this.SettingsToolStripButton4.Size = new System.Drawing.Size(23, 25);
            this.SettingsToolStripButton4.Text = "toolStripButton4";
            this.SettingsToolStripButton4.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exportDialog
            // 
            this.exportDialog.Filter = "XmlTV files (*.xml)|*.xml|Html files (*.htm*)|*.htm*|All Files (*.*)|*.*";
            // 
            // importDialog
            // 
            this.importDialog.DefaultExt = "*.xml";
            this.importDialog.Filter = "All supported files|*.xml;*.xmltv;*.zip;*.gz;*.ndx;*.pdt|XmlTV files(*.xml;*.xmltv)|*.xml;*.xmltv|Archive files(*.zip;*.gz)|*.zip;*.gz|JTV directory(any *.ndx;*.pdt file)|*.ndx;*.pdt|All Files|*.*";
            this.importDialog.FilterIndex = 0;
            // 
            // activityIndicatorImageList
            // 
            this.activityIndicatorImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("activityIndicatorImageList.ImageStream")));
            this.activityIndicatorImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.activityIndicatorImageList.Images.SetKeyName(0, "11.png");
            this.activityIndicatorImageList.Images.SetKeyName(1, "12.png");
            this.activityIndicatorImageList.Images.SetKeyName(2, "13.png");
            this.activityIndicatorImageList.Images.SetKeyName(3, "14.png");
            this.activityIndicatorImageList.Images.SetKeyName(4, "15.png");
            this.activityIndicatorImageList.Images.SetKeyName(5, "16.png");
            this.activityIndicatorImageList.Images.SetKeyName(6, "17.png");
            this.activityIndicatorImageList.Images.SetKeyName(7, "18.png");
            // 
            // activityTimer
            // 
            this.activityTimer.Tick += new System.EventHandler(this.activityTimer_Tick);
            // 
            // EventContextMenuStrip1
            // 
            this.EventContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playbackFromArchiveToolStripMenuItem,
            this.toolStripMenuItem12,
            this.EventCopyToClipboardToolStripMenuItem1,
            this.toolStripMenuItem10,
            this.EventMarkForRecordToolStripMenuItem1,
            this.EventMarkForReminderToolStripMenuItem1,
            this.CancelEventMarkToolStripMenuItem1});
            this.EventContextMenuStrip1.Name = "EventContextMenuStrip1";
            this.EventContextMenuStrip1.Size = new System.Drawing.Size(224, 136);
            this.EventContextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.EventContextMenuStrip1_Opening);
            // 
            // playbackFromArchiveToolStripMenuItem
            // 
            this.playbackFromArchiveToolStripMenuItem.Name = "playbackFromArchiveToolStripMenuItem";
            this.playbackFromArchiveToolStripMenuItem.Size = new System.Drawing.Size(223, 24);
            this.playbackFromArchiveToolStripMenuItem.Text = "Playback from archive";
            this.playbackFromArchiveToolStripMenuItem.Click += new System.EventHandler(this.playbackFromArchiveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(220, 6);
            // 
            // EventCopyToClipboardToolStripMenuItem1
            // 
            this.EventCopyToClipboardToolStripMenuItem1.Name = "EventCopyToClipboardToolStripMenuItem1";
            this.EventCopyToClipboardToolStripMenuItem1.Size = new System.Drawing.Size(223, 24);
            this.EventCopyToClipboardToolStripMenuItem1.Text = "Copy to Clipboard";
            this.EventCopyToClipboardToolStripMenuItem1.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(220, 6);
            // 
            // EventMarkForRecordToolStripMenuItem1
            // 
            this.EventMarkForRecordToolStripMenuItem1.Name = "EventMarkForRecordToolStripMenuItem1";
            this.EventMarkForRecordToolStripMenuItem1.Size = new System.Drawing.Size(223, 24);
            this.EventMarkForRecordToolStripMenuItem1.Text = "Mark for Record";
            this.EventMarkForRecordToolStripMenuItem1.Click += new System.EventHandler(this.markForRecordToolStripMenuItem_Click);
            // 
            // EventMarkForReminderToolStripMenuItem1
            // 
            this.EventMarkForReminderToolStripMenuItem1.Name = "EventMarkForReminderToolStripMenuItem1";
            this.EventMarkForReminderToolStripMenuItem1.Size = new System.Drawing.Size(223, 24);
            this.EventMarkForReminderToolStripMenuItem1.Text = "Mark for Reminder";
            this.EventMarkForReminderToolStripMenuItem1.Click += new System.EventHandler(this.markForReminderToolStripMenuItem_Click);
            // 
            // CancelEventMarkToolStripMenuItem1
            // 
            this.CancelEventMarkToolStripMenuItem1.Name = "CancelEventMarkToolStripMenuItem1";
            this.CancelEventMarkToolStripMenuItem1.Size = new System.Drawing.Size(223, 24);
            this.CancelEventMarkToolStripMenuItem1.Text = "Cancel of Mark";
            this.CancelEventMarkToolStripMenuItem1.Click += new System.EventHandler(this.CancelOfMarkToolStripMenuItem_Click);
            // 
            // EpgBackPanel
            // 
            this.EpgBackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EpgBackPanel.Location = new System.Drawing.Point(0, 56);
            this.EpgBackPanel.Margin = new System.Windows.Forms.Padding(2);
            this.EpgBackPanel.Name = "EpgBackPanel";
            this.EpgBackPanel.Size = new System.Drawing.Size(680, 390);
            this.EpgBackPanel.TabIndex = 3;
            // 
            // ListTypesImageList1
            // 
            this.ListTypesImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ListTypesImageList1.ImageStream")));
            this.ListTypesImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ListTypesImageList1.Images.SetKeyName(0, "1327685655_application_side_list.png");
            this.ListTypesImageList1.Images.SetKeyName(1, "1327685627_folder.png");
            this.ListTypesImageList1.Images.SetKeyName(2, "1327685175_text_align_left.png");
            this.ListTypesImageList1.Images.SetKeyName(3, "sel_1327685655_application_side_list.png");
            this.ListTypesImageList1.Images.SetKeyName(4, "sel_1327685627_folder.png");
            this.ListTypesImageList1.Images.SetKeyName(5, "sel_1327685175_text_align_left.png");
            // 
            // BaseEpgForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 472);
            this.Controls.Add(this.EpgBackPanel);
            this.Controls.Add(this.ToolBarToolStrip1);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.MainMenuStrip1);
            this.MainMenuStrip = this.MainMenuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "BaseEpgForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BaseEpgForm";
            this.Load += new System.EventHandler(this.BaseEpgForm_Load);
            this.Shown += new System.EventHandler(this.BaseEpgForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BaseEpgForm_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BaseEpgForm_FormClosed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.BaseEpgForm_DragEnter);
            this.MainMenuStrip1.ResumeLayout(false);
            this.MainMenuStrip1.PerformLayout();
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.ToolBarToolStrip1.ResumeLayout(false);
            this.ToolBarToolStrip1.PerformLayout();
            this.EventContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        #endregion

        }

    }
