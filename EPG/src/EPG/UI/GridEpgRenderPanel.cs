/*
 * Draws a scrollable programme-guide grid. A time ruler runs across the top, channel names run
 * down the left, and each channel has one row of event rectangles, with scheduled recordings and
 * reminders tinted in. Rows are built through a channel-list helper that calls back into this
 * panel to size each row, and NormalizeRows then gives them a common height. Each paint runs a
 * chain of cached stages: rows, time bounds, scroll bars, area rectangles and schedule rectangles.
 * A stage is skipped until InvalidateDrawData clears its flag, and most of this work holds a lock
 * on the storage object. The selection is one long id that packs a row index and an event index;
 * mouse, keyboard, Goto and painting all share it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using EPG.Data;

using BaseTypes;
using Tools;
using ProgDVB;
using CrossPlatformCpp;
using EPG.UIForms;


namespace EPG.UI {
  public class GridEpgRenderPanel : IPDev.Skins.SkinUserControl {
    /// <summary>
    /// Language passed to caption and content lookups when rows are sized and events are painted.
    /// RefreshAfterLaguageChanged replaces it and repaints.
    /// </summary>
    BaseTypes.LanguageID m_CopyOfDefaultLanguageID;
    #region Construction/destruction   

    /// <summary>
    /// InitializeComponent must run first, because the setters below touch designer controls: the
    /// indent panels and the image list read by the TelecastFont setter. Most setters also create
    /// the brushes, pens and cached font heights that painting reads later.
    /// </summary>
    public GridEpgRenderPanel() {
      // event setting
      this.InitializeComponent();

      base.SuspendLayout();

      //SESSION : default layout
      #region default
      //scaling
      try {
      if (vScrollBarIndentPanel != null) {
        // The ruler height scales with a UI factor read from the options object. If reading it
        // throws, the exception is swallowed and the ruler keeps its previous height.
        TimeScaleHeight = (int)(40 * MeldaTraNet.CMyOptions._m.UI.m_ScaleF);
      }
      } catch {
      }
      // Scale2 is pixels per five minutes, so 5 gives 60 pixels per hour.
      TimeScaleScale2 = 5; //defoult ();
      this.BackColor = Color.White;
      BorderStyle = BorderStyle.Fixed3D;
      ChNamesBackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
      ChNamesCurrentBackColor = Color.FromArgb(0xE0, 0xE0, 0xE0);
      ChNamesCurrentForegroundColor = Color.Blue;
      ChNamesFont = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
      ChNamesForegroundColor = Color.Black;
      // The setter also sizes the indent panel to the left of the horizontal scroll bar, so the
      // bar starts under the events area rather than under the names.
      ChNamesWidth = 100;
      TelecastActiveBackColor = Color.FromArgb(0xC0, 0xC0, 0xFF);
      TelecastActiveForegroundColor = Color.Black;
      TelecastActiveRecordBackColor = Color.FromArgb(0xFF, 0xC0, 0xC0);
      TelecastActiveRecordForegroundColor = Color.Black;
      TelecastBackColor = Color.FromArgb(0xE0, 0xE0, 0xFF);
      TelecastContentBackColor = Color.AntiqueWhite;
      TelecastContentTextColor = Color.DodgerBlue;
      TelecastFont = new Font("Arial", 8, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
      TelecastForegroundColor = Color.Black;
      TelecastLineColor = Color.FromArgb(0xFF, 0xE0, 0xC0);
      TelecastRecordBackColor = Color.FromArgb(0xFF, 0xE0, 0xE0);
      TelecastRecordForegroundColor = Color.Black;
      TelecastSelectedBackColor = Color.FromArgb(0x80, 0x80, 0xFF);
      TelecastSelectedForegroundColor = Color.White;
      TelecastSelectedRecordBackColor = Color.FromArgb(0xFF, 0x80, 0x80);
      TelecastSelectedRecordForegroundColor = Color.White;
      TelecastSpaceColor = Color.OldLace;
      TimeScaleBackColor = Color.White;
      TimeScaleCurTimeLineColor = Color.Red;
      TimeScaleDateFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
      TimeScaleFont = new Font("Microsoft Sans Serif", 8F);
      TimeScaleForegroundColor = Color.Black;
      TimeScaleLineColor = Color.Silver;

      //SCHEDULER functions
      TelecastReminderBackColor = Color.FromArgb(0xE0, 0xFF, 0xE0);
      TelecastReminderForegroundColor = Color.Black;
      TelecastActiveReminderBackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
      TelecastActiveReminderForegroundColor = Color.Black;
      TelecastSelectedReminderBackColor = Color.FromArgb(0x80, 0xFF, 0x80);
      TelecastSelectedReminderForegroundColor = Color.White;

      //bounds definition
      DateTime now = ChannelTime.UtcNow();
      // Until any event arrives, the time axis spans the current UTC day from midnight.
      // RefreshDataBounds replaces these values only when some timeline has an event.
      m_data.MinTime = new DateTime(now.Year, now.Month, now.Day);
      m_data.MaxTime = m_data.MinTime.AddDays(1);


      // ChannelList builds GridRowData rows through this helper, which forwards each creation to
      // this panel's ICreateEPGDispChannelBase_Create.
      m_CreateEPGDispChannelBaseHelper = new CreateEPGDispChannelBaseHelper(this);
      ChannelList = new EpgChannelListHelper<GridRowData, List<GridRowData>>(m_CreateEPGDispChannelBaseHelper, true);
      base.ResumeLayout();

      #endregion
    }

    /// <summary>
    /// Packed selection id: the row index sits in the upper 32 bits and the event index in the
    /// lower 32 bits (see EncodeId). -1 means nothing is selected. It is kept in step with
    /// m_selectedRow and m_selectedTelecast.
    /// </summary>
    protected long m_selectedId = -1;
    #endregion  Construction/destruction


    // prepare render
    public void Init(GridEpgRender pr, EPGChannelListHelperParams p, IEpgRenderBackAPI EpgRenderBack) {
      // Must run before the panel shows data. It stores the storage, list parameters and callback
      // interface, then builds rows, bounds, scroll bars and rectangles under the storage lock, or
      // unlocked when there is no storage. Any exception is swallowed, in which case the context
      // menu and the half-second current-time timer may not be set up.
      ParentRender = pr;

      EpgStorage = p.Storage;
      EPGChannelListHelperParams = p;
      EpgRenderBackAPI = EpgRenderBack;

      try {
        if (EpgStorage != null) {
          lock (EpgStorage) {
            InitHelper();
          }
        } else {
          InitHelper();
        }
        ContextMenuStrip = ParentRender.EventContextMenu;
        curTimeTimer.Start();
      } catch (Exception) {
      }
    }


    //dispose render
    public void DestoryAllGdiResources() {
      // Frees the back buffer and the two content-strip brushes. The next double-buffered paint
      // recreates the bitmap, but the brushes come back only when TelecastContentBackColor or
      // TelecastContentTextColor is set again.
      if (m_bufferBitmap != null) {
        m_bufferBitmap.Dispose();
        m_bufferBitmap = null;
      }
      if (m_telecastContentBackBrush != null) {
        m_telecastContentBackBrush.Dispose();
      }
        m_telecastContentBackBrush = null;
      if (m_telecastContentTextBrush != null) {
        m_telecastContentTextBrush.Dispose();
      }
        m_telecastContentTextBrush = null;
    }

    // find event by
    public bool Find(string text, bool ignoreCase, EpgChannel channel, DateTime utcLastTime, out ChannelID resultID, out DateTime resultTime, LanguageID lngID) {
      // Delegates the search to the channel list while holding the same storage lock that the
      // other timeline readers in this panel take.
      lock (EpgStorage) {
        return ChannelList.Find(text, ignoreCase, channel, utcLastTime, out resultID, out resultTime, lngID);
      }
    }

    // go to event (channel;timeutc)
    public void Goto(ChannelID id, DateTime time) {
      lock (EpgStorage) {
        // Rows, bounds and scroll ranges are brought up to date first, because the row lookup and
        // EnsureVisible below read row positions and scroll bar maximums.
        RefreshRowData();
        RefreshDataBounds();
        RefreshScrollBars();

        bool goto_result = false;

        // ensure row exists
        GridRowData row = ChannelList.GetByEpgChannelID(id);
        // When no row matches the id and nothing is selected, this falls back to the first row
        // that has a channel. When a selection already exists, a missing row leaves it untouched.
        if (row == null && SelectedId < 0) {
          //if cannel not found - go to first channel

          for (int i = 0; i < ChannelList.Channels.Count; i++) {
            if (ChannelList.Channels[i].Channel != null) {
              row = ChannelList.Channels[i];
              break;
            }
          }
        }

        if (row != null) {
          // The channel returns an event index for the requested time. A negative result means no
          // event is usable, and that case is handled below.
          int selectedTelecastIndex = row.Channel.unsafeFindFirstGoodEvent(time);
          if (selectedTelecastIndex >= 0) {
            goto_result = true;
            int channelIndex = ChannelList.Channels.IndexOf(row);
            // Example: row 2 and event 5 pack to (2 << 32) | 5 = 8589934597. The SelectedId setter
            // resolves the id to the row and event objects.
            SelectedId = EncodeId(channelIndex, selectedTelecastIndex);
            EnsureVisible(SelectedId, true);
            ParentRender.RaiseSelectionChangedEvent(GetCurrentEpgEvent());
          }
        }

        //show empty panel if reference not found; a selection kept above stays
        if (!goto_result && row != null) {
          // The selection-changed event fires only when a selection actually existed and is being
          // cleared, so repeated failed Gotos raise nothing.
          bool send_event = SelectedId != -1;
          SelectedId = -1;
          if (send_event)
            ParentRender.RaiseSelectionChangedEvent(GetCurrentEpgEvent());
        }
      }
    }

    // language has changed - use new language
    public void RefreshAfterLaguageChanged(BaseTypes.LanguageID id) {
      // Refresh marks the whole list for rebuilding and repaints, so text drawn afterwards uses
      // the new language.
      m_CopyOfDefaultLanguageID = id;
      this.Refresh();
    }

    //set zoom of events
    public void SetZoom(int pesent) {
      // The percent is divided by ten to get pixels per five minutes. 100 gives 10 (120 pixels per
      // hour), 50 gives 5, and anything under 10 gives 0, which falls back to 5. The event font
      // grows in steps: 7 pt up to 60, 8 pt above 60, 9 pt above 100, 9.5 pt above 200 and 10.5 pt
      // above 300.
      TimeScaleScale2 = pesent/10;
      if (TimeScaleScale2 <= 0) TimeScaleScale2 = 5;
      float fontsize=7f;
      if (pesent > 60)
        fontsize = 8f;
      if (pesent > 100)
        fontsize = 9f;
      if (pesent > 200)
        fontsize = 9.5f;
      if (pesent > 300)
        fontsize = 10.5f;
      Font new_font = new Font(TelecastFont.FontFamily, fontsize, TelecastFont.Style);
      TelecastFont = new_font;
      // Resetting the cached four-line height to -1 makes the next row creation measure it again
      // with the new font.
      m_rowEventStripHeightCash = -1;

      // base.Refresh paints at once, which recomputes rows, bounds and scroll ranges, so
      // EnsureVisible below measures against the new scale.
      this.Refresh();
      EnsureVisible(m_selectedId, false);
    }

    // get current event
    public EpgChannel GetCurrentEpgChannel() {
      // Returns the channel of the selected row, or null when nothing is selected.
      if (m_selectedRow == null) {
        return null;
      }
      else {
        return m_selectedRow.Channel;
      }
    }

    public EpgEvent GetCurrentEpgEvent() {
      // Returns the event cached when the selection was last set. It is null when there is no
      // selection.
      return m_selectedTelecast;
    }

    public void UpdateChannelList(EPGChannelListHelperParams p) {
      // Only records the new parameters and flags a full rebuild. The rows are rebuilt on the next
      // paint, which the Invalidate call requests.
      EPGChannelListHelperParams = p;
      EpgStorage = p.Storage;
      m_ChannelListNeedReset = true;
      InvalidateDrawData();
      this.Invalidate();
    }

    public void SendKey(Keys keyData, ref bool request_close) {
      // Return asks the caller to close. If a channel and an event are selected, it also switches
      // to that channel, passing the event's start time only when the archive check says the event
      // is in the archive and DateTime.MinValue otherwise. Other keys go through ProcessDialogKey,
      // so arrow keys move the selection.
      request_close = false;
      if (keyData == Keys.Return) {
        request_close = true;
        if (this.GetCurrentEpgChannel() != null) {
          this.EpgRenderBackAPI.IEpgRenderBackAPI_GetCurrentChannel();
          EpgChannel ech = this.GetCurrentEpgChannel();
          EpgEvent eev = this.GetCurrentEpgEvent();
          if (ech != null && eev != null) {
            DateTime t = 
              CommonFunctions.IsInArchive(EpgRenderBackAPI, ech.OrigenalChannel.m_ID, eev) ?
                eev.UtcTime : DateTime.MinValue;
            this.EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(
              this.GetCurrentEpgChannel().OrigenalChannel.m_ID, t
            );
          }
        }
          
        request_close = true;
        return;
      }
      ProcessDialogKey(keyData);
    }

    internal List<EpgChannel> GetEpgChannelList()
    {
        return ChannelList.GetChannelDataList();
    }

    #region render parameters
    //text transform parameters
    //--content rectangle
    public Color TelecastContentBackColor {
      // The brush is recreated on every change and the old one is disposed. Painting uses the
      // brush, not the colour field.
      get { return m_telecastContentBackColor; }
      set {
        m_telecastContentBackColor = value;
        if (m_telecastContentBackBrush != null)
          m_telecastContentBackBrush.Dispose();
        m_telecastContentBackBrush = new SolidBrush(m_telecastContentBackColor);
      }
    }

    public Color TelecastContentTextColor {
      get { return m_telecastContentTextColor; }
      set {
        m_telecastContentTextColor = value;
        if (m_telecastContentTextBrush != null)
          m_telecastContentTextBrush.Dispose();
        m_telecastContentTextBrush = new SolidBrush(m_telecastContentTextColor);
      }
    }
    //--end

    //telecast parameters
    public Font TelecastFont {
      // m_Telecasts is a struct field, so each SetFont call changes the nested TextRectData where
      // it is stored; working on a copy would lose the change. All nine styles get the same font.
      // The content strip becomes the taller of the font and the lock image plus 4 pixels, rows
      // are flagged for renormalizing, and the cached four-line height is reset.
      get { return m_Telecasts.Normal.Font; }
      set {
        m_Telecasts.Normal.SetFont(value);
        m_Telecasts.ActiveNormal.SetFont(value);

        m_Telecasts.Record.SetFont(value);
        m_Telecasts.Reminder.SetFont(value);

        m_Telecasts.ActiveRecord.SetFont(value);
        m_Telecasts.ActiveReminder.SetFont(value);

        m_Telecasts.Selected.SetFont(value);
        m_Telecasts.SelectedRecord.SetFont(value);
        m_Telecasts.SelectedReminder.SetFont(value);

        m_rowEventStripHeightCash = -1;
        m_rowContextStripHeight = Math.Max(value.Height, telecastImages.ImageSize.Height) + 4;
        m_rowsNormalizationRequired = true;
        InvalidateDrawData();
      }
    }

    public Color TelecastBackColor {
      // Only the Normal style changes here; the Active, Record, Reminder and Selected variants
      // each have their own setter. Every colour setter calls InvalidateDrawData, so the next
      // paint recomputes every cached stage, not just the colours.
      get { return m_Telecasts.Normal.BackColor; }
      set {
        m_Telecasts.Normal.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastForegroundColor {
      get { return m_Telecasts.Normal.ForegroundColor; }
      set {
        m_Telecasts.Normal.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveBackColor {
      get { return m_Telecasts.ActiveNormal.BackColor; }
      set {
        m_Telecasts.ActiveNormal.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveForegroundColor {
      get { return m_Telecasts.ActiveNormal.ForegroundColor; }
      set {
        m_Telecasts.ActiveNormal.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastRecordBackColor {
      get { return m_Telecasts.Record.BackColor; }
      set {
        m_Telecasts.Record.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastRecordForegroundColor {
      get { return m_Telecasts.Record.ForegroundColor; }
      set {
        m_Telecasts.Record.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveRecordBackColor {
      get { return m_Telecasts.ActiveRecord.BackColor; }
      set {
        m_Telecasts.ActiveRecord.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveRecordForegroundColor {
      get { return m_Telecasts.ActiveRecord.ForegroundColor; }
      set {
        m_Telecasts.ActiveRecord.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    //SCHEDULER Reminder
    public Color TelecastReminderBackColor {
      get { return m_Telecasts.Reminder.BackColor; }
      set {
        m_Telecasts.Reminder.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastReminderForegroundColor {
      get { return m_Telecasts.Reminder.ForegroundColor; }
      set {
        m_Telecasts.Reminder.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveReminderBackColor {
      get { return m_Telecasts.ActiveReminder.BackColor; }
      set {
        m_Telecasts.ActiveReminder.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastActiveReminderForegroundColor {
      get { return m_Telecasts.ActiveReminder.ForegroundColor; }
      set {
        m_Telecasts.ActiveReminder.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }
    //SCHEDULER Reminder end

    public Color TelecastSelectedBackColor {
      get { return m_Telecasts.Selected.BackColor; }
      set {
        m_Telecasts.Selected.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastSelectedForegroundColor {
      get { return m_Telecasts.Selected.ForegroundColor; }
      set {
        m_Telecasts.Selected.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastSelectedRecordBackColor {
      get { return m_Telecasts.SelectedRecord.BackColor; }
      set {
        m_Telecasts.SelectedRecord.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastSelectedRecordForegroundColor {
      get { return m_Telecasts.SelectedRecord.ForegroundColor; }
      set {
        m_Telecasts.SelectedRecord.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }

    //SCHEDULER Reminder
    public Color TelecastSelectedReminderBackColor {
      get { return m_Telecasts.SelectedReminder.BackColor; }
      set {
        m_Telecasts.SelectedReminder.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastSelectedReminderForegroundColor {
      get { return m_Telecasts.SelectedReminder.ForegroundColor; }
      set {
        m_Telecasts.SelectedReminder.SetForegroundColor(value);
        InvalidateDrawData();
      }
    }
    //SCHEDULER Reminder end

    public Color TelecastSpaceColor {
      // This brush fills each row behind its events and the empty area below the last row.
      get { return m_Telecasts.SpaceColor; }
      set {
        m_Telecasts.SpaceColor = value;
        m_Telecasts.SpaceBrush = new SolidBrush(value);
        InvalidateDrawData();
      }
    }

    public Color TelecastLineColor {
      get { return m_Telecasts.LineColor; }
      set {
        m_Telecasts.LineColor = value;
        // Pen for the line along the bottom of every row. Its width is also subtracted from the
        // event rectangle height so the line stays visible.
        m_Telecasts.LinePen = new Pen(value);
        InvalidateDrawData();
      }
    }

    //time scale parameters
    public int TimeScaleHeight {
      get { return m_TimeScaleRuler.Height; }
      set {
        // The indent panel above the vertical scroll bar takes the ruler height, so the bar begins
        // below the ruler.
        m_TimeScaleRuler.Height = value;
        this.vScrollBarIndentPanel.Height = m_TimeScaleRuler.Height;
        InvalidateDrawData();
      }
    }

    public int TimeScaleScale2 {
      get { return m_TimeScaleRuler.Scale2; }
      set {
        // Values of zero or less become 1, which keeps XToDateTime from dividing by zero.
        m_TimeScaleRuler.Scale2 = value;
        if (m_TimeScaleRuler.Scale2 <= 0) m_TimeScaleRuler.Scale2 = 1; //value validation
        InvalidateDrawData();
      }
    }

    public Font TimeScaleFont {
      get { return m_TimeScaleRuler.Font; }
      set {
        m_TimeScaleRuler.Font = value;
        InvalidateDrawData();
      }
    }

    public Font TimeScaleDateFont {
      get { return m_TimeScaleRuler.DateFont; }
      set {
        m_TimeScaleRuler.DateFont = value;
        InvalidateDrawData();
      }
    }

    public Color TimeScaleBackColor {
      get { return m_TimeScaleRuler.BackColor; }
      set {
        m_TimeScaleRuler.BackColor = value;
        // The back pen is drawn along each hour tick behind its label in PaintTimeScaleRuler. The
        // indent panel takes the same colour so the corner above the vertical bar matches.
        m_TimeScaleRuler.BackPen = new Pen(m_TimeScaleRuler.BackColor, 1);
        m_TimeScaleRuler.BackBrush = new SolidBrush(m_TimeScaleRuler.BackColor);
        this.vScrollBarIndentPanel.BackColor = value;
        InvalidateDrawData();
      }
    }

    public Color TimeScaleForegroundColor {
      get { return m_TimeScaleRuler.ForegroundColor; }
      set {
        m_TimeScaleRuler.ForegroundColor = value;
        m_TimeScaleRuler.ForegroundPen = new Pen(m_TimeScaleRuler.ForegroundColor, 1);
        m_TimeScaleRuler.ForegroundBrush = new SolidBrush(m_TimeScaleRuler.ForegroundColor);
        InvalidateDrawData();
      }
    }

    public Color TimeScaleLineColor {
      get { return m_TimeScaleRuler.LineColor; }
      set {
        m_TimeScaleRuler.LineColor = value;
        m_TimeScaleRuler.LinePen = new Pen(value);
        InvalidateDrawData();
      }
    }

    public Color TimeScaleCurTimeLineColor {
      get { return m_TimeScaleRuler.CurTimeLineColor; }
      set {
        m_TimeScaleRuler.CurTimeLineColor = value;
        // The current-time marker is three pixels wide and drawn through the ruler.
        m_TimeScaleRuler.CurTimeLinePen = new Pen(value, 3);
        InvalidateDrawData();
      }
    }

    //channel names parameters
    public int ChNamesWidth {
      get { return m_ChannelNames.Width; }
      set {
        // Every time-to-pixel conversion adds or subtracts this width, so changing it shifts the
        // whole events area.
        m_ChannelNames.Width = value;
        this.hScrollBarIndentPanel.Width = value;
        InvalidateDrawData();
      }
    }

    public Font ChNamesFont {
      get { return m_ChannelNames.RectData.Font; }
      set {
        // Both name styles share the font, and the header font is a new Font built from it. The
        // header strip height is four thirds of the font height plus 4, in integer arithmetic: a
        // 15-pixel font gives 15*4/3 + 4 = 24.
        m_ChannelNames.RectData.SetFont(value);
        m_ChannelNames.CurrentRectData.SetFont(value);
        m_ChannelNames.HeaderFont = new Font(value.FontFamily, value.Size, value.Style);
        m_rowHeaderHeight = value.Height*4/3 + 4; //changed to 1.3 coeff
        m_rowsNormalizationRequired = true;
        InvalidateDrawData();
      }
    }

    public Color ChNamesBackColor {
      get { return m_ChannelNames.RectData.BackColor; }
      set {
        m_ChannelNames.RectData.SetBackColor(value);
        this.hScrollBarIndentPanel.BackColor = value;
        InvalidateDrawData();
      }
    }

    public Color ChNamesForegroundColor {
      get { return m_ChannelNames.RectData.ForegroundColor; }
      set {
        m_ChannelNames.RectData.ForegroundColor = value;
        m_ChannelNames.RectData.ForegroundBrush = new SolidBrush(value);
        InvalidateDrawData();
      }
    }

    public Color ChNamesCurrentBackColor {
      get { return m_ChannelNames.CurrentRectData.BackColor; }
      set {
        m_ChannelNames.CurrentRectData.SetBackColor(value);
        InvalidateDrawData();
      }
    }

    public Color ChNamesCurrentForegroundColor {
      get { return m_ChannelNames.CurrentRectData.ForegroundColor; }
      set {
        m_ChannelNames.CurrentRectData.ForegroundColor = value;
        m_ChannelNames.CurrentRectData.ForegroundBrush = new SolidBrush(value);
        InvalidateDrawData();
      }
    }
    #endregion

    public long SelectedId {
      get { return m_selectedId; }
      // Setting resolves the id through GetTelecast. An id that does not decode to an existing
      // event becomes -1, with both cached objects null. Exceptions are swallowed. This setter
      // does not raise the selection-changed event; callers do that.
      set {
        try {
          m_selectedId = GetTelecast(value, out m_selectedRow, out m_selectedTelecast) ? value : -1;
          base.Invalidate();
        } catch (Exception) {
        }
      }
    }

    void InitHelper() {
      // The same stage chain OnPaintHelper runs, in dependency order, but without painting.
      RefreshRowData();
      RefreshDataBounds();
      RefreshScrollBars();
      RefreshRectangles();
      RefreshRecordRectangles();
    }

    // Ensures that telecast id is visible
    public void EnsureVisible(long Id, bool in_center) {
      // The rectangle is in client coordinates: x from DateTimeToX already includes the names
      // column and the horizontal scroll, and y adds the ruler height and subtracts the vertical
      // scroll. Any overshoot past the events area becomes a scroll delta. For an event wider or
      // taller than the view, the left and top checks run last and win, so its start stays
      // visible.
      GridRowData row;
      EpgEvent t;
      if (GetTelecast(Id, out row, out t)) {
        int x = DateTimeToX(t.UtcTime);
        int dx = TimeSpanToDX(t.Duration);
        Rectangle r = new Rectangle(x, m_TimeScaleRuler.Height + row.Y - m_scrollPos.Y, dx, row.Height);

        int inc_x = 0;
        int inc_y = 0;

        if (r.Right > m_rects.Telecasts.Right) {
          inc_x = r.Right - m_rects.Telecasts.Right;
        }
        if (r.Left < m_rects.Telecasts.Left) {
          inc_x = r.Left - m_rects.Telecasts.Left;
        }
        if (r.Bottom > m_rects.Telecasts.Bottom) {
          inc_y = r.Bottom - m_rects.Telecasts.Bottom;
        }
        if (r.Top < m_rects.Telecasts.Top) {
          inc_y = r.Top - m_rects.Telecasts.Top;
        }
        if (inc_x != 0 || inc_y != 0) {
          int xx = hScrollBar.Value + inc_x;
          int yy = vScrollBar.Value + inc_y;

          // When centring, half a view width or height is added to the new scroll value if the
          // event's x or row Y lies more than half a view beyond it.
          if (in_center) {
            int width = this.ClientSize.Width - m_ChannelNames.Width - vScrollBar.Width;
            int height = this.ClientSize.Height - m_TimeScaleRuler.Height - hScrollBar.Height;
            if (x > (width / 2) + xx)
              xx += (width / 2);
            if (row.Y > (height / 2) + yy)
              yy += (height / 2);
          }

          // New values are capped so that the event still fits before the scroll maximum, then
          // floored at 0. RefreshScrollPos repaints only if the position really changed.
          if (xx > (hScrollBar.Maximum - dx + 1)) {
            xx = hScrollBar.Maximum - dx + 1;
          }
          if (yy > (vScrollBar.Maximum - row.Height + 1)) {
            yy = vScrollBar.Maximum - row.Height + 1;
          }
          if (xx < 0) {
            xx = 0;
          }
          if (yy < 0) {
            yy = 0;
          }
          hScrollBar.Value = xx; vScrollBar.Value = yy;
          RefreshScrollPos();
        }
      }
    }

    #region drawings

    protected override void OnPaint(PaintEventArgs e) {
        // Painting reads the timelines, so it holds the storage lock when storage exists; the
        // init, size-change and hidden-timer paths take the same lock.
        if (EpgStorage != null)
        {
            lock (EpgStorage)
            {
                OnPaintHelper(e);
            }
        }
        else
        {
            OnPaintHelper(e);
        }
    }

    protected enum WM : int
    {
        WM_NULL = 0x0000,
        WM_ERASEBKGND = 0x0014,
    }

    override protected void  WndProc(ref Message msg)
    {
        // The background-erase message becomes a no-op, so Windows does not clear the control
        // before OnPaint, which fills every area itself.
        if (msg.Msg == (int)WM.WM_ERASEBKGND)
        {
            msg.Msg = (int)WM.WM_NULL;
        }

        base.WndProc(ref msg);
    }

    public override void Refresh() {
      // Unlike Invalidate, this forces a full rebuild of the row list from storage on the paint
      // that base.Refresh triggers.
      m_ChannelListNeedReset = true;
      InvalidateDrawData();
      base.Refresh();
    }


    void SizeChangedHelper() {
      // With no events at all, the time span is stretched to cover the visible events width. For
      // example, 600 pixels at Scale2 5 gives 600 * 5 min / 5 = 10 hours after MinTime.
      if (!m_telecastInfoPresent) {
        m_data.MaxTime = m_data.MinTime + DXToTimeSpan(this.ClientSize.Width - m_ChannelNames.Width);
      }
      // The flags are cleared before the refresh so the scroll bars and rectangles are recomputed
      // for the new size now. They are cleared again afterwards so the next paint recomputes them
      // together with anything else that changed.
      m_scrollBarsCalculated = false;
      m_rectanglesCalculated = false;
      RefreshScrollBars();
      RefreshRectangles();
      m_scrollBarsCalculated = false;
      m_rectanglesCalculated = false;
    }

    private void EpgTable_SizeChanged(object sender, EventArgs e) {
      // A zero width or height is ignored, so no layout is computed for an empty client area.
      if (this.Width > 0 && this.Height > 0) {
        if (EpgStorage != null) {
          lock (EpgStorage) {
            SizeChangedHelper();
          }
        } else {
          SizeChangedHelper();
        }
      }
    }

    private void hScrollBar_Scroll(object sender, ScrollEventArgs e) {
      // Uses the event's NewValue for the bar being moved and the current Value of the other bar.
      RefreshScrollPos(e.NewValue, vScrollBar.Value);
    }

    private void vScrollBar_Scroll(object sender, ScrollEventArgs e) {
      RefreshScrollPos(hScrollBar.Value, e.NewValue);
    }

    #endregion drawings
    #region events handlers
    public void ProcessChannelChange() {
      // Same effect as UpdateChannelList without new parameters: a full row rebuild on the next
      // paint.
      m_ChannelListNeedReset = true;
      InvalidateDrawData();
      this.Invalidate();
    }

    private delegate void ProcessChannelChangeDelegate();
    protected void OnChannelChangedEvent(EpgDataStorage storage, EpgChannelChangedEventArgs args) {
      ProcessChannelChange();
      return;
    }

    public void OnSchedulerListChanged(object sender, EventArgs e) {
      // Only the schedule rectangles are recomputed; rows, bounds and scroll state stay cached.
      m_recordRectanglesCalculated = false;
      this.Invalidate();
    }

    #endregion handlers

    #region mouse events handlers
    private void toolTipTimer_Tick(object sender, EventArgs e) {
      // Fires once after the mouse has rested for the timer interval, and OnMouseMove restarts it.
      // Over an event it shows the event text with the event name as title. Over the names column
      // it shows the full channel caption with an empty title.
      this.toolTipTimer.Stop();

      EpgEvent t = GetTelecastOnPoint(this.m_MouseX, this.m_MouseY);
      string eventName = null;
      string eventToolTip = null;
      if (t != null) {
        eventToolTip = ParentRender.GetEventText(t, out eventName, true);
      } else {
        if (m_MouseX < m_ChannelNames.Width) {
          int r = GetRowOnPoint(this.m_MouseX, this.m_MouseY);
          if (r >= 0) {
            GridRowData row = this.ChannelList.Channels[r];
            eventName = "";
            eventToolTip = row.Channel.OrigenalChannel.m_Caption;
          }
        }
      }

      if (eventName != null || eventToolTip != null) {
        // An inactive tooltip is first shown empty and switched on, then shown again with the real
        // text below.
        if (!this.toolTip.Active) {
          this.toolTip.IsBalloon = false;
          this.toolTip.Show(string.Empty, this, this.m_MouseX, this.m_MouseY);
          this.toolTip.Active = true;
        }
        this.toolTip.ToolTipTitle = eventName;
        this.toolTip.IsBalloon = false;
        this.toolTip.Show(eventToolTip, this, this.m_MouseX, this.m_MouseY);
      }
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      // Only real movement hides the tooltip and restarts the delay, so repeated move messages at
      // the same point leave a visible tooltip in place.
      if (e.X != this.m_MouseX || e.Y != this.m_MouseY) {
        this.toolTipTimer.Stop();
        this.toolTip.Hide(this);
        this.toolTip.IsBalloon = false;
        this.m_MouseX = e.X;
        this.m_MouseY = e.Y;
        this.toolTipTimer.Start();
      }

      base.OnMouseMove(e);
    }

    protected override void OnMouseLeave(EventArgs e) {
      this.toolTipTimer.Stop();
      base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      // A click selects whatever event lies under the cursor, so a click on empty space or on the
      // names column sets -1 and clears the selection; GetTelecast then nulls the cached objects.
      // The selection-changed event fires only when the id changes.
      long OldId = m_selectedId;
      m_selectedId = GetTelecastIdOnPoint(e.X, e.Y);
      if (m_selectedId != OldId) {
        GetTelecast(m_selectedId, out m_selectedRow, out m_selectedTelecast);
        base.Invalidate();
        ParentRender.RaiseSelectionChangedEvent(GetCurrentEpgEvent());
      }
      
      if (e.Button == MouseButtons.Right) {
        m_MouseX = e.X;
        m_MouseY = e.Y;
      }

      base.OnMouseDown(e);
    }

    protected override void OnMouseWheel(MouseEventArgs e) {
      // The wheel delta is subtracted directly as pixels: one notch up (+120) scrolls up 120
      // pixels. The result is clamped to the bar's Minimum and Maximum.
      int NewVal = vScrollBar.Value - e.Delta;
      if (NewVal < vScrollBar.Minimum) {
        NewVal = vScrollBar.Minimum;
      }
      if (NewVal > vScrollBar.Maximum) {
        NewVal = vScrollBar.Maximum;
      }
      vScrollBar.Value = NewVal;
      RefreshScrollPos(hScrollBar.Value, NewVal);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e) {
      // Acts only inside the names column and only when scheduler functions are on. It switches to
      // that row's channel with DateTime.MinValue as the time.
      if (e.X < this.m_ChannelNames.Width && (ParentRender.SchedulerFunctions)) {
        int r = GetRowOnPoint(e.X, e.Y);
        if (r >= 0) {
          GridRowData row = this.ChannelList.Channels[r];
          this.EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(row.Channel.OrigenalChannel.m_ID, DateTime.MinValue);
        }
      }
    }

    private void curTimeTimer_Tick(object sender, EventArgs e) {
      // Runs every half second (interval set in InitializeComponent). A visible panel repaints, so
      // the current-time line and the active-event colouring follow the clock.
      if (this.Visible) {
        this.Invalidate();
      } else if (EpgStorage != null) {
        // While the panel is hidden, pending row updates are applied under the storage lock
        // without any repaint. With no storage there is nothing to apply.
        lock (EpgStorage) {
          RefreshRowData();
        }
      }
    }

    public void OnArrowKey(Keys keyData) {
      // chi is the row index and tti the event index within that row's timeline. When the current
      // id does not decode, the start point is the first event of the storage's current channel,
      // or else the first event of the first row with a non-empty timeline. If neither exists, the
      // key does nothing.
      int chi;
      int tti;
      long _cur_id = m_selectedId;
      // if have not current event
      if (!DecodeId(_cur_id, out chi, out tti)) {
        EpgChannel ech = EpgStorage.CurrentEpgChannel;
        chi = -1;
        if (ech != null) {
          for (int i = 0; i < ChannelList.Channels.Count; i++) {
            if (ChannelList.Channels[i].Channel == ech) {
              chi = i;
              break;
            }
          }
        }
        if (chi >= 0 && ech.GetEventsOrArchiveTimeline().Count > 0) {
          tti = 0;
          _cur_id = EncodeId(chi, tti);
        }

        //another way - select firts channel with events
        if (!DecodeId(_cur_id, out chi, out tti)) {
          if (ChannelList.Channels.Count > 0) {
            chi = 0;
            for (; chi < ChannelList.Channels.Count; chi++) {
              ech = ChannelList.Channels[chi].Channel;
              if (ech.GetEventsOrArchiveTimeline().Count > 0) {
                tti = 0;
                _cur_id = EncodeId(chi, tti);
                break;
              }
            }
          }
        }
      }

      //new event in selected channel
      if(DecodeId(_cur_id, out chi, out tti)) {
        bool _ch_change = false; 
        // Left and Right step within the row. An index that leaves the timeline, such as Left at
        // index 0 giving -1, fails the range check below and the key is ignored.
        switch (keyData) {
          case Keys.Left:
            tti--;
            break;
          case Keys.Right:
            tti++;
            break;
          case Keys.Up:
            // Up and Down skip rows whose timelines are empty. Running past the first or last row
            // leaves chi out of range, and the key is ignored.
            chi--;
            //ignore changes to empty channles
            for (; chi >= 0 && ChannelList.Channels[chi].Channel.GetEventsOrArchiveTimeline().Count == 0; chi--) ;
            _ch_change = true;
            break;
          case Keys.Down:
            chi++;
            for (; chi < ChannelList.Channels.Count && ChannelList.Channels[chi].Channel.GetEventsOrArchiveTimeline().Count == 0; chi++) ;
            _ch_change = true;
            break;
        }
        //check channel selection changed
        if (chi >= 0 && chi < ChannelList.Channels.Count) {
          GridRowData row = this.ChannelList.Channels[chi];
          //foor global change time from t to t+-halftime
          if (_ch_change && this.m_selectedTelecast != null) {
            DateTime dt = m_selectedTelecast.UtcTime.AddTicks(m_selectedTelecast.Duration.Ticks / 2);
            int j = 0;
            for (EpgEventList et = row.Channel.GetEventsOrArchiveTimeline(); j < et.Count; j++) {
              EpgEvent e = et[j];
              if (e.UtcTime.AddTicks(e.Duration.Ticks / 2) > dt) {
                break;
              }
            }
            tti = j > 0 ? j - 1 : j;
          }
          // The tooltip, selection cache, scroll position and selection-changed event are touched
          // only for a valid index, and the last three only when the id actually differs.
          if (tti >= 0 && tti < row.Channel.GetEventsOrArchiveTimeline().Count) {
            this.toolTip.Hide(this);
            this.toolTip.IsBalloon = false;

            //set new selected event id
            long idOld = m_selectedId;
            m_selectedId = EncodeId(chi, tti);
            if (m_selectedId != idOld) {
              GetTelecast(m_selectedId, out this.m_selectedRow, out this.m_selectedTelecast);
              EnsureVisible(m_selectedId,false);
              base.Invalidate();
              ParentRender.RaiseSelectionChangedEvent(GetCurrentEpgEvent());
            }
          }
        }
      }
    }

    //process arrow keys
    protected override bool ProcessDialogKey(Keys keyData) {
      // Arrow keys skip the base implementation, so they move the grid selection instead of moving
      // focus to another control.
      switch (keyData) {
        case Keys.Left:
        case Keys.Right:
        case Keys.Up:
        case Keys.Down:
          OnArrowKey(keyData);
          return false;
      }
      
      return base.ProcessDialogKey(keyData);
    }
    #endregion


    #region private class GridRowData

    /// <summary>
    /// programm guide visible event
    /// </summary>
    private class GridRowData {
      /// <summary>
      /// One display row. Y is the row top in grid content coordinates, where 0 is the first row
      /// before the ruler height and scroll are applied. Height includes the content strip when
      /// ShowContentStrip is set. RecordRectangles and RecordRectangles_Types are parallel lists
      /// filled by RefreshRecordRectangles: each entry is a rectangle relative to the row top, with
      /// x in client pixels with the scroll removed, and its scheduler type at the same index.
      /// </summary>
      public EpgChannel Channel;

      public bool ShowHeader;
      public string FolderHeader;
      public bool ShowContentStrip;

      public int Y;
      public int Height;

      public ArrayList RecordRectangles = new ArrayList();
      public ArrayList RecordRectangles_Types = new ArrayList();
    }


    /// <summary>
    /// Adapter handed to the channel list helper so it can create rows. It calls back into the
    /// owning panel, whose private layout fields size each row.
    /// </summary>
    private class CreateEPGDispChannelBaseHelper : ICreateEPGDispChannelBase<GridRowData> {
      GridEpgRenderPanel Render;
      public CreateEPGDispChannelBaseHelper(GridEpgRenderPanel p) {
        Render = p;
      }
      #region ICreateEPGDispChannelBase<GridRowData> Members
      public GridRowData ICreateEPGDispChannelBase_Create(EpgChannel chData, string header, object param) {
        return Render.ICreateEPGDispChannelBase_Create(chData, header, param);
      }
      #endregion
    }

    /// <summary>
    /// Carries state across the row-creation calls of one pass. y accumulates each row's top, the
    /// two sizes cap text measurement at three lines, and the two indices record where the selected
    /// event was found, or -1 when it was not.
    /// </summary>
    private class DispChannelCreateParams {
      public Graphics g;
      public int y;
      public SizeF maxRowTextSize;
      public SizeF maxNameTextSize;
      public int selectedRowIndex = -1;
      public int selectedTelecastIndex = -1;
    }

    private GridRowData ICreateEPGDispChannelBase_Create(EpgChannel chData, string header, object param) {
      // create a new row based ont the parameters
      DispChannelCreateParams p = (DispChannelCreateParams)param;
      GridRowData row = new GridRowData();
      int rheight =
          GetTextRectHeight(p.g, m_ChannelNames.RectData.Font, chData.OrigenalChannel.m_Caption, p.maxNameTextSize) + 4;

      if (!string.IsNullOrEmpty(header)) {
        row.ShowHeader = true;
        row.FolderHeader = header;
      }

      //stage 1
      bool show_strip = false;
      int new_height = rheight;
      EpgEventList tl = chData.GetEventsOrArchiveTimeline();
      if (tl.Count > 0) {
        if (m_rowEventStripHeightCash < 0)
          m_rowEventStripHeightCash = GetTextRectHeight(p.g, this.m_Telecasts.Normal.Font, "A\nA\nA\nA", p.maxRowTextSize);
        new_height = m_rowEventStripHeightCash + 4 + 1;
      }
      // If the selected event object is in this timeline, this row becomes the selected row, and
      // p.selectedRowIndex is set to the current channel count, which is taken as this row's
      // index.
      int si = tl.IndexOf(m_selectedTelecast);
      if (si >= 0) {
        this.m_selectedRow = row;
        p.selectedRowIndex = ChannelList.Channels.Count;
        p.selectedTelecastIndex = si;
      }

      // Scans until the first event that has content. show_strip is updated in the increment
      // clause, so the loop condition sees each event's value before stepping on.
      for (int j = 0; j < tl.Count && (!show_strip); show_strip = tl[j].IsContentPresent, j++) ;
      if (show_strip)
        new_height += m_rowContextStripHeight;
      //stage 2
      rheight = Math.Max(rheight, new_height);

      row.Channel = chData ;
      row.ShowContentStrip = show_strip;
      row.Y = p.y;
      row.Height = rheight;
      p.y += rheight;

      return row;
    }

    /// <summary>
    /// True once RefreshRowData has run; cleared by InvalidateDrawData.
    /// </summary>
    protected bool m_rowDataCalculated = false;
    /// <summary>
    /// Queued EpgDataChangedEventArgs, applied in order by RefreshRowData on its incremental path
    /// and then cleared.
    /// </summary>
    protected ArrayList m_rowUpdates = new ArrayList();
    protected bool m_rowsNormalizationRequired = true;
    /// <summary>
    /// When true, the next RefreshRowData rebuilds the whole list instead of applying queued
    /// updates.
    /// </summary>
    private bool m_ChannelListNeedReset = true;

    //--------------------------------
    //event list from all channels
    protected void CreateRowData() {
      // The Graphics is used only to measure text and is disposed in finally. The list is rebuilt
      // only when list parameters exist. Afterwards the selection is re-derived from where the old
      // selected event object was found, so it survives a rebuild that moves rows. When the event
      // is not found, the selection is cleared.
      DispChannelCreateParams p = new DispChannelCreateParams();
      Graphics g = p.g = this.CreateGraphics();
      try {
        // create channel list for display
        p.maxNameTextSize = new SizeF(m_ChannelNames.Width - 4, m_ChannelNames.RectData.FontHeight * MaxLinesInRow);
        p.maxRowTextSize = new SizeF(0, m_Telecasts.Normal.FontHeight * MaxLinesInRow);
        if (this.EPGChannelListHelperParams != null) {
          this.EPGChannelListHelperParams.Tag = p;
          ChannelList.CreateNewList(this.EPGChannelListHelperParams,true);
        }

        NormalizeRows();
      } finally {
        if (g != null)
          g.Dispose();
      }

      if (p.selectedRowIndex >= 0 && p.selectedTelecastIndex >= 0) {
        m_selectedId = EncodeId(p.selectedRowIndex, p.selectedTelecastIndex);
      } else {
        m_selectedId = -1;
        m_selectedRow = null;
        m_selectedTelecast = null;
      }
    }


    /// <summary>
    /// Example: 8589934597, which is (2 &lt;&lt; 32) | 5, decodes to row 2 and event 5. Returns
    /// false for a negative id or when either index lies beyond the current lists, so an id that
    /// went stale after rows or timelines shrank is rejected before GetTelecast indexes with it.
    /// The out values are set even when the result is false.
    /// </summary>
    protected bool DecodeId(long Id, out int channelIndex, out int telecastIndex) {
      if (Id < 0) {
        channelIndex = telecastIndex = -1;
        return false;
      } else
        channelIndex = (int)(Id >> 32);
      telecastIndex = (int)(Id & 0xffffffff);
      return (channelIndex < ChannelList.Channels.Count && telecastIndex < ChannelList.Channels[channelIndex].Channel.GetEventsOrArchiveTimeline().Count);
    }

    protected long EncodeId(int channelIndex, int telecastIndex) {
      // The event index is cast to uint so that it is zero-extended and never sign-extends over
      // the row bits.
      return ((long)channelIndex << 32) | ((uint)telecastIndex);
    }

    /// <summary>
    /// Goes through DecodeId, so a true result means both indices are valid for the current lists.
    /// </summary>
    private bool GetTelecast(long Id, out GridRowData row, out EpgEvent tData) {
      int channelIndex;
      int telecastIndex;
      if (DecodeId(Id, out channelIndex, out telecastIndex)) {
        row = ChannelList.Channels[channelIndex];
        tData = row.Channel.GetEventsOrArchiveTimeline()[telecastIndex];
        return true;
      } else {
        row = null;
        tData = null;
        return false;
      }
    }

    //check EPG event - if already exist - update, not - create
    protected void RefreshRowData(EpgDataChangedEventArgs e, Graphics g, SizeF maxTextSize) {
      // Applies one queued change. The current selection is decoded into p first; whatever values
      // p holds after GetOrCreateItem become the new selection. The row only ever grows: the
      // candidate height is the wrapped caption height plus 5 plus the content strip, and a taller
      // result flags renormalizing.
      DispChannelCreateParams p = new DispChannelCreateParams();
      p.g = g;
      p.y = 0;
      p.maxRowTextSize = maxTextSize;
      p.maxNameTextSize = new SizeF(m_ChannelNames.Width - 4, m_ChannelNames.RectData.FontHeight * MaxLinesInRow);
      p.selectedRowIndex = -1;
      p.selectedTelecastIndex = -1;
      int si = -1, ETi = -1;
      DecodeId(m_selectedId, out p.selectedRowIndex, out p.selectedTelecastIndex);
      // add channel if it does not exist
      GridRowData row = ChannelList.GetOrCreateItem(e.ChannelID, p);
      si = p.selectedRowIndex; ETi = p.selectedTelecastIndex;
      if (!row.ShowContentStrip) {
        row.ShowContentStrip = e.Event.IsContentPresent;
      }
      // maxTextSize is a struct parameter, so narrowing its width to the event's pixel width minus
      // 4 affects only this call.
      maxTextSize.Width = TimeSpanToDX(e.Event.Duration) - 4;
      int newHeight = GetTextRectHeight(g, m_Telecasts.Normal.Font,
                           e.Event.GetDefaultCaption(m_CopyOfDefaultLanguageID), maxTextSize) + 4 + 1;
      if (row.ShowContentStrip) {
        newHeight += m_rowContextStripHeight;
      }
      if (newHeight > row.Height) {
        row.Height = newHeight;
        m_rowsNormalizationRequired = true;
      }
      
      if(si >= 0 && ETi >= 0)
        m_selectedId = EncodeId(si, ETi);
      else {
        m_selectedId = -1;
        m_selectedRow = null;
        m_selectedTelecast = null;
      }
    }


    // OnPaint logic
    protected int m_curTimeX;
    /// <summary>
    /// m_curTimeX is the current-time x relative to the events area, recomputed on each paint.
    /// m_curTimeXLeft is the same position in client coordinates, set in PaintTimeScaleRuler and
    /// used to decide which events are active.
    /// </summary>
    protected int m_curTimeXLeft;
    /// <summary>
    /// True when any timeline has an event. Set by RefreshDataBounds and read by SizeChangedHelper.
    /// </summary>
    protected bool m_telecastInfoPresent;
    /// <summary>
    /// Pixel width of "AA" in the event font. Rectangles no wider than this get no text.
    /// </summary>
    protected int m_minWidthForTelecastText;

    private void OnPaintHelper(PaintEventArgs e) {
      // The stages run in dependency order. Bounds need row Y and Height, scroll bars need bounds,
      // rectangles need scroll bar visibility, and schedule rectangles need bounds and the scroll
      // position. Drawing happens only with storage and at least one row; otherwise, or on any
      // exception, the client area is filled with BackColor.
      try {
        RefreshRowData();
        RefreshDataBounds();
        RefreshScrollBars();
        RefreshRectangles();
        RefreshRecordRectangles();

        m_curTimeX = DateTimeToX(ChannelTime.UtcNow()) - m_ChannelNames.Width;
        m_minWidthForTelecastText = (int)e.Graphics.MeasureString("AA", this.m_Telecasts.Normal.Font).Width;
        // The back buffer matches the control size and is reallocated when that changes. After the
        // copy, the buffer Graphics is disposed but the bitmap is kept.
        if (m_bDoubleBufferRenderingMode)
        {
            if (m_bufferBitmap == null ||
                m_bufferBitmap.Height != this.Height ||
                m_bufferBitmap.Width != this.Width)
            {
                if (m_bufferBitmap != null)
                    m_bufferBitmap.Dispose();

                m_bufferBitmap = new Bitmap(this.Width, this.Height);
            }
        }
        if (EpgStorage != null && ChannelList.Channels.Count > 0) {

          Graphics g=null;
          if (m_bDoubleBufferRenderingMode)
            g=Graphics.FromImage(m_bufferBitmap);
          else
            g= e.Graphics;
          // Names and events set their own clip regions on g, so the ruler and background must be
          // drawn before them.
          PaintBackground(e.ClipRectangle, g);
          PaintTimeScaleRuler(e.ClipRectangle, g);
          PaintChNames(e.ClipRectangle, g);
          PaintTelecasts(e.ClipRectangle, g);

          // When painting to the buffer, its clip area is copied to the same place on the screen,
          // and the buffer Graphics is disposed.
          if (e.Graphics!=g)
          {
              if (m_bufferBitmap != null)
                  e.Graphics.DrawImage(m_bufferBitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
              g.Dispose();
          }
        
        } else {
          using (SolidBrush b = new SolidBrush(this.BackColor))
            e.Graphics.FillRectangle(b, base.ClientRectangle);
        }
      } catch (Exception) {
        using (SolidBrush b = new SolidBrush(this.BackColor))
          e.Graphics.FillRectangle(b, base.ClientRectangle);
      }

      return;
    }

    protected void RefreshRowData() {
      // Does a full rebuild when the list needs resetting and otherwise applies the queued
      // updates. The queue is cleared either way, so updates already covered by a full rebuild are
      // not applied again.
      if (m_rowDataCalculated) {
        return;
      }

      if (m_ChannelListNeedReset) {
        CreateRowData();
      } else {
        SizeF maxTextSize = new SizeF(0, m_Telecasts.Normal.FontHeight * MaxLinesInRow);
        using (Graphics g = this.CreateGraphics()) {
          foreach (EpgDataChangedEventArgs o in m_rowUpdates) {
            RefreshRowData(o, g, maxTextSize);
          }
        }
        if (m_rowsNormalizationRequired) {
          NormalizeRows();
        }
      }
      m_rowUpdates.Clear();

      m_rowDataCalculated = true;
    }

    protected bool m_dataBoundsCalculated = false;
    protected bool m_scrollBarsCalculated = false;
    protected bool m_rectanglesCalculated = false;
    protected bool m_recordRectanglesCalculated = false;

    /// <summary>
    /// Clears every stage's cache flag. m_ChannelListNeedReset is separate and decides whether the
    /// row stage rebuilds the list or updates it.
    /// </summary>
    protected void InvalidateDrawData() {
      m_rowDataCalculated = false;
      m_dataBoundsCalculated = false;
      m_scrollBarsCalculated = false;
      m_rectanglesCalculated = false;
      m_recordRectanglesCalculated = false;
    }

    protected int GetRowOnPoint(int x, int y) {
      // x is not used. y is turned into content coordinates: with a 40-pixel ruler and a vertical
      // scroll of 100, client y 60 becomes 120, which is matched against each row's Y to Y+Height.
      // Points on the ruler or in a header gap give -1.
      int rowIndex = -1;
      if (y >= m_TimeScaleRuler.Height) {
        y += m_scrollPos.Y - m_TimeScaleRuler.Height;
        for (int i = 0; i < ChannelList.Channels.Count; i++) {
          GridRowData row = ChannelList.Channels[i];
          if (y >= row.Y && y < row.Y + row.Height) {
            rowIndex = i;
            break;
          }
        }
      }
      return rowIndex;
    }

    protected long GetTelecastIdOnPoint(int x, int y) {
      // The names column gives -1. Otherwise the event is looked up by the time at x, under the
      // storage lock.
      long Id = -1;
      if (x >= this.m_ChannelNames.Width) {
        int rowIndex = GetRowOnPoint(x, y);
        if (rowIndex >= 0) {
          GridRowData row = ChannelList.Channels[rowIndex];
          DateTime dt = XToDateTime(x);
          lock (EpgStorage) {
            int telecastIndex = row.Channel.GetEventsOrArchiveTimeline().FindEventForTime(dt);
            if (telecastIndex >= 0) {
              Id = EncodeId(rowIndex, telecastIndex);
            }
          }
        }
      }
      return Id;
    }

    protected EpgEvent GetTelecastOnPoint(int x, int y) {
      GridRowData row;
      EpgEvent t;
      // A -1 id fails DecodeId, so the result is null.
      if (!GetTelecast(GetTelecastIdOnPoint(x, y), out row, out t)) {
        return null;
      } else {
        return t;
      }
    }

    protected void NormalizeRows() {
      // calculate max height
      int width = 0;
      int headerCount = 0;
      foreach (GridRowData row in ChannelList.Channels) {
        if (row.ShowHeader) {
          headerCount++;
        }
        int h = row.Height;
        if (row.ShowContentStrip) {
          h -= m_rowContextStripHeight;
        }
        width = Math.Max(width, h);
      }

      // update rows
      int y = 0;
      foreach (GridRowData row in ChannelList.Channels) {
        if (row.ShowHeader) {
          y += m_rowHeaderHeight;
        }

        row.Y = y;
        row.Height = width;
        if (row.ShowContentStrip) {
          row.Height += m_rowContextStripHeight;
        }
        y += row.Height;
      }

      m_rowsNormalizationRequired = false;
    }

    //calculate rect
    protected struct BoundsData {
      /// <summary>
      /// MinTime to MaxTime is the UTC span covered by all events, and Width is that span in
      /// pixels. Height is the bottom of the last row. MaxRowHeight is the tallest row, or the
      /// ruler height if that is larger.
      /// </summary>
      public DateTime MinTime;
      public DateTime MaxTime;
      public int Width;
      public int Height;
      public int MaxRowHeight;
    }

    protected BoundsData m_data;

    protected void RefreshDataBounds() {
      if (m_dataBoundsCalculated) {
        return;
      }
      // When no timeline has events, MinTime and MaxTime keep their previous values: the day set
      // in the constructor or the span stretched by SizeChangedHelper. Width example: 3 hours at
      // Scale2 5 is 36 five-minute steps, or 180 pixels.
      m_data.MaxRowHeight = m_TimeScaleRuler.Height;
      m_telecastInfoPresent = false;
      foreach (GridRowData row in ChannelList.Channels) {
        m_data.MaxRowHeight = Math.Max(m_data.MaxRowHeight, row.Height);
        foreach (EpgEvent t in row.Channel.GetEventsOrArchiveTimeline()) {
          if (!m_telecastInfoPresent) {
            m_telecastInfoPresent = true;
            m_data.MinTime = t.UtcTime;
            m_data.MaxTime = t.UtcTime + t.Duration;
          } else {
            if (t.UtcTime < m_data.MinTime) {
              m_data.MinTime = t.UtcTime;
            }
            if (t.UtcTime + t.Duration > m_data.MaxTime) {
              m_data.MaxTime = t.UtcTime + t.Duration;
            }
          }
        }
      }
      m_data.Width = TimeSpanToDX(m_data.MaxTime - m_data.MinTime);
      m_data.Height = ChannelList.Channels.Count > 0 ? ChannelList.Channels[ChannelList.Channels.Count - 1].Y + ChannelList.Channels[ChannelList.Channels.Count - 1].Height : 0;

      m_dataBoundsCalculated = true;
    }

    protected void RefreshScrollBars() {
      if (m_scrollBarsCalculated) {
        return;
      }
      // Neither bar shows when everything fits. Otherwise a bar appears for the axis that
      // overflows, and the other axis is re-checked with that bar's thickness subtracted, since
      // the bar takes space from it. LargeChange is set to the visible span, never below 1.
      bool scrollPosChanged = false;
      int width = this.ClientSize.Width - m_ChannelNames.Width;
      int height = this.ClientSize.Height - m_TimeScaleRuler.Height;
      if (width >= m_data.Width && height >= m_data.Height) {
        // hide scroll bars
        vScrollBarPanel.Visible = false;
        hScrollBarPanel.Visible = false;
        vScrollBar.Value = 0;
        hScrollBar.Value = 0;
        scrollPosChanged = true;
      } else if (width < m_data.Width) {
        if (width >= 0) {
          // set hScroll
          hScrollBarPanel.Visible = true;
          hScrollBar.Maximum = m_data.Width;
          hScrollBar.LargeChange = Math.Max(1, width);
          // set vScroll
          if (height - hScrollBarPanel.Height < m_data.Height) {
            // If the height left after the horizontal bar is no larger than the bar itself, both
            // bars are hidden and scrolling is reset.
            if (height > hScrollBarPanel.Height) {
              vScrollBarPanel.Visible = true;
              vScrollBar.Maximum = m_data.Height;
              vScrollBar.LargeChange = Math.Max(1, height - hScrollBarPanel.Height);
              scrollBarRectPanel.Visible = true;
              hScrollBar.LargeChange = Math.Max(1, width - vScrollBarPanel.Width);
            } else {
              hScrollBarPanel.Visible = false;
              vScrollBarPanel.Visible = false;
              vScrollBar.Value = 0;
              hScrollBar.Value = 0;
              scrollPosChanged = true;
            }
          } else {
            vScrollBarPanel.Visible = false;
            scrollBarRectPanel.Visible = false;
            vScrollBar.Value = 0;
            scrollPosChanged = true;
          }
        } else {
          // hide scroll bars
          hScrollBarPanel.Visible = false;
          vScrollBarPanel.Visible = false;
        }
      } else {
        // set vScroll
        vScrollBarPanel.Visible = true;
        vScrollBar.Maximum = m_data.Height;
        vScrollBar.LargeChange = Math.Max(1, height);
        // set hScroll
        if (width - vScrollBarPanel.Width < m_data.Width) {
          hScrollBarPanel.Visible = true;
          hScrollBar.Maximum = m_data.Width;
          hScrollBar.LargeChange = Math.Max(1, width - vScrollBarPanel.Width);
          vScrollBar.LargeChange = Math.Max(1, height - hScrollBarPanel.Height);
        } else {
          hScrollBarPanel.Visible = false;
          hScrollBar.Value = 0;
          scrollPosChanged = true;
        }
      }
      // The largest value a WinForms scroll bar reaches through user input is Maximum -
      // LargeChange + 1, and values beyond it are pulled back: Maximum 1000 with LargeChange 300
      // caps Value at 701.
      if (vScrollBar.Value > vScrollBar.Maximum - vScrollBar.LargeChange + 1) {
        vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
        scrollPosChanged = true;
      }
      if (hScrollBar.Value > hScrollBar.Maximum - hScrollBar.LargeChange + 1) {
        hScrollBar.Value = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
        scrollPosChanged = true;
      }
      // Any reset or clamp is copied into m_scrollPos, which invalidates only when it actually
      // changed.
      if (scrollPosChanged) {
        RefreshScrollPos();
      }
      m_scrollBarsCalculated = true;
    }

    /// <summary>
    /// Client-area rectangles of the ruler, the names column and the events area, reduced by any
    /// visible scroll bars.
    /// </summary>
    protected struct Rectangles {
      public Rectangle TimeScaleRuler;
      public Rectangle ChannelNames;
      public Rectangle Telecasts;
    }

    protected Rectangles m_rects;

    //Y Position scrolling
    protected Point m_scrollPos;
    /// <summary>
    /// Copies both bar values into m_scrollPos, which every coordinate conversion and visibility
    /// test reads.
    /// </summary>
    protected void RefreshScrollPos() {
      RefreshScrollPos(hScrollBar.Value, vScrollBar.Value);
    }
    protected void RefreshScrollPos(int xPos, int yPos) {
      // Repaints only on an actual change, so repeated calls with the same values do nothing.
      if (xPos != m_scrollPos.X || yPos != m_scrollPos.Y) {
        m_scrollPos.X = xPos; m_scrollPos.Y = yPos;
        base.Invalidate();
      }
    }

    //calculate Rect
    protected void RefreshRectangles() {
      // The ruler runs from the names column to the right edge, the names column from the ruler to
      // the bottom, and the events area fills the rest. It reads scroll panel visibility, so it
      // must run after RefreshScrollBars.
      if (m_rectanglesCalculated) {
        return;
      }

      m_rects.TimeScaleRuler = new Rectangle(m_ChannelNames.Width, 0,
                                             this.ClientSize.Width - m_ChannelNames.Width, m_TimeScaleRuler.Height);
      m_rects.ChannelNames = new Rectangle(0, m_TimeScaleRuler.Height,
                                           m_ChannelNames.Width, this.ClientSize.Height - m_TimeScaleRuler.Height);
      m_rects.Telecasts = new Rectangle(m_ChannelNames.Width, m_TimeScaleRuler.Height,
                                       this.ClientSize.Width - m_ChannelNames.Width, this.ClientSize.Height - m_TimeScaleRuler.Height);

      if (vScrollBarPanel.Visible) {
        m_rects.TimeScaleRuler.Width -= vScrollBarPanel.Width;
        m_rects.Telecasts.Width -= vScrollBarPanel.Width;
      }
      if (hScrollBarPanel.Visible) {
        m_rects.ChannelNames.Height -= hScrollBarPanel.Height;
        m_rects.Telecasts.Height -= hScrollBarPanel.Height;
      }

      m_rectanglesCalculated = true;
    }


    protected void RefreshRecordRectangles() {
      // Old rectangles are cleared even when scheduler functions are off, so turning them off
      // removes the tinting on the next rebuild. Intervals are requested for MinTime to MaxTime
      // across the IDs of all rows.
      if (m_recordRectanglesCalculated) {
        return;
      }
      foreach (GridRowData row in ChannelList.Channels) {
        row.RecordRectangles.Clear();
        row.RecordRectangles_Types.Clear();
      }

      // set only scheduler functions were enabled
      if(ParentRender.SchedulerFunctions)
      {
      List<ChannelID> chIDs = new List<ChannelID>();
        //prepare channel list
        foreach (GridRowData row in ChannelList.Channels) {
          chIDs.Add(row.Channel.OrigenalChannel.m_ID);
        }
      
      List<SchedulerTimeInterval> list;
      {
        list = null;
        if (this.EpgRenderBackAPI != null)
          list = this.EpgRenderBackAPI.IEpgRenderBackAPI_GetSchedulerIntervals(chIDs, m_data.MinTime, m_data.MaxTime);
      }

      if (list != null) {
        foreach (SchedulerTimeInterval interval in list) {
          GridRowData row = null;

          //find row with found in scheduler channel ID
          foreach (GridRowData row_works in ChannelList.Channels) {
            // Each interval goes to the first row whose channel ID compares equal. Intervals for
            // channels without a row are dropped.
            if (row_works.Channel.OrigenalChannel.m_ID.CompareIDes(interval.ChannelID) == 0) {
              row = row_works;
              break;
            }
          }

          if (row != null) {
            // The scroll offset is added back so the stored x stays valid while scrolling;
            // PaintTelecasts subtracts it again. y starts under the content strip, so the strip is
            // never tinted.
            int xLeft = DateTimeToX(interval.UtcStart) + m_scrollPos.X;
            int xRight = DateTimeToX(interval.UtcEnd) + m_scrollPos.X;
            int yTop = row.ShowContentStrip ? m_rowContextStripHeight : 0;
            Rectangle r = new Rectangle(xLeft, yTop, xRight - xLeft, row.Height - yTop);
            row.RecordRectangles.Add(r);
            //SCHEDULER Reminder
            row.RecordRectangles_Types.Add(interval.Type);
          }
        }
      }
      }
      m_recordRectanglesCalculated = true;
    }

    //rendering parameters
    protected struct TimeScaleRuler {
      /// <summary>
      /// Scale2 is pixels per five minutes and drives every time-to-pixel conversion. The fonts
      /// also set the tick heights in PaintTimeScaleRuler.
      /// </summary>
      public int Height;
      public int Scale2;
      public Font Font;
      public Font DateFont;
      public Color BackColor;
      public Color ForegroundColor;
      public Color LineColor;
      public Color CurTimeLineColor;

      public Brush BackBrush;
      public Brush ForegroundBrush;
      public Pen ForegroundPen;
      public Pen BackPen;
      public Pen LinePen;
      public Pen CurTimeLinePen;
    }

    protected TimeScaleRuler m_TimeScaleRuler;

    protected void PaintBackground(Rectangle ClipRectangle, Graphics g) {
      // paint channel name / time scale bkg
      g.FillRectangle(m_ChannelNames.RectData.BackBrush,
                      0, 0, m_ChannelNames.Width, m_TimeScaleRuler.Height);
      g.DrawLine(m_ChannelNames.RectData.DarkPen,
                 0, m_TimeScaleRuler.Height - 1, m_ChannelNames.Width, m_TimeScaleRuler.Height - 1);

      // paint empty space
      if (this.ClientSize.Height - m_TimeScaleRuler.Height > m_data.Height - m_scrollPos.Y) {
        g.FillRectangle(m_Telecasts.SpaceBrush, m_ChannelNames.Width,
                        m_TimeScaleRuler.Height + m_data.Height - m_scrollPos.Y,
                        this.ClientSize.Width - m_ChannelNames.Width,
                        this.ClientSize.Height - m_TimeScaleRuler.Height - (m_data.Height - m_scrollPos.Y));
      }
    }
    protected void PaintTimeScaleRuler(Rectangle ClipRectangle, Graphics g) {
      // Example tick heights with a 40-pixel ruler, a 13-pixel date font and a 12-pixel hour font:
      // CentiInchHeight = 40-13-12-2 = 13, HalfCentiInchHeight = 6 and HalfInchHeight = (6+13)/2 =
      // 9. Local midnight ticks are 40, other hours 13, half hours 9, and other five-minute marks
      // 6.
      int InchHeight = m_rects.TimeScaleRuler.Height;
      int CentiInchHeight = m_rects.TimeScaleRuler.Height - m_TimeScaleRuler.DateFont.Height - m_TimeScaleRuler.Font.Height - 2;
      int HalfCentiInchHeight = CentiInchHeight / 2;
      int HalfInchHeight = (HalfCentiInchHeight + CentiInchHeight) / 2;

      int Offset = m_ChannelNames.Width;
      m_curTimeXLeft = m_curTimeX + Offset;

      DateTime curTime = XToDateTime(m_ChannelNames.Width);
      // Snaps the first visible time down to a whole number of five-minute tick units, so ticks
      // stay on grid positions at any scroll offset; 10:07:30 becomes 10:05:00.
      curTime = curTime.AddTicks(-(curTime.Ticks % FiveMinutesTicks));

      // paint time scale bkg
      g.FillRectangle(m_TimeScaleRuler.BackBrush,
                      Offset, 0, m_rects.TimeScaleRuler.Width, m_rects.TimeScaleRuler.Height);
      g.DrawLine(m_TimeScaleRuler.LinePen,
                 Offset, m_rects.TimeScaleRuler.Height - 1, Offset + m_rects.TimeScaleRuler.Width - 1, m_rects.TimeScaleRuler.Height - 1);

      if (m_curTimeX >= 0 && m_curTimeX < m_rects.TimeScaleRuler.Width) {
        g.DrawLine(m_TimeScaleRuler.CurTimeLinePen,
                   m_curTimeXLeft, m_rects.TimeScaleRuler.Height,
                   m_curTimeXLeft, 0);
      }

      // paint time ticks
      for (int ix = DateTimeToX(curTime) - m_ChannelNames.Width; ix <= m_rects.TimeScaleRuler.Width; curTime = curTime.AddTicks(FiveMinutesTicks), ix += m_TimeScaleRuler.Scale2) {
        int TickHeight;
        bool DoPaintHour = false;
        // Tick heights and labels use local time, while positions stay in UTC.
        DateTime curTimeLoc = curTime.ToLocalTime();
        if (curTimeLoc.Minute == 0) {
          DoPaintHour = true;
          if (curTimeLoc.Hour == 0) {
            TickHeight = InchHeight;
          } else {
            TickHeight = CentiInchHeight;
          }
        } else if (curTimeLoc.Minute == 30) {
          TickHeight = HalfInchHeight;
        } else {
          TickHeight = HalfCentiInchHeight;
        }
        g.DrawLine(m_TimeScaleRuler.ForegroundPen,
                   Offset + ix, m_rects.TimeScaleRuler.Height - (0), Offset + ix, m_rects.TimeScaleRuler.Height - (TickHeight));
        if (DoPaintHour) {
          string s = curTimeLoc.Hour.ToString() + ":00";
          float hourTextWidth = g.MeasureString(s, m_TimeScaleRuler.Font).Width;
          Rectangle rr = new Rectangle(
            (int)(ix - hourTextWidth / 2),
            m_rects.TimeScaleRuler.Height - CentiInchHeight - m_TimeScaleRuler.Font.Height,
            (int)hourTextWidth,
            m_rects.TimeScaleRuler.Height - CentiInchHeight - m_TimeScaleRuler.Font.Height
          );
          // Draws the background colour over the tick where the hour label sits, so the tick does
          // not cross the text. The current-time line is then redrawn if it falls inside the
          // label.
          g.DrawLine(m_TimeScaleRuler.BackPen, Offset + ix, rr.Bottom, Offset + ix, rr.Top);

          if (m_curTimeX >= rr.Left && m_curTimeX < rr.Right) {
            g.DrawLine(m_TimeScaleRuler.CurTimeLinePen, m_curTimeXLeft, rr.Bottom + 1, m_curTimeXLeft, rr.Top);
          }
          g.DrawString(s, m_TimeScaleRuler.Font, m_TimeScaleRuler.ForegroundBrush, Offset + rr.X, rr.Y);
        }
      }
      // paint date ticks (every day)
      DateTime dt = XToDateTime(m_ChannelNames.Width);
      dt = new DateTime(dt.Year, dt.Month, dt.Day);
      // Day labels start at the date of the leftmost visible time and step one day, which is
      // Scale2*24*12 pixels (1440 at Scale2 5). A label narrower than its day is centred within
      // it.
      for (int ix = DateTimeToX(dt) - m_ChannelNames.Width; ix < m_rects.TimeScaleRuler.Width; dt = dt.AddDays(1), ix += m_TimeScaleRuler.Scale2 * 24 * 12) {
        RectangleF rf = new RectangleF(ix, 0, m_TimeScaleRuler.Scale2 * 24 * 12, m_TimeScaleRuler.DateFont.Height);
        string s = dt.ToString("ddd, yyyy MMM d");
        float w = g.MeasureString(s, m_TimeScaleRuler.DateFont).Width;
        if (w < rf.Width) {
          rf.X += (rf.Width - w) / 2 + Offset;
          rf.Width = w;
        }
        g.DrawString(s, m_TimeScaleRuler.DateFont, m_TimeScaleRuler.ForegroundBrush, rf);
      }

    }



    protected void PaintChNames(Rectangle ClipRectangle, Graphics g) {
      // The clip covers names and events together so that folder header strips can span the full
      // width. Rows are stacked by Y, so the loop skips rows above the view and stops at the first
      // row whose header would start below it.
      g.Clip = new Region(Rectangle.Union(m_rects.ChannelNames, m_rects.Telecasts));
      EpgChannel _current = EpgStorage.CurrentEpgChannel;

      foreach (GridRowData row in ChannelList.Channels) {
        if (row.Y + row.Height < m_scrollPos.Y) {
          continue;
        } else if (row.Y - m_rowHeaderHeight > m_scrollPos.Y + m_rects.ChannelNames.Height) {
          break;
        }

        int y = m_TimeScaleRuler.Height + row.Y - m_scrollPos.Y;
        if (row.ShowHeader) {
          int headerY = m_TimeScaleRuler.Height + row.Y - m_rowHeaderHeight - m_scrollPos.Y;
          Rectangle hr = new Rectangle(0, headerY, m_rects.ChannelNames.Width + m_rects.Telecasts.Width, m_rowHeaderHeight);
          g.FillRectangle(m_ChannelNames.RectData.BackBrush, hr);

          // The folder name is framed by stars and centred in the strip, and drawn right-to-left
          // when the name contains right-to-left text.
          string s = "*  *  *    " /* ▲ */ + row.FolderHeader + "    " /* ▲ */ + "  *  *  *";
          SizeF sf = g.MeasureString(s, m_ChannelNames.HeaderFont);
          RectangleF srf = new RectangleF((hr.Width - sf.Width) / 2, (hr.Height - sf.Height) / 2, sf.Width, sf.Height);
          srf.Y += headerY;

          if (MyStrings.IsRTLPresent(row.FolderHeader)) { //RTL
            StringFormat _sf=new StringFormat();
            _sf.FormatFlags = _sf.FormatFlags | StringFormatFlags.DirectionRightToLeft;
            g.DrawString(s, m_ChannelNames.HeaderFont, m_ChannelNames.RectData.ForegroundBrush, srf, _sf);
          } else {
            g.DrawString(s, m_ChannelNames.HeaderFont, m_ChannelNames.RectData.ForegroundBrush, srf);
          }
        }
        // paint element channel name
        Rectangle rr = new Rectangle(0, y, m_ChannelNames.Width, row.Height);
        // The row of the storage's current channel uses the CurrentRectData style.
        DrawTextRect(g, row.Channel.OrigenalChannel.m_Caption, rr, row.Channel == _current ? m_ChannelNames.CurrentRectData : m_ChannelNames.RectData, false,
          MyStrings.IsRTLPresent(row.Channel.OrigenalChannel.m_Caption)
          );
      }
      // paint channel names space
      if (this.ClientSize.Height - m_TimeScaleRuler.Height > m_data.Height - m_scrollPos.Y) {
        Rectangle rr = new Rectangle(0, m_TimeScaleRuler.Height + m_data.Height - m_scrollPos.Y, m_ChannelNames.Width,
                                     this.ClientSize.Height - m_TimeScaleRuler.Height - (m_data.Height - m_scrollPos.Y));
        if (this.hScrollBarPanel.Visible) {
          rr.Height -= hScrollBarPanel.Height;
        }
        DrawTextRect(g, "", rr, m_ChannelNames.RectData, false, false);
      }
    }

    protected void PaintTelecasts(Rectangle ClipRectangle, Graphics g) {
      // leftDT and rightDT are the times at the edges of the events area. Events that end before
      // it are skipped, and the break at the first event starting after it relies on each timeline
      // being in start-time order.
      g.Clip = new Region(m_rects.Telecasts);
      DateTime leftDT = XToDateTime(m_rects.Telecasts.Left);
      DateTime rightDT = XToDateTime(m_rects.Telecasts.Right);
      int offsetX = m_ChannelNames.Width;
      foreach (GridRowData row in ChannelList.Channels) {
        if (row.Y + row.Height < m_scrollPos.Y) {
          continue;
        } else if (row.Y > m_scrollPos.Y + m_rects.Telecasts.Height) {
          break;
        }
        int y = m_TimeScaleRuler.Height + row.Y - m_scrollPos.Y;
        Rectangle rr;
        // paint space
        Rectangle spaceRect = new Rectangle(offsetX, y, m_rects.Telecasts.Width, row.Height);
        g.FillRectangle(m_Telecasts.SpaceBrush, spaceRect);
        // paint record rectangles
        int recordIndex;
        // Schedule rectangles are filled first, so scheduled time is tinted even where no event is
        // drawn over it.
        for (int j = 0; j < row.RecordRectangles.Count; j++) {
          Rectangle rt = (Rectangle)row.RecordRectangles[j];
          rt.X -= m_scrollPos.X;
          rt.Y = rt.Y + y;

          //SCHEDULER Reminder
          if ((ESchedulerEventTypes)row.RecordRectangles_Types[j] == ESchedulerEventTypes.Record)
            g.FillRectangle(m_Telecasts.Record.BackBrush, rt);
          else
            g.FillRectangle(m_Telecasts.Reminder.BackBrush, rt);
        }
        // paint telecasts
        recordIndex = 0;
        foreach (EpgEvent t in row.Channel.GetEventsOrArchiveTimeline()) {
          if (t.UtcTime + t.Duration < leftDT) {
            continue;
          } else if (t.UtcTime > rightDT) {
            break;
          }
          int x = DateTimeToX(t.UtcTime) - m_ChannelNames.Width;
          int dx = TimeSpanToDX(t.Duration);

          // paint content rectangle
          if (row.ShowContentStrip) {
            rr = new Rectangle(x + offsetX, y, dx, m_rowContextStripHeight);

            g.FillRectangle(this.m_telecastContentBackBrush, rr);
            int d = 0; //additional ofsset
            //add image - if contain protection
            if (t.IsCrypted) {
              // The lock image is drawn only when the strip is wider than the image plus 2. The
              // text area then shifts right by the image width plus 4.
              if (rr.Width > this.telecastImages.ImageSize.Width + 2) {
                g.DrawImageUnscaled(this.telecastImages.Images[0], rr.X + 2, rr.Y + 2);
                d = telecastImages.ImageSize.Width + 4;
                rr.X += d;
                rr.Width = Math.Max(0, rr.Width - d);
              }
            }

            //add `+` char - if contain parental control
            if (t.ParentControl > 0)
            {
                //draw `+` char
                string s = t.ParentControl.ToString("G")+"+";
                SizeF sf = g.MeasureString(s, m_Telecasts.Normal.Font);
                if (rr.Width >= sf.Width)
                {
                    RectangleF rrr = new RectangleF(rr.X, rr.Y + 2, rr.Width, sf.Height);
                    rr.Height = (int)sf.Height + 2 -1;
                    g.DrawString(s, m_Telecasts.Normal.Font, this.m_telecastContentTextBrush, rrr);
                }
                //shift text rect
                d = (int)sf.Width + 2;
                rr.X += d;
                rr.Width = Math.Max(0, rr.Width - d);
            }

            string contentString = t.GetContentAsString(this.m_CopyOfDefaultLanguageID);

            SizeF contentSizeF = g.MeasureString(contentString, m_Telecasts.Normal.Font);
            if (rr.Width > m_minWidthForTelecastText) {
              RectangleF rrr = new RectangleF(rr.X, rr.Y + 2, rr.Width, contentSizeF.Height);
              rr.Height = (int)contentSizeF.Height + 2 - 1;
              g.DrawString(contentString, m_Telecasts.Normal.Font, this.m_telecastContentTextBrush, rrr);
            }
          }

          // The main event rectangle lies below the strip, and its height is trimmed by the line
          // pen width so the row's bottom line stays visible.
          int contentSH = row.ShowContentStrip ? m_rowContextStripHeight : 0;
          rr = new Rectangle(x + offsetX, contentSH + y, dx, (int)(row.Height - contentSH - m_Telecasts.LinePen.Width));

          // paint rectangle
          TextRectData rData;
          // Style precedence: selected first, then active (the current-time line falls inside the
          // rectangle), then normal.
          if (t == m_selectedTelecast) {
            rData = m_Telecasts.Selected;
          } else if (m_curTimeXLeft >= rr.Left && m_curTimeXLeft < rr.Right) {
            rData = m_Telecasts.ActiveNormal;
          } else {
            rData = m_Telecasts.Normal;
          }

          //check if rtl exist in text rect
          LanguageID rtlPresentThisString = new LanguageID();
          string outResultString = t.GetDefaultEpgText(this.m_CopyOfDefaultLanguageID, ref rtlPresentThisString).Caption;

          DrawTextRect(g,
            outResultString,
            rr, rData, t == m_selectedTelecast, MyStrings.IsRTLPresent(outResultString,rtlPresentThisString));

          // paint rectangle for recording
          Rectangle rtr = Rectangle.Empty;
          // recordIndex keeps its value across the events of a row and moves forward past schedule
          // rectangles that end before this event starts, which relies on both lists being in time
          // order.
          while (recordIndex < row.RecordRectangles.Count) {
            rtr = (Rectangle)row.RecordRectangles[recordIndex];
            rtr.X -= m_scrollPos.X; rtr.Y += y;
            if (rtr.Right >= rr.Left)
              break;
            recordIndex++;
          }
          // The style variant comes from the type of the first overlapping rectangle. For each
          // overlapping rectangle, the event is redrawn in that variant, clipped to the overlap,
          // so only the scheduled part is tinted. The loop stops at a rectangle that reaches past
          // the event's end, leaving it for the next event.
          if (recordIndex < row.RecordRectangles.Count && rtr.Left < rr.Right) {
            Region OldRegion = g.Clip;
            bool rType_Reminder;

            if ((ESchedulerEventTypes)row.RecordRectangles_Types[recordIndex] == ESchedulerEventTypes.Reminder) {
              rType_Reminder = true;
            } else {
              rType_Reminder = false;
            }

            //SCHEDULER Reminder
            if (t == m_selectedTelecast)
            {
                rData = rType_Reminder ? m_Telecasts.SelectedReminder : m_Telecasts.SelectedRecord;
            }
            else if (m_curTimeXLeft >= rr.Left && m_curTimeXLeft < rr.Right)
            {
                rData = rType_Reminder ? m_Telecasts.ActiveReminder : m_Telecasts.ActiveRecord;
            }
            else
            {
                rData = rType_Reminder ? m_Telecasts.Reminder : m_Telecasts.Record;
            }

            while (recordIndex < row.RecordRectangles.Count) {
              rtr = (Rectangle)row.RecordRectangles[recordIndex];
              rtr.X -= m_scrollPos.X; rtr.Y += y;
              g.Clip = new Region(Rectangle.Intersect(Rectangle.Intersect(rr, rtr), m_rects.Telecasts));
              DrawTextRect(g,
                outResultString,
                rr, rData, t == m_selectedTelecast, MyStrings.IsRTLPresent(outResultString, rtlPresentThisString));

              if (rtr.Right >= rr.Right)
                break;
              recordIndex++;
            }
            // Restores the row clip so that later events are not limited to the last overlap.
            g.Clip = OldRegion;
          }
        }
        // paint bottom line
        g.DrawLine(m_Telecasts.LinePen,
                  offsetX, spaceRect.Height - 1 + y, spaceRect.Width - 1 + offsetX, spaceRect.Height - 1 + y);

      }
    }

    //calculate translate point and time
    protected DateTime XToDateTime(int x) {
      // Example with a 100-pixel names column, no scroll and Scale2 5: x = 160 gives 60 *
      // FiveMinutesTicks / 5, which is 12 five-minute steps, one hour after MinTime. DateTimeToX
      // is the inverse and truncates to whole pixels.
      return m_data.MinTime.AddTicks((x - m_ChannelNames.Width + m_scrollPos.X) * FiveMinutesTicks / m_TimeScaleRuler.Scale2);
    }
    protected int DateTimeToX(DateTime dt) {
      return (int)((dt.Ticks - m_data.MinTime.Ticks) * m_TimeScaleRuler.Scale2 / FiveMinutesTicks + m_ChannelNames.Width - m_scrollPos.X);
    }

    protected int TimeSpanToDX(TimeSpan ts) {
      // A 30-minute event at Scale2 5 is 6 steps of 5 pixels, or 30 pixels.
      return (int)(ts.Ticks * m_TimeScaleRuler.Scale2 / FiveMinutesTicks);
    }
    protected TimeSpan DXToTimeSpan(int dx) {
      // The divisor is held at 1 or more, so a zero scale cannot divide by zero here.
      return new TimeSpan(dx * FiveMinutesTicks / (m_TimeScaleRuler.Scale2 > 1 ? m_TimeScaleRuler.Scale2 : 1));
    }

    protected int GetTextRectHeight(Graphics g, Font f, string text, SizeF maxSize) {
      // Measures the text wrapped inside maxSize, adds one pixel and truncates, so 17.3 gives 18.
      return (int)(g.MeasureString(text, f, maxSize).Height + 1);
    }

    /// <summary>
    /// One visual state: a font with its cached pixel height, two colours, and the brushes and pens
    /// derived from them. The setters change the struct itself, so they must be called on the
    /// stored field, not on a copy.
    /// </summary>
    protected struct TextRectData {
      public Font Font;
      public int FontHeight;
      public Color BackColor;
      public Color ForegroundColor;

      public Brush BackBrush;
      public Brush ForegroundBrush;
      public Pen LightPen;
      public Pen DarkPen;

      public void SetFont(Font value) {
        Font = value;
        FontHeight = value.Height;
      }

      public void SetBackColor(Color value) {
        BackColor = value;
        BackBrush = new SolidBrush(value);
        // The dark pen takes four fifths of each channel, and the light pen moves each channel
        // halfway toward 256. Example: (224,224,255) gives dark (179,179,204) and light
        // (240,240,255).
        DarkPen = new Pen(
          Color.FromArgb(value.R * 4 / 5, value.G * 4 / 5, value.B * 4 / 5)
        );
        LightPen = new Pen(
          Color.FromArgb(
            value.R + (256 - value.R) / 2,
            value.G + (256 - value.G) / 2,
            value.B + (256 - value.B) / 2
        )
        );
      }

      public void SetForegroundColor(Color value) {
        ForegroundColor = value;
        ForegroundBrush = new SolidBrush(value);
      }
    }
    protected void DrawTextRect(Graphics g, string text, Rectangle textRc, TextRectData textRcData, bool pressed, bool rtl) {
      // Fills the rectangle, then, for widths of 3 or more, draws a one-pixel bevel. Normally the
      // top and left edges are light and the bottom and right dark; when pressed (selected) the
      // colours swap. Text needs a width above m_minWidthForTelecastText.
      g.FillRectangle(textRcData.BackBrush, textRc);

      if (textRc.Width >= 3) {
        if (textRc.Width > m_minWidthForTelecastText) {
          RectangleF textSf = new RectangleF(textRc.Left, textRc.Top, textRc.Width, textRc.Height);
          textSf.Inflate(-TextRectanglePad, -TextRectanglePad);
          // The text area is inset by TextRectanglePad on each side and its height is cut to whole
          // lines, so no half line is drawn: 50 pixels with a 13-pixel font becomes 46, then 3*13
          // = 39.
          textSf.Height = (int)(textSf.Height / textRcData.FontHeight) * textRcData.FontHeight;

          if (rtl) {
            StringFormat _sf = new StringFormat();
            _sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            g.DrawString(text, textRcData.Font, textRcData.ForegroundBrush, textSf, _sf);
          } else {
            g.DrawString(text, textRcData.Font, textRcData.ForegroundBrush, textSf);
          }
        }
        if (pressed) {
          g.DrawLine(textRcData.LightPen, textRc.Left, textRc.Bottom - 1, textRc.Right - 1, textRc.Bottom - 1);
          g.DrawLine(textRcData.LightPen, textRc.Right - 1, textRc.Bottom - 1, textRc.Right - 1, textRc.Top);
          g.DrawLine(textRcData.DarkPen, textRc.Left, textRc.Bottom - 2, textRc.Left, textRc.Top);
          g.DrawLine(textRcData.DarkPen, textRc.Left, textRc.Top, textRc.Right - 1, textRc.Top);
        } else {
          g.DrawLine(textRcData.DarkPen, textRc.Left, textRc.Bottom - 1, textRc.Right - 1, textRc.Bottom - 1);
          g.DrawLine(textRcData.DarkPen, textRc.Right - 1, textRc.Bottom - 1, textRc.Right - 1, textRc.Top);
          g.DrawLine(textRcData.LightPen, textRc.Left, textRc.Bottom - 2, textRc.Left, textRc.Top);
          g.DrawLine(textRcData.LightPen, textRc.Left, textRc.Top, textRc.Right - 1, textRc.Top);
        }
      }
    }
    #endregion

    private void vScrollBar_Scroll(object sender, EventArgs e) {

    }

    private void GridEpgRenderPanel_DoubleClick(object sender, EventArgs e) {
      // Switches to the selected event's channel, just as Return does in SendKey. The event start
      // time is passed only when the archive check says the event is in the archive.
      this.EpgRenderBackAPI.IEpgRenderBackAPI_GetCurrentChannel();
      EpgChannel ech = this.GetCurrentEpgChannel();
      EpgEvent eev = this.GetCurrentEpgEvent();
      if (ech != null && eev != null) {
        DateTime t =
          CommonFunctions.IsInArchive(EpgRenderBackAPI, ech.OrigenalChannel.m_ID, eev) ?
            eev.UtcTime : DateTime.MinValue;
        this.EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(
          this.GetCurrentEpgChannel().OrigenalChannel.m_ID, t
        );
      }
    }


    #region Component Designer generated code
    
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components=null;
    
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only designer components are disposed here. The back buffer and content brushes are
        // freed by DestoryAllGdiResources.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      IPDev.Skins.SkinRegionCollection skinRegionCollection1 = new IPDev.Skins.SkinRegionCollection(298, 14);
      IPDev.Skins.SkinRegionCollection skinRegionCollection2 = new IPDev.Skins.SkinRegionCollection(45, 14);
      IPDev.Skins.SkinRegionCollection skinRegionCollection3 = new IPDev.Skins.SkinRegionCollection(13, 14);
      IPDev.Skins.SkinRegionCollection skinRegionCollection4 = new IPDev.Skins.SkinRegionCollection(13, 273);
      IPDev.Skins.SkinRegionCollection skinRegionCollection5 = new IPDev.Skins.SkinRegionCollection(13, 37);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridEpgRenderPanel));
      this.hScrollBarPanel = new IPDev.Skins.SkinPanel();
      this.hScrollBar = new System.Windows.Forms.HScrollBar();
      this.hScrollBarIndentPanel = new IPDev.Skins.SkinPanel();
      this.scrollBarRectPanel = new IPDev.Skins.SkinPanel();
      this.curTimeTimer = new System.Windows.Forms.Timer(this.components);
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.vScrollBarPanel = new IPDev.Skins.SkinPanel();
      this.vScrollBar = new System.Windows.Forms.VScrollBar();
      this.vScrollBarIndentPanel = new IPDev.Skins.SkinPanel();
      this.toolTipTimer = new System.Windows.Forms.Timer(this.components);
      this.telecastImages = new System.Windows.Forms.ImageList(this.components);
      this.hScrollBarPanel.SuspendLayout();
      this.vScrollBarPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // hScrollBarPanel
      // 
      this.hScrollBarPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.hScrollBarPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.hScrollBarPanel.Controls.Add(this.hScrollBar);
      this.hScrollBarPanel.Controls.Add(this.hScrollBarIndentPanel);
      this.hScrollBarPanel.Controls.Add(this.scrollBarRectPanel);
      this.hScrollBarPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.hScrollBarPanel.Location = new System.Drawing.Point(0, 273);
      this.hScrollBarPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.hScrollBarPanel.Name = "hScrollBarPanel";
      this.hScrollBarPanel.Size = new System.Drawing.Size(298, 14);
      this.hScrollBarPanel.SkinRegions = skinRegionCollection1;
      this.hScrollBarPanel.TabIndex = 2;
      // 
      // hScrollBar
      // 
      this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
      this.hScrollBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.hScrollBar.LargeChange = 20;
      this.hScrollBar.Location = new System.Drawing.Point(45, 0);
      this.hScrollBar.Name = "hScrollBar";
      this.hScrollBar.Size = new System.Drawing.Size(240, 14);
      this.hScrollBar.SmallChange = 20;
      this.hScrollBar.TabIndex = 3;
      this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
      // 
      // hScrollBarIndentPanel
      // 
      this.hScrollBarIndentPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.hScrollBarIndentPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.hScrollBarIndentPanel.Dock = System.Windows.Forms.DockStyle.Left;
      this.hScrollBarIndentPanel.Location = new System.Drawing.Point(0, 0);
      this.hScrollBarIndentPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.hScrollBarIndentPanel.Name = "hScrollBarIndentPanel";
      this.hScrollBarIndentPanel.Size = new System.Drawing.Size(45, 14);
      this.hScrollBarIndentPanel.SkinRegions = skinRegionCollection2;
      this.hScrollBarIndentPanel.TabIndex = 2;
      // 
      // scrollBarRectPanel
      // 
      this.scrollBarRectPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.scrollBarRectPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.scrollBarRectPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.scrollBarRectPanel.Location = new System.Drawing.Point(285, 0);
      this.scrollBarRectPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.scrollBarRectPanel.Name = "scrollBarRectPanel";
      this.scrollBarRectPanel.Size = new System.Drawing.Size(13, 14);
      this.scrollBarRectPanel.SkinRegions = skinRegionCollection3;
      this.scrollBarRectPanel.TabIndex = 1;
      // 
      // curTimeTimer
      // 
      this.curTimeTimer.Interval = 500;
      this.curTimeTimer.Tick += new System.EventHandler(this.curTimeTimer_Tick);
      // 
      // toolTip
      // 
      this.toolTip.Active = false;
      // 
      // vScrollBarPanel
      // 
      this.vScrollBarPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.vScrollBarPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.vScrollBarPanel.Controls.Add(this.vScrollBar);
      this.vScrollBarPanel.Controls.Add(this.vScrollBarIndentPanel);
      this.vScrollBarPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBarPanel.Location = new System.Drawing.Point(285, 0);
      this.vScrollBarPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.vScrollBarPanel.Name = "vScrollBarPanel";
      this.vScrollBarPanel.Size = new System.Drawing.Size(13, 273);
      this.vScrollBarPanel.SkinRegions = skinRegionCollection4;
      this.vScrollBarPanel.TabIndex = 3;
      // 
      // vScrollBar
      // 
      this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
      this.vScrollBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.vScrollBar.Location = new System.Drawing.Point(0, 37);
      this.vScrollBar.Name = "vScrollBar";
      this.vScrollBar.Size = new System.Drawing.Size(13, 236);
      this.vScrollBar.TabIndex = 3;
      this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
      // 
      // vScrollBarIndentPanel
      // 
      this.vScrollBarIndentPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.vScrollBarIndentPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.vScrollBarIndentPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.vScrollBarIndentPanel.Location = new System.Drawing.Point(0, 0);
      this.vScrollBarIndentPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.vScrollBarIndentPanel.Name = "vScrollBarIndentPanel";
      this.vScrollBarIndentPanel.Size = new System.Drawing.Size(13, 37);
      this.vScrollBarIndentPanel.SkinRegions = skinRegionCollection5;
      this.vScrollBarIndentPanel.TabIndex = 1;
      // 
      // toolTipTimer
      // 
      this.toolTipTimer.Interval = 1000;
      this.toolTipTimer.Tick += new System.EventHandler(this.toolTipTimer_Tick);
      // 
      // telecastImages
      // 
      this.telecastImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("telecastImages.ImageStream")));
      this.telecastImages.TransparentColor = System.Drawing.Color.Transparent;
      this.telecastImages.Images.SetKeyName(0, "lock.png");
      // 
      // GridEpgRenderPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.vScrollBarPanel);
      this.Controls.Add(this.hScrollBarPanel);
      this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      this.Name = "GridEpgRenderPanel";
      this.Size = new System.Drawing.Size(298, 287);
      this.DoubleClick += new System.EventHandler(this.GridEpgRenderPanel_DoubleClick);
      this.SizeChanged += new System.EventHandler(this.EpgTable_SizeChanged);
      this.hScrollBarPanel.ResumeLayout(false);
      this.vScrollBarPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
      #endregion

      private IPDev.Skins.SkinPanel hScrollBarPanel;
      private System.Windows.Forms.Timer curTimeTimer;
      private ToolTip toolTip;
      private IPDev.Skins.SkinPanel vScrollBarPanel;
      private VScrollBar vScrollBar;
      private IPDev.Skins.SkinPanel vScrollBarIndentPanel;
      private System.Windows.Forms.Timer toolTipTimer;
      private HScrollBar hScrollBar;
      private IPDev.Skins.SkinPanel hScrollBarIndentPanel;
      private IPDev.Skins.SkinPanel scrollBarRectPanel;

      /// <summary>
      /// Also serves as the lock object around timeline access in this panel. It may be null; the
      /// init, paint and size paths then run without a lock.
      /// </summary>
      private EpgDataStorage EpgStorage;
      private CreateEPGDispChannelBaseHelper m_CreateEPGDispChannelBaseHelper;
      private EpgChannelListHelper<GridRowData, List<GridRowData>> ChannelList;
      private EPGChannelListHelperParams EPGChannelListHelperParams;

      protected Color m_telecastContentBackColor;
      protected Color m_telecastContentTextColor;
      protected Brush m_telecastContentBackBrush;
      protected Brush m_telecastContentTextBrush;
      protected IEpgRenderBackAPI EpgRenderBackAPI;
      private GridEpgRender ParentRender;
      private ImageList telecastImages;

      /// <summary>
      /// Cached object for the selected event, kept in step with m_selectedId and m_selectedRow.
      /// </summary>
      protected EpgEvent m_selectedTelecast;
      private GridRowData m_selectedRow;
      protected Bitmap m_bufferBitmap;
      protected int m_MouseX;
      protected int m_MouseY;
      /// <summary>
      /// When true, painting goes through m_bufferBitmap and only the clip area is copied to the
      /// screen.
      /// </summary>
      public bool m_bDoubleBufferRenderingMode = true;

      #region Telecasts paintings

      /// <summary>
      /// Nine event styles: normal, active and selected, each also with a record variant and a
      /// reminder variant.
      /// </summary>
      protected struct Telecasts {
        public TextRectData Normal;
        public TextRectData ActiveNormal;

        public TextRectData Record;
        public TextRectData Reminder;
        public TextRectData ActiveRecord;
        public TextRectData ActiveReminder;

        public TextRectData Selected;
        public TextRectData SelectedRecord;
        public TextRectData SelectedReminder;

        public Color SpaceColor;
        public Color LineColor;

        public Brush SpaceBrush;
        public Pen LinePen;

      }

      protected Telecasts m_Telecasts;

      #endregion

      #region ChannelNames paintings
      /// <summary>
      /// Width is the names column width in pixels and is added to every time-to-pixel conversion.
      /// CurrentRectData styles the row of the storage's current channel.
      /// </summary>
      protected struct ChannelNames {
        public int Width;
        public Font HeaderFont;
        public TextRectData RectData;
        public TextRectData CurrentRectData;
      }

      protected ChannelNames m_ChannelNames;
      #endregion //    ChannelNames paintings
      
      #region Constants
      /// <summary>
      /// Five minutes in 100-nanosecond ticks: 300 seconds times 10,000,000. Every time-to-pixel
      /// conversion divides or multiplies by it together with Scale2.
      /// </summary>
      protected const long FiveMinutesTicks = 3000000000;
      /// <summary>
      /// Caps text measurement for names and captions at three lines of the font height.
      /// </summary>
      protected const int MaxLinesInRow = 3;
      protected const int TextRectanglePad = 2;
      #endregion
      
      #region RowHeight calculated
      /// <summary>
      /// Height of the folder header gap above a row, set by the ChNamesFont setter.
      /// </summary>
      protected int m_rowHeaderHeight;
      /// <summary>
      /// Height of the content strip at the top of a row, set by the TelecastFont setter.
      /// </summary>
      protected int m_rowContextStripHeight;
      /// <summary>
      /// Cached height of four lines of event text; -1 means it is measured again at the next row
      /// creation.
      /// </summary>
      protected int m_rowEventStripHeightCash;
      #endregion //    RowHeight calculated
  }
}
