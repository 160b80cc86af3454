/*
 * Shows one channel's programme guide as a vertical, scrollable list of rows: a header row for
 * each local calendar day, then event rows with time, caption, description, extra info and
 * coloured vertical marks for record, reminder and archive intervals. SetList or AddNewItem fill
 * the row list, and ResetPositions marks the layout stale. On the next paint, RefreshPositions
 * runs a measuring pass over every row to fix each row's Top and Height, then PaintTo draws only
 * the visible rows with the same routine. A host interface, stored by Init, supplies strings,
 * intervals, archive bounds and focus state, and is told of every selection change, so Init must
 * run before filling, selecting or painting. The duration switch and the encrypted label are
 * static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using IPDev.Skins;
using EPG.Data;

namespace EPG.UI {

 /// <summary>
 /// Scroll positions, row Tops and Heights are all in pixels of the laid-out list, not row indexes.
 /// </summary>
 internal class MagazineRenderEventsPanel : SkinUserControl {
  /// <summary>
  /// Host callbacks. The layout pass asks for scheduler intervals and archive bounds, the paint
  /// pass asks for focus state, and each selection change, including to null, is reported.
  /// </summary>
  public interface IMagazineRenderEventsPanelBack {
   string IMagazineRenderEventsPanelBack_GetString(ELocalStrings ls);
   void IMagazineRenderEventsPanelBack_SelectionChanged(BaseTypes.EpgEvent ev);
   List<SchedulerTimeInterval> IMagazineRenderEventsPanelBack_GetSchedulerIntervals(DateTime begin, DateTime end);
   /// <summary>
   /// Returning false makes RefreshPositions set both bounds to DateTime.MinValue, which switches
   /// archive marks off.
   /// </summary>
   bool IMagazineRenderEventsPanelBack_GetArchiveBounds(ref DateTime utcBegin, ref DateTime utcEnd);
   bool IMagazineRenderEventsPanelBack_IsPanelInFocus();
  }
  /// <summary>
  /// The setter rebuilds default fonts and colours only when the value really changes.
  /// </summary>
  public bool ExternalDesctiptionMode {
   get {return m_bExternalDesctiptionMode;}
   set {SetExternalDesctiptionMode(value);}
  }
  /// <summary>
  /// Backed by a static field, so changing it on one panel also changes the time format of rows
  /// built later by any other panel; only this panel's existing rows are remade here. Layout is
  /// reset even when the value is unchanged.
  /// </summary>
  public bool bShowProgramsDuration {
   get {return g_bShowProgramsDuration;}
   set {
    bool bChange = (g_bShowProgramsDuration!=value);
    g_bShowProgramsDuration = value;
    if (bChange) {
     // remake times strings
     foreach (EpgEventRect e in m_EventsOfCurrentChannel) {
      if (e.IsEvent) {
       e.RemakeTimeString();
      }
     }
    }
    ResetPositions();
    Invalidate();
   }
  }
  /// <summary>
  /// One list row: an event row when Event is non-null, otherwise a day header showing
  /// FolderCaption. Top and Height are filled by the measuring pass.
  /// </summary>
  private class EpgEventRect {
   /// <summary>
   /// Static and shared by every row; AfterParentInit replaces it with the host's text. Rows built
   /// before that keep the old text in AdditionDesctiption.
   /// </summary>
   internal static string g_EPG_Encrypted = "Encrypted";
   public BaseTypes.EpgEvent Event;
   public int Top=0;
   public int Height=0;
   public string AdditionDesctiption=null;
   public string TimeAndDurations=null;
   public string FolderCaption=string.Empty;
   /// <summary>
   /// Mark offsets in pixels from the row top: a First...End line runs from the top down to the
   /// offset, and a Second...Begin line runs from the offset to the bottom; -1 means no line.
   /// </summary>
   public int FirstRecordLineEnd = -1;
   public int SecondRecordLineBegin = -1;
   public int FirstRemindLineEnd = -1;
   public int SecondRemindLineBegin = -1;
   public int FirstArchiveLineEnd = -1;
   public int SecondArchiveLineBegin = -1;
   public bool IsEvent {get {return Event!=null;}}
   public void ResetLines() {
    FirstRecordLineEnd = -1;
    SecondRecordLineBegin = -1;
    FirstRemindLineEnd = -1;
    SecondRemindLineBegin = -1;
    FirstArchiveLineEnd = -1;
    SecondArchiveLineBegin = -1;
   }
   /// <summary>
   /// Only the Hours and Minutes components of the duration are shown. For example, a 1 h 35 min
   /// event gives its short start time followed by "  (01:35)".
   /// </summary>
   private string MakeTimeString() {
    if (g_bShowProgramsDuration) {
     return Tools.TimeFormat.ShortTimeStringUtc(Event.UtcTime)+string.Format("  ({0:d2}:{1:d2})",Event.Duration.Hours,Event.Duration.Minutes);
    }
    else {
     return Tools.TimeFormat.ShortTimeStringUtc(Event.UtcTime);
    }
   }
   internal void RemakeTimeString() {
    this.TimeAndDurations = MakeTimeString();
   }
   /// <summary>
   /// Appends the encrypted label for crypted events, with a comma only when there is content text.
   /// For example, "News" gives "News,Encrypted", and empty content gives just the label.
   /// </summary>
   private string MakeAdditionDesctiption(BaseTypes.LanguageID lngID) {
    string s = Event.GetContentAsString(lngID);
    if (this.Event.IsCrypted) {
     if (!string.IsNullOrEmpty(s)) {s+=",";}
     s+=g_EPG_Encrypted;
    }
    return s;
   }
   public EpgEventRect(BaseTypes.EpgEvent Ev, BaseTypes.LanguageID lngID) {
    this.Event = Ev;
    this.AdditionDesctiption = MakeAdditionDesctiption(lngID);
    this.TimeAndDurations = MakeTimeString();
   }
   /// <summary>
   /// Header row: the caption is the local date in the current culture, in the "ddd, yyyy MMM d"
   /// pattern.
   /// </summary>
   public EpgEventRect(DateTime utcfolderTime) {
    this.Event = null;
    this.FolderCaption = utcfolderTime.ToLocalTime().ToString("ddd, yyyy MMM d");
   }
  }
  /// <summary>
  /// Refreshed on every layout pass of a non-empty list; an end of MinValue turns archive marks
  /// off.
  /// </summary>
  public DateTime ArchiveBeginUtcTime;
  public DateTime ArchiveEndUtcTime;
  /// <summary>
  /// Language used when rows are built and when their text is chosen. Set it before SetList,
  /// because rows keep the extra text made at construction.
  /// </summary>
  BaseTypes.LanguageID m_CopyOfDefaultLanguageID;
  VScrollBar vScrollBar;

  public EpgDataStorage EpgStorage = null;
  List<EpgEventRect> m_EventsOfCurrentChannel = new List<EpgEventRect>();
  bool m_bExternalDesctiptionMode = false;
  IMagazineRenderEventsPanelBack MagazineRenderEventsPanelBack;
  /// <summary>
  /// Replaced on each layout pass of a non-empty list with what the host returns.
  /// </summary>
  public List<SchedulerTimeInterval> SchedulerIntervals = new List<SchedulerTimeInterval>();

  /// <summary>
  /// When true, frames are drawn to m_EventsPanelPaintCache and then copied to the screen in one
  /// step.
  /// </summary>
  public bool m_bDoubleBufferRenderingMode = true;
  /// <summary>
  /// Unzoomed gap under each event row; m_SpaceHeight is the zoomed value actually used, and
  /// m_SpacesInEvent is added between the text blocks inside a row.
  /// </summary>
  public int m_OrigenalSpaceHeight = 3;
  int m_SpaceHeight = 3,m_SpacesInEvent=0;
  /// <summary>
  /// Inset on every side for the 3D border; with it, the drawable width is ClientSize.Width - 4
  /// minus any visible scrollbar.
  /// </summary>
  const int BORDER_SIZE = 2;

  /// <summary>
  /// Unzoomed base sizes. SetZoom always scales from these, so repeated zooming does not compound.
  /// </summary>
  public float m_TimeFontSize;
  public float m_CaptionFontSize;
  public float m_DesctiptionFontSize;
  public float m_AdditionDescriptionFontSize;
  public float m_FolderFontSize;
  public float m_ChannelNumberFontSize;
  public float m_ChannelCaptionFontSize;

  Font m_TimeFont=null;
  Font m_CaptionFont=null;
  Font m_DesctiptionFont=null;
  Font m_AdditionDescriptionFont=null;
  Font m_FolderFont=null;
  Font m_ChannelNumberFont = null;
  Font m_ChannelCaptionFont = null;
  Color m_ChannelCaptionFontColor;
  Brush m_ChannelCaptionFontBrush;
  Color m_TimeFontColor,m_CaptionFontColor,m_DesctiptionFontColor,m_AdditionDescriptionFontColor,m_FolderFontColor,m_FolderBackgroundColor,m_BackgroundColor;
  Brush m_TimeFontBrush,m_CaptionFontBrush,m_DesctiptionFontBrush,m_AdditionDescriptionFontBrush,m_FolderFontBrush,m_FolderBackgroundBrush,m_BackgroundBrush;
  public Color m_CurrentItemBackground,m_CurrentItemBackgroundInFocus;
  Pen m_RecordLinePen,m_RemindLinePen,m_ArchiveLinePen;
  /// <summary>
  /// Zoom as a fraction: 1.0 means 100 %.
  /// </summary>
  float m_ZoomPesent = 1.0f;
  /// <summary>
  /// False forces RefreshPositions to lay out every row again on the next paint.
  /// </summary>
  bool m_bPositionIsCalculated = false;
  /// <summary>
  /// Reused across paints and recreated only when it becomes smaller than the control.
  /// </summary>
  Bitmap m_EventsPanelPaintCache = null;
  /// <summary>
  /// Set once when the panel is created; SetList uses it to pick the first selection.
  /// </summary>
  DateTime m_CurrentTimeUtc = DateTime.UtcNow;
  /// <summary>
  /// Selected row: a reference to an element of m_EventsOfCurrentChannel, or null.
  /// </summary>
  EpgEventRect m_CurrentEpgEvent = null;
  internal static bool g_bShowProgramsDuration = true;

  /// <summary>
  /// The scrollbar's SmallChange of 1 and LargeChange of 5 are read by vScrollBar_Scroll as row
  /// counts, while its Value is a pixel offset. Defaults are built from a fixed font until Init
  /// rebuilds them from the control's own Font.
  /// </summary>
  public MagazineRenderEventsPanel() {
   this.TabStop = true;
   vScrollBar = new VScrollBar();
   Controls.Add(vScrollBar);
   vScrollBar.Dock = DockStyle.Right;
   vScrollBar.ImeMode = ImeMode.NoControl;
   vScrollBar.Name = "vScrollBar";
   vScrollBar.Size = new Size(15, 492);
   vScrollBar.TabIndex = 1;
   vScrollBar.Scroll+=new ScrollEventHandler(vScrollBar_Scroll);

   vScrollBar.SmallChange = 1;
   vScrollBar.LargeChange = 5;
   Resize+=new EventHandler(EventsPanel_Resize);

   InitDefaultValues(new Font("Microsoft Sans Serif",8));
  }

  /// <summary>
  /// Rebuilds all fonts, brushes and pens from the control's Font, discarding any custom fonts or
  /// colours set earlier. Call it before anything that selects or paints, since those use the
  /// stored callback.
  /// </summary>
  public void Init(IMagazineRenderEventsPanelBack p) {
   this.InitDefaultValues(this.Font);
   this.MagazineRenderEventsPanelBack = p;
  }

  public void SetDefaultLanguageID(BaseTypes.LanguageID lngID) {
   m_CopyOfDefaultLanguageID = lngID;
  }

  /// <summary>
  /// Requires Init first. Only rows created after this call pick up the new label.
  /// </summary>
  public void AfterParentInit() {
   EpgEventRect.g_EPG_Encrypted = MagazineRenderEventsPanelBack.IMagazineRenderEventsPanelBack_GetString(ELocalStrings.EPG_Encrypted);
  }

  /// <summary>
  /// In external mode, event rows show only time and caption, with lighter default fonts, and the
  /// text is read through GetCurrentDescription. A change drops the paint cache and every custom
  /// font and colour.
  /// </summary>
  public void SetExternalDesctiptionMode(bool exDescription) {
   bool bChange = (this.m_bExternalDesctiptionMode!=exDescription);
   this.m_bExternalDesctiptionMode = exDescription;
   if (bChange) {
    DestoryAllGdiResources();
    InitDefaultValues(this.Font);
    Invalidate();
   }
  }

  /// <summary>
  /// Builds description, then "\r\n" only if both parts are non-empty, then the extra text. rtl
  /// comes from the description and the language the event returned. Returns empty with rtl false
  /// when nothing or a header is selected.
  /// </summary>
  public string GetCurrentDescription(ref bool rtl) {
   string s = string.Empty;
   rtl = false;
   if (m_CurrentEpgEvent!=null && m_CurrentEpgEvent.IsEvent) {
    BaseTypes.LanguageID lngID = default(BaseTypes.LanguageID);
    s = m_CurrentEpgEvent.Event.GetDefaultEpgText(m_CopyOfDefaultLanguageID, ref lngID).Description;
    rtl = Tools.MyStrings.IsRTLPresent(s, lngID);
    if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(m_CurrentEpgEvent.AdditionDesctiption)) s+="\r\n";
    s+=m_CurrentEpgEvent.AdditionDesctiption;
   }
   return s;
  }

  /// <summary>
  /// The getter returns the unzoomed value. The setter applies the current zoom with truncation, so
  /// 3 at 150 % becomes 4.
  /// </summary>
  public int SpaceHeight {
   get {return this.m_OrigenalSpaceHeight;}
   set {
    this.m_OrigenalSpaceHeight = value;
    m_SpaceHeight = (int)(value*m_ZoomPesent);
    ResetPositions();
    Invalidate();
   }
  }

  /// <summary>
  /// Stores a clone, so the caller keeps ownership of value. The new size becomes the zoom base,
  /// but the font is shown at that size until the next SetZoom.
  /// </summary>
  public Font TimeFont {
   get {return m_TimeFont;}
   set {
    if (m_TimeFont!=null) {m_TimeFont.Dispose();}
    m_TimeFont = (Font)value.Clone();
    m_TimeFontSize = m_TimeFont.Size;
    ResetPositions();
    Invalidate();
   }
  }

  public Font CaptionFont {
   get {return m_CaptionFont;}
   set {
    if (m_CaptionFont!=null) {m_CaptionFont.Dispose();}
    m_CaptionFont = (Font)value.Clone();
    m_CaptionFontSize = m_CaptionFont.Size;
    ResetPositions();
    Invalidate();
   }
  }

  public Font DesctiptionFont {
   get {return m_DesctiptionFont;}
   set {
    if (m_DesctiptionFont!=null) {m_DesctiptionFont.Dispose();}
    m_DesctiptionFont = (Font)value.Clone();
    m_DesctiptionFontSize = m_DesctiptionFont.Size;
    ResetPositions();
    Invalidate();
   }
  }

  public Font AdditionDescriptionFont {
   get {return m_AdditionDescriptionFont;}
   set {
    if (m_AdditionDescriptionFont!=null) {m_AdditionDescriptionFont.Dispose();}
    m_AdditionDescriptionFont = (Font)value.Clone();
    m_AdditionDescriptionFontSize = m_AdditionDescriptionFont.Size;
    ResetPositions();
    Invalidate();
   }
  }

  public Font FolderFont {
   get {return m_FolderFont;}
   set {
    if (m_FolderFont!=null) {m_FolderFont.Dispose();}
    m_FolderFont = (Font)value.Clone();
    m_FolderFontSize = m_FolderFont.Size;
    ResetPositions();
    Invalidate();
   }
  }

  /// <summary>
  /// Unlike the event fonts, this setter neither resets layout nor repaints; this panel's own
  /// rendering never measures this font.
  /// </summary>
  public Font ChannelNumberFont {
   get { return this.m_ChannelNumberFont; }
   set {
    if (null != this.m_ChannelNumberFont) this.m_ChannelNumberFont.Dispose();
    this.m_ChannelNumberFont = (Font)value.Clone();
    this.m_ChannelNumberFontSize = this.m_ChannelNumberFont.Size;
   }
  }

  /// <summary>
  /// Same as ChannelNumberFont: only the font and its base size are stored.
  /// </summary>
  public Font ChannelListFont {
   get { return this.m_ChannelCaptionFont; }
   set {
    if (null != this.m_ChannelCaptionFont) this.m_ChannelCaptionFont.Dispose();
    m_ChannelCaptionFont = (Font)value.Clone();
    m_ChannelCaptionFontSize = m_ChannelCaptionFont.Size;
   }
  }

  public Color ChannelFontColor {
   get { return this.m_ChannelCaptionFontColor; }
   set {
    this.m_ChannelCaptionFontColor = value;
    if (null != this.m_ChannelCaptionFontBrush) this.m_ChannelCaptionFontBrush.Dispose();
    this.m_ChannelCaptionFontBrush = new SolidBrush(m_ChannelCaptionFontColor);
    this.Invalidate();
   }
  }
  /// <summary>
  /// The brush is owned by the panel and is disposed on the next colour change or GDI reset, so
  /// callers should not keep it.
  /// </summary>
  internal Brush ChannelFontBrush {
   get {return m_ChannelCaptionFontBrush;}
  }

  /// <summary>
  /// Colour setters only swap the brush and repaint; colours do not change row sizes, so layout is
  /// kept.
  /// </summary>
  public Color TimeFontColor {
   get {return m_TimeFontColor;}
   set {
    m_TimeFontColor = value;
    if (m_TimeFontBrush!=null) {m_TimeFontBrush.Dispose();}
    m_TimeFontBrush = new SolidBrush(m_TimeFontColor);
    Invalidate();
   }
  }

  public Color CaptionFontColor {
   get {return m_CaptionFontColor;}
   set {
    m_CaptionFontColor = value;
    if (m_CaptionFontBrush!=null) {m_CaptionFontBrush.Dispose();}
    m_CaptionFontBrush = new SolidBrush(m_CaptionFontColor);
    Invalidate();
   }
  }

  public Color DesctiptionFontColor {
   get {return m_DesctiptionFontColor;}
   set {
    m_DesctiptionFontColor = value;
    if (m_DesctiptionFontBrush!=null) {m_DesctiptionFontBrush.Dispose();}
    m_DesctiptionFontBrush = new SolidBrush(m_DesctiptionFontColor);
    Invalidate();
   }
  }

  public Color AdditionDescriptionFontColor {
   get {return m_AdditionDescriptionFontColor;}
   set {
    m_AdditionDescriptionFontColor = value;
    if (m_AdditionDescriptionFontBrush!=null) {m_AdditionDescriptionFontBrush.Dispose();}
    m_AdditionDescriptionFontBrush = new SolidBrush(m_AdditionDescriptionFontColor);
    Invalidate();
   }
  }

  public Color FolderFontColor {
   get {return m_FolderFontColor;}
   set {
    m_FolderFontColor = value;
    if (m_FolderFontBrush!=null) {m_FolderFontBrush.Dispose();}
    m_FolderFontBrush = new SolidBrush(m_FolderFontColor);
    Invalidate();
   }
  }
  public Brush FolderFontBrush {
   get {return m_FolderFontBrush;}
  }

  public Color FolderBackgroundColor {
   get {return m_FolderBackgroundColor;}
   set {
    m_FolderBackgroundColor = value;
    if (m_FolderBackgroundBrush!=null) {m_FolderBackgroundBrush.Dispose();}
    m_FolderBackgroundBrush = new SolidBrush(m_FolderBackgroundColor);
    Invalidate();
   }
  }
  public Brush FolderBackgroundBrush {
   get {return m_FolderBackgroundBrush;}
  }

  public Color BackgroundColor {
   get {return m_BackgroundColor;}
   set {
    m_BackgroundColor = value;
    if (m_BackgroundBrush!=null) {m_BackgroundBrush.Dispose();}
    m_BackgroundBrush = new SolidBrush(m_BackgroundColor);
    Invalidate();
   }
  }
  public Brush BackgroundBrush {
   get {return m_BackgroundBrush;}
  }

  /// <summary>
  /// Rebuilds the pen with the old colour and the new width; the getter truncates the width to int.
  /// </summary>
  public int RecordMarkLineWidth {
   get {return (int)m_RecordLinePen.Width;}
   set {
    Color c = m_RecordLinePen.Color;
    if (m_RecordLinePen!=null) {m_RecordLinePen.Dispose();}
    m_RecordLinePen = new Pen(c,value);
    Invalidate();
   }
  }
  /// <summary>
  /// Rebuilds the pen with the old width and the new colour.
  /// </summary>
  public Color RecordMarkLineColor {
   get {return m_RecordLinePen.Color;}
   set {
    float f = m_RecordLinePen.Width;
    if (m_RecordLinePen!=null) {m_RecordLinePen.Dispose();}
    m_RecordLinePen = new Pen(value,f);
    Invalidate();
   }
  }

  public int ReminderMarkLineWidth {
   get {return (int)m_RemindLinePen.Width;}
   set {
    Color c = m_RemindLinePen.Color;
    if (m_RemindLinePen!=null) {m_RemindLinePen.Dispose();}
    m_RemindLinePen = new Pen(c,value);
    Invalidate();
   }
  }
  public Color ReminderMarkLineColor {
   get {return m_RemindLinePen.Color;}
   set {
    float f = m_RemindLinePen.Width;
    if (m_RemindLinePen!=null) {m_RemindLinePen.Dispose();}
    m_RemindLinePen = new Pen(value,f);
    Invalidate();
   }
  }

  public int ArchiveMarkLineWidth {
   get {return (int)m_ArchiveLinePen.Width;}
   set {
    Color c = m_ArchiveLinePen.Color;
    if (m_ArchiveLinePen!=null) {m_ArchiveLinePen.Dispose();}
    m_ArchiveLinePen = new Pen(c,value);
    Invalidate();
   }
  }
  public Color ArchiveMarkLineColor {
   get {return m_ArchiveLinePen.Color;}
   set {
    float f = m_ArchiveLinePen.Width;
    if (m_ArchiveLinePen!=null) {m_ArchiveLinePen.Dispose();}
    m_ArchiveLinePen = new Pen(value,f);
    Invalidate();
   }
  }

  /// <summary>
  /// Disposes existing GDI objects first, then creates each font from baseFont with a
  /// mode-dependent style, and records its size as the zoom base. The channel brush is set through
  /// ChannelFontColor, whose dispose is skipped because the brush is already null.
  /// </summary>
  private void InitDefaultValues(Font baseFont) {
   DestoryGdiObjects();
   if (!this.m_bExternalDesctiptionMode) {
    m_TimeFont = new Font(baseFont,FontStyle.Bold|FontStyle.Italic);
    m_CaptionFont = new Font(baseFont,FontStyle.Bold);
   }
   else {
    m_TimeFont = new Font(baseFont,FontStyle.Italic);
    m_CaptionFont = (Font)baseFont.Clone();
   }
   m_DesctiptionFont = (Font)baseFont.Clone();
   m_AdditionDescriptionFont = new Font(baseFont,FontStyle.Italic);
   m_FolderFont = new Font(baseFont,FontStyle.Bold);
   m_ChannelNumberFont = new Font(baseFont, FontStyle.Bold);
   m_ChannelCaptionFont = (Font)baseFont.Clone();
   m_ChannelCaptionFontColor = Color.Black;
   m_TimeFontSize = m_TimeFont.Size;
   m_CaptionFontSize = m_CaptionFont.Size;
   m_DesctiptionFontSize = m_DesctiptionFont.Size;
   m_AdditionDescriptionFontSize = m_AdditionDescriptionFont.Size;
   m_FolderFontSize = m_FolderFont.Size;
   m_ChannelNumberFontSize = m_ChannelNumberFont.Size;
   m_ChannelCaptionFontSize = m_ChannelCaptionFont.Size;

   m_TimeFontColor = Color.FromArgb(255,0,70,0);
   m_TimeFontBrush = new SolidBrush(m_TimeFontColor);

   ChannelFontColor = Color.Black;

   m_CaptionFontColor = Color.Black;
   m_CaptionFontBrush = new SolidBrush(m_CaptionFontColor);

   m_DesctiptionFontColor = Color.Black;
   m_DesctiptionFontBrush = new SolidBrush(m_DesctiptionFontColor);

   m_AdditionDescriptionFontColor = Color.DimGray;
   m_AdditionDescriptionFontBrush = new SolidBrush(m_AdditionDescriptionFontColor);

   m_FolderFontColor = Color.Black;
   m_FolderFontBrush = new SolidBrush(m_FolderFontColor);

   m_FolderBackgroundColor = Color.FromArgb(255,240,240,240);
   m_FolderBackgroundBrush = new SolidBrush(m_FolderBackgroundColor);

   m_BackgroundColor = Color.FromArgb(255,255,253,250);
   m_BackgroundBrush = new SolidBrush(m_BackgroundColor);

   m_CurrentItemBackground = Color.FromArgb(255,235,235,255);
   m_CurrentItemBackgroundInFocus = Color.FromArgb(255,220,220,255);

   m_RecordLinePen = new Pen(Color.Red,2);
   m_RemindLinePen = new Pen(Color.YellowGreen, 2);
   m_ArchiveLinePen = new Pen(Color.Blue, 2);
  }

  /// <summary>
  /// Nulls each field after disposing it, so later null checks in setters or a second call never
  /// dispose an object twice. The paint cache is left alone.
  /// </summary>
  private void DestoryGdiObjects() {
   if (m_TimeFont!=null) {m_TimeFont.Dispose();}
   if (m_CaptionFont!=null) {m_CaptionFont.Dispose();}
   if (m_DesctiptionFont!=null) {m_DesctiptionFont.Dispose();}
   if (m_AdditionDescriptionFont!=null) {m_AdditionDescriptionFont.Dispose();}
   if (m_FolderFont!=null) {m_FolderFont.Dispose();}
   if (m_ChannelNumberFont != null) {m_ChannelNumberFont.Dispose();}
   if (m_ChannelCaptionFont != null) {m_ChannelCaptionFont.Dispose();}
   if (m_ChannelCaptionFontBrush != null) {m_ChannelCaptionFontBrush.Dispose();}
   if (m_TimeFontBrush!=null) {m_TimeFontBrush.Dispose();}
   if (m_CaptionFontBrush!=null) {m_CaptionFontBrush.Dispose();}
   if (m_DesctiptionFontBrush!=null) {m_DesctiptionFontBrush.Dispose();}
   if (m_AdditionDescriptionFontBrush!=null) {m_AdditionDescriptionFontBrush.Dispose();}
   if (m_FolderFontBrush!=null) {m_FolderFontBrush.Dispose();}
   if (m_FolderBackgroundBrush!=null) {m_FolderBackgroundBrush.Dispose();}
   if (m_BackgroundBrush!=null) {m_BackgroundBrush.Dispose();}
   if (m_RemindLinePen!=null) {m_RemindLinePen.Dispose();}
   if (m_RecordLinePen!=null) {m_RecordLinePen.Dispose();}
   if (m_ArchiveLinePen!=null) {m_ArchiveLinePen.Dispose();}
   m_TimeFont=null;
   m_CaptionFont=null;
   m_DesctiptionFont=null;
   m_AdditionDescriptionFont=null;
   m_FolderFont=null;
   m_ChannelNumberFont = null;
   m_ChannelCaptionFont = null;
   m_ChannelCaptionFontBrush = null;
   m_TimeFontBrush=null;
   m_CaptionFontBrush=null;
   m_DesctiptionFontBrush=null;
   m_AdditionDescriptionFontBrush=null;
   m_FolderFontBrush=null;
   m_FolderBackgroundBrush=null;
   m_BackgroundBrush=null;
   m_RemindLinePen=null;
   m_RecordLinePen=null;
   m_ArchiveLinePen=null;
  }

  /// <summary>
  /// Painting uses these brushes and pens, so call InitDefaultValues before the next paint, as
  /// SetExternalDesctiptionMode does.
  /// </summary>
  public void DestoryAllGdiResources() {
   if (m_EventsPanelPaintCache!=null) {
    m_EventsPanelPaintCache.Dispose();
    m_EventsPanelPaintCache=null;
   }
   DestoryGdiObjects();
  }

  /// <summary>
  /// Copies family, style, unit and charset at the new size, then disposes the old font unless it
  /// is the control's own Font. On any exception it returns the control's Font, which this method
  /// then never disposes.
  /// </summary>
  private Font MakeNewFont(Font f, float size) {
   try {
    if (f==null) {f=this.Font;}
    Font cf = new Font(f.Name, size, f.Style, f.Unit, f.GdiCharSet);
    if (f!=this.Font) {f.Dispose();}
    return cf;
   }
   catch {
    return this.Font;
   }
  }

  /// <summary>
  /// Takes a percentage: 125 becomes 1.25, an 8 pt base gives 10 pt, and a 3 px gap gives 3 after
  /// truncating 3.75. Only layout is reset, so the caller must repaint.
  /// </summary>
  public void SetZoom(float pesent) {
   pesent/=100.0f;
   m_ZoomPesent = pesent;
   m_TimeFont = MakeNewFont(m_TimeFont, pesent*m_TimeFontSize);
   m_CaptionFont = MakeNewFont(m_CaptionFont, pesent*m_CaptionFontSize);
   m_DesctiptionFont = MakeNewFont(m_DesctiptionFont, pesent*m_DesctiptionFontSize);
   m_AdditionDescriptionFont = MakeNewFont(m_AdditionDescriptionFont, pesent*m_AdditionDescriptionFontSize);
   m_FolderFont = MakeNewFont(m_FolderFont,pesent*m_FolderFontSize);
   m_ChannelNumberFont = MakeNewFont(m_ChannelNumberFont, pesent * m_ChannelNumberFontSize);
   m_ChannelCaptionFont = MakeNewFont(m_ChannelCaptionFont, pesent * m_ChannelCaptionFontSize);
   m_SpaceHeight = (int)(m_OrigenalSpaceHeight*pesent);
   ResetPositions();
  }

  /// <summary>
  /// Compares calendar days in the local time zone, so headers split the list at local midnight.
  /// </summary>
  private bool CompareUtcDays(DateTime t1, DateTime t2) {
   t1 = t1.ToLocalTime();
   t2 = t2.ToLocalTime();
   return (t1.Date==t2.Date);
  }

  /// <summary>
  /// Events are taken in the order given; a header is added whenever an event's local day differs
  /// from the previous header's. The first selection is the earliest-starting event that has not
  /// yet ended, or else the first event. For example, with now at 20:10 and events 19:00–20:00,
  /// 20:00–21:00 and 21:00–22:00, the 20:00 event is chosen.
  /// </summary>
  public void SetList(List<BaseTypes.EpgEvent> evlist) {
   m_EventsOfCurrentChannel.Clear();
   if (evlist!=null && evlist.Count>0) {
    DateTime lastDate = DateTime.MinValue;
    EpgEventRect evr = null;
    EpgEventRect firstActualNotCurrentEvent = null;

    foreach (BaseTypes.EpgEvent e in evlist) {
     // lastDate starts at MinValue, so the first event always gets a header.
     if (!CompareUtcDays(lastDate,e.UtcTime)) {
      m_EventsOfCurrentChannel.Add(new EpgEventRect(e.UtcTime));
      lastDate = e.UtcTime;
     }
     EpgEventRect evr1 = new EpgEventRect(e, m_CopyOfDefaultLanguageID);
     m_EventsOfCurrentChannel.Add(evr1);
     if (firstActualNotCurrentEvent==null) {
      firstActualNotCurrentEvent=evr1;
     }
     if (e.UtcEndTime>=m_CurrentTimeUtc) {
      // Keeps the earliest start among events whose end is at or after the stored current time.
      if (evr==null || evr.Event.UtcTime>e.UtcTime) {
       evr = evr1;
      }
     }
    }
    if (evr==null) {
     evr=firstActualNotCurrentEvent;
    }
    // This calls back to the host, so Init must have run.
    SetCurrentEpgEvent(evr);
   }
   else {
    SetCurrentEpgEvent(null);
   }
   // A non-empty list forces a layout on the next paint; an empty list is marked laid out, so
   // RefreshPositions skips it entirely.
   m_bPositionIsCalculated = (m_EventsOfCurrentChannel.Count==0);
  }

  /// <summary>
  /// Finds the first event row starting at or after ev. If is_new is false and such a row exists,
  /// only a row with an equal start is replaced and nothing is inserted; if no such row exists, ev
  /// is appended whatever is_new is. Layout is not reset and nothing is repainted here, so callers
  /// must do that.
  /// </summary>
  public void AddNewItem(BaseTypes.EpgEvent ev, bool is_new) {
   int insertEvent = m_EventsOfCurrentChannel.Count;
   for (int i=0; i<m_EventsOfCurrentChannel.Count; i++) {
    if (m_EventsOfCurrentChannel[i].IsEvent) {
     if (m_EventsOfCurrentChannel[i].Event.UtcTime>=ev.UtcTime) {
      if (!is_new) {
       if (m_EventsOfCurrentChannel[i].Event.UtcTime==ev.UtcTime) {
        m_EventsOfCurrentChannel[i] = new EpgEventRect(ev, m_CopyOfDefaultLanguageID);
       }
       return;
      }
      insertEvent=i;
      break;
     }
    }
   }

   bool insertDate=false;
   // Decides whether ev needs its own day header in front of it.
   if (m_EventsOfCurrentChannel.Count==0) {
    insertDate=true;
   }
   else if (insertEvent>0 && !m_EventsOfCurrentChannel[insertEvent-1].IsEvent && !CompareUtcDays(ev.UtcTime,m_EventsOfCurrentChannel[insertEvent].Event.UtcTime)) {
    // Another day than the header's: the event goes before the header, under its own day.
    insertEvent--;
    // After stepping back in front of the header, a new header is needed at the list start or
    // after an event of another day. For example, inserting Monday 23:00 into [Mon hdr, Mon 20:00,
    // Tue hdr, Tue 06:00] lands at index 2 with no header, since row 1 is the same day.
    if (insertEvent==0 || m_EventsOfCurrentChannel[insertEvent-1].IsEvent && !CompareUtcDays(ev.UtcTime,m_EventsOfCurrentChannel[insertEvent-1].Event.UtcTime)) {
     insertDate=true;
    }
   }
   else if (m_EventsOfCurrentChannel[insertEvent-1].IsEvent && !CompareUtcDays(ev.UtcTime,m_EventsOfCurrentChannel[insertEvent-1].Event.UtcTime)) {
    // The row before the slot is an event of a different day, so ev starts a new day.
    insertDate=true;
   }
   if (insertDate) {
    m_EventsOfCurrentChannel.Insert(insertEvent,new EpgEventRect(ev.UtcTime));
    insertEvent++;
   }
   EpgEventRect evr = new EpgEventRect(ev, m_CopyOfDefaultLanguageID);
   m_EventsOfCurrentChannel.Insert(insertEvent,evr);
  }

  /// <summary>
  /// Only clears the flag; the next paint does the work.
  /// </summary>
  public void ResetPositions() {
   m_bPositionIsCalculated = false;
  }

  /// <summary>
  /// Stacks rows from 0: each Top is the sum of the heights above it. The 1000 px rectangle height
  /// is nominal, since only top and width affect measuring. As a side effect every event's mark
  /// offsets are recomputed.
  /// </summary>
  private int CalculationOfHeight(Graphics gr, int width) {
   int h = 0;
   Rectangle r = new Rectangle(0,0,width,1000);
   foreach (EpgEventRect ev in m_EventsOfCurrentChannel) {
    ev.Top = h;
    int evh = RenderOrCalcEventItem(gr,ev,r,false);
    ev.Height = evh;
    h+=evh;
   }
   return h;
  }

  /// <summary>
  /// Returns false when the scrollbar's visibility flips, because that changes the usable width by
  /// the scrollbar's width. The flag stays false, so OnPaintHelper requests another paint that lays
  /// out again at the new width. For example, 2000 px of rows in a 500 px view gives Maximum 1500
  /// with a visible scrollbar.
  /// </summary>
  private bool RefreshPositions(int width, int clientHeight) {
   if (this.m_bPositionIsCalculated) {return true;}
   if (m_EventsOfCurrentChannel.Count>0) {
    // Requests intervals from one day before today through thirty days after it, using
    // DateTime.Today.
    SchedulerIntervals = MagazineRenderEventsPanelBack.IMagazineRenderEventsPanelBack_GetSchedulerIntervals(DateTime.Today - TimeSpan.FromDays(1), DateTime.Today + TimeSpan.FromDays(30));
    if (!MagazineRenderEventsPanelBack.IMagazineRenderEventsPanelBack_GetArchiveBounds(ref this.ArchiveBeginUtcTime, ref this.ArchiveEndUtcTime)) {
     ArchiveBeginUtcTime = DateTime.MinValue;
     ArchiveEndUtcTime = DateTime.MinValue;
    }
   }

   int height=0;
   using (Graphics gr = CreateGraphics()) {
    height = this.CalculationOfHeight(gr,width);
   }

   if (vScrollBar!=null) {
    bool b = vScrollBar.Visible;
    vScrollBar.Maximum = Math.Max(0,height-clientHeight);
    vScrollBar.Visible = (height>clientHeight);
    if (b != vScrollBar.Visible) {return false;}
   }
   m_bPositionIsCalculated=true;
   // Runs after the flag is set, since it needs the new Tops and Heights.
   EventEnsureVisible();
   return true;
  }

  /// <summary>
  /// Lines hug the right edge: with rect.Right 300 and width 2, x is 299. Remind, archive and
  /// record are drawn in that order, so record lines paint over the others where they share x.
  /// </summary>
  void DrawMarkLines(Graphics gr,EpgEventRect ev,Rectangle rect) {
   int x;
   if (ev.FirstRemindLineEnd>=0) {
    x = rect.Right-(int)m_RemindLinePen.Width+1;
    gr.DrawLine(m_RemindLinePen,x, rect.Y,x, rect.Y+ev.FirstRemindLineEnd);
   }
   if (ev.SecondRemindLineBegin>=0) {
    x = rect.Right-(int)m_RemindLinePen.Width+1;
    gr.DrawLine(m_RemindLinePen,x, rect.Y+ev.SecondRemindLineBegin,x, rect.Bottom);
   }

   if (ev.FirstArchiveLineEnd >= 0) {
    x = rect.Right - (int)m_ArchiveLinePen.Width + 1;
    gr.DrawLine(m_ArchiveLinePen, x, rect.Y, x, rect.Y + ev.FirstArchiveLineEnd);
   }
   if (ev.SecondArchiveLineBegin >= 0) {
    x = rect.Right - (int)m_ArchiveLinePen.Width + 1;
    gr.DrawLine(m_ArchiveLinePen, x, rect.Y + ev.SecondArchiveLineBegin, x, rect.Bottom);
   }

   if (ev.FirstRecordLineEnd>=0) {
    x = rect.Right-(int)m_RecordLinePen.Width+1;
    gr.DrawLine(m_RecordLinePen,x, rect.Y,x, rect.Y+ev.FirstRecordLineEnd);
   }
   if (ev.SecondRecordLineBegin>=0) {
    x = rect.Right-(int)m_RecordLinePen.Width+1;
    gr.DrawLine(m_RecordLinePen,x, rect.Y+ev.SecondRecordLineBegin,x, rect.Bottom);
   }
  }

  /// <summary>
  /// Maps an interval to pixels in proportion to the event's duration. If it starts at or before
  /// the event, the top line covers the whole row when the interval reaches the event end, or else
  /// its fraction: H 60, 20:00–21:00, interval ends 20:30 gives 30. If it starts inside, the bottom
  /// line begins at its fraction (20:15 gives 15) and runs to the bottom whatever the interval's
  /// end. Later intervals overwrite earlier ones.
  /// </summary>
  private void CalculationMarkLine(ref int FirstLineEnd, ref int SecondLineBegin, DateTime start, DateTime end, int H, BaseTypes.EpgEvent Event) {
   if (start <= Event.UtcTime) {
    if (end >= Event.UtcEndTime) {
     FirstLineEnd = H;
    }
    else {
     FirstLineEnd = (int)(H * ((end - Event.UtcTime).TotalSeconds / Event.Duration.TotalSeconds));
    }
   }
   else {
    SecondLineBegin = (int)(H * ((start - Event.UtcTime).TotalSeconds / Event.Duration.TotalSeconds));
   }
  }

  /// <summary>
  /// Called only for event rows. Overlap tests include both endpoints, so an interval ending
  /// exactly at the event start still marks it.
  /// </summary>
  private void CalculationMarkLines(EpgEventRect ev, Rectangle rect, int H) {
   ev.ResetLines();

   // Archive marks are set only when an end bound exists and the range overlaps the event.
   if (ev.IsEvent && ArchiveEndUtcTime != DateTime.MinValue && ArchiveEndUtcTime >= ev.Event.UtcTime && ArchiveBeginUtcTime <= ev.Event.UtcEndTime) {
    this.CalculationMarkLine(ref ev.FirstArchiveLineEnd, ref ev.SecondArchiveLineBegin, ArchiveBeginUtcTime, ArchiveEndUtcTime, H, ev.Event);
   }

   if (null != this.SchedulerIntervals) {
    foreach (SchedulerTimeInterval sti in this.SchedulerIntervals) {
     if (sti.UtcEnd >= ev.Event.UtcTime && sti.UtcStart <= ev.Event.UtcEndTime) {
       // Any scheduler type other than Record is drawn with the reminder pen.
       if (sti.Type == SchedulerTimeLineType.Record) {
       this.CalculationMarkLine(ref ev.FirstRecordLineEnd, ref ev.SecondRecordLineBegin, sti.UtcStart, sti.UtcEnd, H, ev.Event);
      }
      else {
       this.CalculationMarkLine(ref ev.FirstRemindLineEnd, ref ev.SecondRemindLineBegin, sti.UtcStart, sti.UtcEnd, H, ev.Event);
      }
     }
    }
   }
  }

  /// <summary>
  /// One routine both measures (needDraw false) and draws, so laid-out heights match what is
  /// painted. Time sits at the left, the caption wraps in the remaining width, and description and
  /// extra text follow below, then m_SpaceHeight. Returns the row height in pixels. In a draw call
  /// the marks come from offsets stored earlier and are then recomputed for the same height.
  /// </summary>
  private int RenderOrCalcEventItem(Graphics gr,EpgEventRect ev,Rectangle rect,bool needDraw) {
   Rectangle rect0 = rect;
   if (ev.IsEvent) {
    if(needDraw) {
     if (ev==m_CurrentEpgEvent) {
      // The highlight is darker when the host reports the panel as focused.
      Brush b = new SolidBrush(MagazineRenderEventsPanelBack.IMagazineRenderEventsPanelBack_IsPanelInFocus()?m_CurrentItemBackgroundInFocus:m_CurrentItemBackground);
      gr.FillRectangle(b,rect);
      b.Dispose();
     }
    }

    if (needDraw) {DrawMarkLines(gr,ev,rect0);}

    BaseTypes.LanguageID lngID = default(BaseTypes.LanguageID);
    BaseTypes.EpgEventText eet = ev.Event.GetDefaultEpgText(m_CopyOfDefaultLanguageID,ref lngID);

    SizeF szTime = gr.MeasureString(ev.TimeAndDurations, m_TimeFont);
    if (needDraw) gr.DrawString(ev.TimeAndDurations, m_TimeFont, m_TimeFontBrush,rect);

    // The caption starts 3 px right of the measured time text.
    int right = rect.Left+(int)szTime.Width+3;
    Rectangle rectCaption = new Rectangle(right,rect.Top,rect.Right-right,rect.Height);
    string s = eet.Caption;
    StringFormat sfmt = new StringFormat();
    if (Tools.MyStrings.IsRTLPresent(s, lngID)) {
     sfmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
    }

    SizeF szCaption = gr.MeasureString(s, m_CaptionFont, rectCaption.Width, sfmt);
    if (needDraw) gr.DrawString(s, m_CaptionFont, m_CaptionFontBrush,rectCaption,sfmt);

    // Adding 0.9 before truncating rounds most fractional heights up, so 14.2 becomes 15. The next
    // block starts under the taller of the time and the caption.
    rect.Y += m_SpacesInEvent + (int)(Math.Max(szTime.Height,szCaption.Height)+0.9);
 
    if (!this.m_bExternalDesctiptionMode) {
     string desc = eet.Description;
     // ParentControl 12 appends " (12+)".
     if (ev.Event.ParentControl > 0) {
      desc+=string.Format(" ({0}+)", ev.Event.ParentControl);
     }
     if (!string.IsNullOrEmpty(desc)) {
      // If measuring fails, szTime keeps the time text's size, which then sets the block height.
      try {
       szTime = gr.MeasureString(desc, m_DesctiptionFont,rect.Width);
      } catch {}
      // The description uses the caption's text direction flags.
      if (needDraw) gr.DrawString(desc, m_DesctiptionFont, m_DesctiptionFontBrush,rect,sfmt);
      rect.Y += m_SpacesInEvent + (int)(szTime.Height+0.9);
     }

     string desc2 = ev.AdditionDesctiption;
     if (!string.IsNullOrEmpty(desc2)) {
      try {
       szTime = gr.MeasureString(desc2, m_AdditionDescriptionFont,rect.Width);
      } catch {}
      if (needDraw) gr.DrawString(desc2,m_AdditionDescriptionFont, m_AdditionDescriptionFontBrush,rect,sfmt);
      // No in-row gap follows the extra text; only m_SpaceHeight is added below.
      rect.Y += (int)(szTime.Height+0.9);
     }
    }
    sfmt.Dispose();

    rect.Y += m_SpaceHeight;
   }
   else { // Folder

    if(needDraw) {
     gr.FillRectangle(m_FolderBackgroundBrush,rect);
     StringFormat sfmt = new StringFormat();
     sfmt.Alignment=StringAlignment.Center;
     gr.DrawString(ev.FolderCaption,m_FolderFont, m_FolderFontBrush,rect,sfmt);
     sfmt.Dispose();
    }
    // The header height is one line measured from "AA", not from the caption.
    SizeF szTime = gr.MeasureString("AA",m_FolderFont,rect.Width);
    rect.Y += (int)(szTime.Height+0.9);
   }
   int height = rect.Y-rect0.Y;
   // Mark offsets are relative to the row top and span the whole row height, including the gap.
   if (ev.IsEvent) {CalculationMarkLines(ev,rect0,height);}
   return height;
  }

  /// <summary>
  /// Rows are stored in panel coordinates, so the scroll value is subtracted. Rows ending above the
  /// view are skipped, and the loop stops at the first row starting below it, which relies on rows
  /// being ordered by Top.
  /// </summary>
  private void PaintTo(Graphics gr,Rectangle clipRect) {
   int scrollY = vScrollBar.Visible?vScrollBar.Value:0;
   int bottom = scrollY+clipRect.Height;

   int left = clipRect.Left;
   int width = clipRect.Width;

   foreach (EpgEventRect ev in m_EventsOfCurrentChannel) {
    if (ev.Top+ev.Height>=scrollY) {
     if (ev.Top>bottom) {return;}

     int ev_Top = ev.Top-scrollY;
     Rectangle rect = new Rectangle(left,ev_Top,width,ev.Height);
     RenderOrCalcEventItem(gr,ev,rect,true);
    }
   }
  }


  /// <summary>
  /// A false return from RefreshPositions means the layout changed width, so this paint draws
  /// nothing and requests another. The cache bitmap grows with the control but never shrinks.
  /// </summary>
  private void OnPaintHelper(PaintEventArgs e) {
   int vw = this.vScrollBar.Visible?this.vScrollBar.Width:0;
   int width =  ClientSize.Width-2*BORDER_SIZE-vw;
   int height = ClientSize.Height-2*BORDER_SIZE;
   if (!RefreshPositions(width, height)) {
    Invalidate();
    return;
   }

   if (m_EventsPanelPaintCache!=null) {
    if (m_EventsPanelPaintCache.Width<Width || m_EventsPanelPaintCache.Height<Height) {
     m_EventsPanelPaintCache.Dispose();
     m_EventsPanelPaintCache = null;
    }
   }

   if (m_bDoubleBufferRenderingMode && m_EventsPanelPaintCache==null) {
    m_EventsPanelPaintCache = new Bitmap(Width,Height);
   }

   // Only the bitmap Graphics is disposed below; e.Graphics belongs to the paint event.
   Graphics gr = m_bDoubleBufferRenderingMode?Graphics.FromImage(m_EventsPanelPaintCache):e.Graphics;
   gr.FillRectangle(m_BackgroundBrush,0,0,Width,Height);
   // The 3D border excludes the scrollbar's width; drawing is then clipped to the area inside it.
   ControlPaint.DrawBorder3D(gr,0,0,ClientSize.Width-vw, ClientSize.Height );

   Rectangle rectOfClientArea = new Rectangle(BORDER_SIZE,BORDER_SIZE,width,height);
   gr.SetClip(rectOfClientArea);

   PaintTo(gr,rectOfClientArea);
   if (m_bDoubleBufferRenderingMode) {
    e.Graphics.DrawImage(m_EventsPanelPaintCache,0,0);
    gr.Dispose();
   }
  }

  /// <summary>
  /// Holds a lock on EpgStorage while painting, so the paint serializes with any other code that
  /// locks the same object.
  /// </summary>
  protected override void OnPaint(PaintEventArgs e) {
   if (EpgStorage!=null) {
    lock(EpgStorage) {
     OnPaintHelper(e);
    }
   }
   else {
    OnPaintHelper(e);
   }
  }

  /// <summary>
  /// Win32 message codes used by WndProc.
  /// </summary>
  protected enum WM : int {
	 WM_NULL = 0,
	 WM_ERASEBKGND = 0x0014,
	 WM_PRINT = 0x0317
  }

  /// <summary>
  /// Background erasing is swallowed because OnPaintHelper fills the whole client area itself, and erasing
  /// first would cause flicker.
  /// </summary>
  protected override void WndProc(ref Message msg) {
   if ((int)WM.WM_ERASEBKGND==msg.Msg) {
    // A result of 1 tells Windows the background was erased, and WM_NULL makes the base handler
    // ignore the message.
    msg.Result = (System.IntPtr)1;
    msg.Msg = (int)WM.WM_NULL;
   }
   base.WndProc(ref msg);
  }

  /// <summary>
  /// Selects the first event whose start &lt;= time &lt; end. time is compared with UtcTime
  /// directly, so pass UTC. Nothing changes if no event matches or it is already selected.
  /// </summary>
  public void Goto(DateTime time) {
   EpgEventRect evr=null;
   foreach (EpgEventRect e in m_EventsOfCurrentChannel) {
    if (e.IsEvent && e.Event.UtcTime<=time && e.Event.UtcEndTime>time) {
     evr = e;break;
    }
   }

   if (evr!=null) {
    if (evr!=m_CurrentEpgEvent && evr.IsEvent) {
     SetCurrentEpgEvent(evr);
    }
   }
  }

  /// <summary>
  /// Scrolls so the selected item is visible. When the item fits and reaches below the view, its
  /// bottom is placed about a third of the way up from the bottom edge. For example, with a 300 px view and a 60 px item,
  /// the margin is min(Top, 80). Whenever the item's top is above the view, the top wins.
  /// </summary>
  private void EventEnsureVisible() {
   if (m_CurrentEpgEvent!=null) {
    int height = ClientSize.Height-2*BORDER_SIZE;
    if (m_CurrentEpgEvent.Height<height) {
     int b = m_CurrentEpgEvent.Height+m_CurrentEpgEvent.Top;
     int t = Math.Min(m_CurrentEpgEvent.Top,(height-m_CurrentEpgEvent.Height)/3);
     if (b>vScrollBar.Value+height) {vScrollBar.Value=Math.Min(vScrollBar.Maximum,b+t-height);}
    }
    if (m_CurrentEpgEvent.Top<vScrollBar.Value) {
     vScrollBar.Value = m_CurrentEpgEvent.Top;
    }
   }
  }

  /// <summary>
  /// Order matters: store, notify the host, scroll, repaint. EventEnsureVisible uses Top and Height
  /// from the last layout; RefreshPositions calls it again once a new layout exists.
  /// </summary>
  private void SetCurrentEpgEvent(EpgEventRect evr) {
   m_CurrentEpgEvent = evr;
   this.MagazineRenderEventsPanelBack.IMagazineRenderEventsPanelBack_SelectionChanged( (evr!=null)?evr.Event:null );
   EventEnsureVisible();
   Invalidate();
  }

  /// <summary>
  /// Returns null when nothing is selected or when the selected row is a header.
  /// </summary>
  public BaseTypes.EpgEvent GetCurrentEpgEvent() {
   if (m_CurrentEpgEvent!=null) {return m_CurrentEpgEvent.Event;}
   return null;
  }

  /// <summary>
  /// Counts header rows too, but a non-empty list always holds at least one event.
  /// </summary>
  public bool IsPressentEvents() {
   return m_EventsOfCurrentChannel.Count>0;
  }

  /// <summary>
  /// Moves by rows, skipping header rows, and selects only if the target is an event different from
  /// the current one. Home goes to the first event, and End goes to the last row.
  /// </summary>
  public void OnKey(Keys key) {
   if (m_EventsOfCurrentChannel.Count==0) {return;}

   int n=m_EventsOfCurrentChannel.IndexOf(m_CurrentEpgEvent);
   int oldn = n;
   if (n<0) {return;}
   int step = 1;
   switch (key) {
    case Keys.Next:
    case Keys.Down:
     // Page Down moves up to 10 rows without passing the end: at n 3 in 8 rows, step is 4, giving
     // n 7.
     step = (key==Keys.Next)?Math.Min(10,m_EventsOfCurrentChannel.Count-n-1):1;
     if (n+step<m_EventsOfCurrentChannel.Count) {
      n+=step;
      for (;n+1<m_EventsOfCurrentChannel.Count && !m_EventsOfCurrentChannel[n].IsEvent;n++) {}
     }
    break;
    case Keys.Prior:
    case Keys.Up:
     // Page Up moves up to 10 rows but never onto row 0: at n 5, step is 4, giving n 1. Up at n 1
     // does not move.
     step = (key==Keys.Prior)?Math.Min(10,n-1):1;
     if (n>step) {
      n-=step;
      for (;n>0 && !m_EventsOfCurrentChannel[n].IsEvent;n--) {}
     }
    break;
    case Keys.Home:
     n=0;
     for (;n+1<m_EventsOfCurrentChannel.Count && !m_EventsOfCurrentChannel[n].IsEvent;n++) {}
    break;
    case Keys.End:
     n=m_EventsOfCurrentChannel.Count-1;
    break;
   }

   if (n>=0 && n!=oldn && m_EventsOfCurrentChannel[n].IsEvent) {
    SetCurrentEpgEvent(m_EventsOfCurrentChannel[n]);
   }
  }

  /// <summary>
  /// Handles only navigation keys. base.OnKeyDown is never called, so handlers of the KeyDown event
  /// on this control are not raised.
  /// </summary>
  protected override void OnKeyDown(KeyEventArgs e) {
   switch (e.KeyCode) {
    case Keys.Prior:
    case Keys.Next:
    case Keys.End:
    case Keys.Home:
    case Keys.Up:
    case Keys.Down:
      OnKey(e.KeyCode);
      e.Handled=true;
     break;
   }
  }

  /// <summary>
  /// Marks arrow and paging keys as input, so the form does not use them for focus moves and they
  /// reach OnKeyDown; Left and Right are then ignored.
  /// </summary>
  protected override bool IsInputKey(Keys keyData) {
   return (keyData == Keys.Left || keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Right || keyData == Keys.End || keyData == Keys.Home || keyData == Keys.Next || keyData == Keys.Prior);
  }


  protected override void OnMouseDown(MouseEventArgs e) {
   // internal panel coord, not control !!!
   EpgEventRect evr=null;
   // Adds the scroll offset to turn the control y into a panel y.
   int mouseInRect = this.vScrollBar.Value+e.Y;

   for (int i=0; i<m_EventsOfCurrentChannel.Count; i++)
   {
    // Bounds are inclusive, so a pixel on a shared edge matches the upper row first.
    if (m_EventsOfCurrentChannel[i].Top<=mouseInRect &&
     m_EventsOfCurrentChannel[i].Top+m_EventsOfCurrentChannel[i].Height>=mouseInRect)
    {
     evr = m_EventsOfCurrentChannel[i];
     break;
    }
   }

   bool bFocused = Focused;
   Focus();
   if (evr!=null) {
    // A click always takes focus. It reselects the row when the panel was unfocused or the row
    // differs; a header click only focuses.
    if (!bFocused || evr != m_CurrentEpgEvent) {
     if (evr.IsEvent) {
      SetCurrentEpgEvent(evr);
     }
    }
   }
  }

  /// <summary>
  /// Scrolls by the raw wheel delta in pixels, usually 120 per notch, clamped to the scrollbar's
  /// range.
  /// </summary>
  protected override void OnMouseWheel(MouseEventArgs e) {
   int new_value = vScrollBar.Value-e.Delta;
   if (new_value<vScrollBar.Minimum) new_value=vScrollBar.Minimum;
   if (new_value>vScrollBar.Maximum) new_value=vScrollBar.Maximum;
   bool bInv = (vScrollBar.Value!=new_value);
   vScrollBar.Value = new_value;
   if (bInv) {Invalidate();}
  }

  /// <summary>
  /// Turns arrow and page steps into row jumps: from the first row whose Top is at or below the
  /// current value, it moves by NewValue - Value rows and snaps to that row's Top, capped at
  /// Maximum. For example, with rows at 0, 20 and 45 and value 0, one small increment gives 20. A
  /// step whose change runs against its sign keeps the old value; thumb drags pass unchanged.
  /// </summary>
  private void vScrollBar_Scroll(object sender, ScrollEventArgs e) {
   if (ScrollEventType.EndScroll==e.Type || vScrollBar==null || !vScrollBar.Visible) return;
   int d = 0;
   switch (e.Type) {
    case System.Windows.Forms.ScrollEventType.SmallIncrement:   d=1; break;
    case System.Windows.Forms.ScrollEventType.SmallDecrement:   d=-1; break;
    case System.Windows.Forms.ScrollEventType.LargeIncrement:   d=5; break;
    case System.Windows.Forms.ScrollEventType.LargeDecrement:   d=-5; break;
   }
   if (d!=0) {
    if (d*(e.NewValue-vScrollBar.Value)<0) {
     e.NewValue = e.OldValue;
    }
    else {
     d= e.NewValue-vScrollBar.Value;
     int n = -1;
     int y = vScrollBar.Value;
     for (int i=0; i<m_EventsOfCurrentChannel.Count; i++) {
      if (m_EventsOfCurrentChannel[i].Top>=y) {
       n=i;
       break;
      }
     }
     if (n>=0) {
      int nn = Math.Max(0,Math.Min(m_EventsOfCurrentChannel.Count-1,n+d));
      if (nn!=n) {e.NewValue = Math.Min(vScrollBar.Maximum, m_EventsOfCurrentChannel[nn].Top);}
     }
    }
   }
   Invalidate();
  }

  /// <summary>
  /// Row heights depend on width through text wrapping, so any resize forces a new layout.
  /// </summary>
  private void EventsPanel_Resize(object sender, EventArgs e) {
   ResetPositions();
   Invalidate();
  }

  /// <summary>
  /// Designer stub; it sets no properties.
  /// </summary>
  private void InitializeComponent() {
   this.SuspendLayout();
   // 
   // MagazineRenderEventsPanel
   // 
			this.ResumeLayout(false);

  }

 }
}
