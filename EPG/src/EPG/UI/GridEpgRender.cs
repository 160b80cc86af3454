/*
 * A grid-style programme guide control: a GridEpgRenderPanel fills the area above a bottom
 * description pane, and a splitter between them lets the user resize that pane. Most BaseEpgRender
 * overrides pass straight through to GridPanel, including navigation, search, zoom, keys, the
 * current channel and event, and appearance. When the selection changes, the SelectionChanged
 * handler turns the selected event into text (time range, caption, parental rating, encryption
 * note, description, content) for the read-only description box, which can grow its pane to fit.
 * Appearance goes in and out as RParams entries, and pixel sizes are divided by the UI scale
 * factor on export and multiplied by it on import.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Tools;
using IPDev.Skins;
using EPG.Data;
using BaseTypes;
using MeldaTraNet;
using EPG.UIForms;

namespace EPG.UI
{
  /// <summary>
  /// Holds no EPG state of its own beyond the description pane; grid state such as selection, zoom
  /// and channel list stays inside GridPanel, and the appearance properties below only forward to
  /// it.
  /// </summary>
  public class GridEpgRender : BaseEpgRender
  {
    #region Designer Stuff

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Bottom-docked pane whose Height is saved by GetSettingsForSave, restored by
    /// SetSettingForLoad and enlarged by DescriptionTextBox_TextChanged.
    /// </summary>
    public IPDev.Skins.SkinPanel DescriptionPanel;
    /// <summary>
    /// Read-only multiline box filling DescriptionPanel; its text and reading direction are set
    /// through SetDescriptionTextBoxText.
    /// </summary>
    public IPDev.Skins.SkinTextBox DescriptionTextBox;
    /// <summary>
    /// Docked at the bottom just above DescriptionPanel so dragging it resizes the pane; MinSize is
    /// 22.
    /// </summary>
    private IPDev.Skins.SkinSpliter descriptionSplitter;
    /// <summary>
    /// Does all drawing, hit testing and navigation; public so callers can reach panel members not
    /// forwarded here.
    /// </summary>
    public GridEpgRenderPanel GridPanel;

    #region " Windows Form Designer generated code "

    /// <summary>
    /// Builds the child controls first, then wires the selection handler, and in design mode fills
    /// the view with demo data from InitDemo.
    /// </summary>
    public GridEpgRender()
    {
      InitializeComponent();
      // Subscribed after InitializeComponent, so the handler cannot run before DescriptionTextBox
      // exists.
      SelectionChanged += new SelectionChangedEvent(SelectionChangedProc);
      if (MyDesignMode == true)
        InitDemo();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing == true)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// WinForms docks controls in reverse order of addition, so DescriptionPanel (added last) takes
    /// the bottom edge first, the splitter sits on top of it, and GridPanel fills what remains;
    /// changing the Controls.Add order changes this stacking.
    /// </summary>
    private void InitializeComponent()
    {
      IPDev.Skins.SkinRegionCollection skinRegionCollection1 = new IPDev.Skins.SkinRegionCollection(397, 39);
      IPDev.Skins.SkinRegionCollection skinRegionCollection2 = new IPDev.Skins.SkinRegionCollection(397, 3);
      this.DescriptionPanel = new IPDev.Skins.SkinPanel();
      this.DescriptionTextBox = new IPDev.Skins.SkinTextBox();
      this.descriptionSplitter = new IPDev.Skins.SkinSpliter();
      this.GridPanel = new EPG.UI.GridEpgRenderPanel();
      this.DescriptionPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // DescriptionPanel
      // 
      this.DescriptionPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.DescriptionPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.DescriptionPanel.BackColor = System.Drawing.Color.White;
      this.DescriptionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.DescriptionPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.DescriptionTextBox});
      this.DescriptionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.DescriptionPanel.Location = new System.Drawing.Point(0, 314);
      this.DescriptionPanel.Name = "DescriptionPanel";
      this.DescriptionPanel.Size = new System.Drawing.Size(397, 39);
      this.DescriptionPanel.SkinRegions = skinRegionCollection1;
      this.DescriptionPanel.TabIndex = 5;
      // 
      // DescriptionTextBox
      // 
      this.DescriptionTextBox.BackColor = System.Drawing.Color.White;
      this.DescriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.DescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DescriptionTextBox.Location = new System.Drawing.Point(0, 0);
      this.DescriptionTextBox.Multiline = true;
      this.DescriptionTextBox.Name = "DescriptionTextBox";
      this.DescriptionTextBox.ReadOnly = true;
      this.DescriptionTextBox.Size = new System.Drawing.Size(395, 37);
      this.DescriptionTextBox.TabIndex = 3;
      this.DescriptionTextBox.TabStop = false;
      this.DescriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);
      // 
      // descriptionSplitter
      // 
      this.descriptionSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.descriptionSplitter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.descriptionSplitter.Location = new System.Drawing.Point(0, 311);
      this.descriptionSplitter.MinSize = 22;
      this.descriptionSplitter.Name = "descriptionSplitter";
      this.descriptionSplitter.Size = new System.Drawing.Size(397, 3);
      this.descriptionSplitter.SkinRegions = skinRegionCollection2;
      this.descriptionSplitter.TabIndex = 6;
      this.descriptionSplitter.TabStop = false;
      // 
      // GridPanel
      // 
      this.GridPanel.BackColor = System.Drawing.Color.White;
      this.GridPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.GridPanel.ChNamesBackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
      this.GridPanel.ChNamesCurrentBackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
      this.GridPanel.ChNamesCurrentForegroundColor = System.Drawing.Color.Blue;
      this.GridPanel.ChNamesFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
      this.GridPanel.ChNamesForegroundColor = System.Drawing.Color.Black;
      this.GridPanel.ChNamesWidth = 100;
      this.GridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GridPanel.Location = new System.Drawing.Point(0, 0);
      this.GridPanel.Name = "GridPanel";
      this.GridPanel.SelectedId = -1;
      this.GridPanel.Size = new System.Drawing.Size(397, 311);
      this.GridPanel.TabIndex = 7;
      this.GridPanel.TelecastSpaceColor = System.Drawing.Color.OldLace;
      this.GridPanel.TimeScaleBackColor = System.Drawing.Color.White;
      this.GridPanel.TimeScaleCurTimeLineColor = System.Drawing.Color.Red;
      this.GridPanel.TimeScaleDateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
      this.GridPanel.TimeScaleFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.GridPanel.TimeScaleForegroundColor = System.Drawing.Color.Black;
      this.GridPanel.TimeScaleHeight = 40;
      this.GridPanel.TimeScaleLineColor = System.Drawing.Color.Silver;
      this.GridPanel.TimeScaleScale2 = 5;
      // 
      // GridEpgRender
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.GridPanel);
      this.Controls.Add(this.descriptionSplitter);
      this.Controls.Add(this.DescriptionPanel);
      this.Name = "GridEpgRender";
      this.Size = new System.Drawing.Size(397, 353);
      this.DescriptionPanel.ResumeLayout(false);
      this.DescriptionPanel.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    #endregion

    #region BaseEpgRender Interface

    public override ERender GetRenderType() { return ERender.Grid; }
    /// <summary>
    /// Constant key string returned to callers that name this renderer's settings.
    /// </summary>
    public override string GetSettingsKeyName() { return "Grid"; }

    /// <summary>
    /// The base is initialised first, then the panel receives this control as its owner along with
    /// the same parameters and back API.
    /// </summary>
    public override void Init(EPGChannelListHelperParams p, IEpgRenderBackAPI EpgRenderBack)
    {
      base.Init(p, EpgRenderBack);
      GridPanel.Init(this, p, EpgRenderBack);
    }

    /// <summary>
    /// GDI objects such as fonts, brushes and pens are owned by the panel, so cleanup is delegated
    /// to it entirely.
    /// </summary>
    protected override void DestoryAllGdiResources()
    {
      GridPanel.DestoryAllGdiResources();
    }

    //-------------------------------------------------------------
    public override StringDictionary GetSettingsForSave()
    {
      // Only the description pane height is persisted, as a decimal string, e.g. a height of 39 is
      // stored as "39".
      StringDictionary table = new StringDictionary();
      table["DescriptionPanel.Height"] = this.DescriptionPanel.Height.ToString();
      return table;
    }
    //-------------------------------------------------------------
    public override void SetSettingForLoad(Dictionary<string, string> table)
    {
      // Keys are matched case-insensitively through ToLower, and unknown keys are ignored. A value
      // that fails to parse leaves value at 0, so "abc", "0" and "-5" all give a height of 10,
      // while "120" gives 120. If two keys differ only in case, the one enumerated last wins.
      int value;
      foreach (string key in table.Keys)
      {
        string lowerKey = key.ToLower();
        if (lowerKey == "descriptionpanel.height")
        {
          int.TryParse(table[key], out value);
          if (value < 1)
            value = 10;
          this.DescriptionPanel.Height = value;
        }

      }

    }

    //-------------------------------------------------------------
    public override void Goto(ChannelID id, DateTime time)
    {
      GridPanel.Goto(id, time);
    }
    //-------------------------------------------------------------
    public override bool FindText(string text, bool IgnoreCase, bool bNext)
    {
      // With bNext the search resumes after the currently selected channel and event start time;
      // otherwise it passes a null channel and DateTime.MinValue, and the panel decides where a
      // fresh search starts.
      ChannelID id;
      DateTime time;
      EpgEvent currEpgEvent = bNext ? GetCurrentEpgEvent() : null;
      EpgChannel currentChannel = bNext ? GetCurrentEpgChannel() : null;

      // The match is looked up in the current default language; on a hit the grid jumps to the
      // found channel and time, and on a miss the selection is left unchanged.
      if (true == GridPanel.Find(text, IgnoreCase, currentChannel, (currEpgEvent != null) ? currEpgEvent.UtcTime : DateTime.MinValue, out id, out time, this.m_DefaultLanguageID))
      {
        this.Goto(id, time);
        return true;
      }
      else
      {
        return false;
      }

    }
    //-------------------------------------------------------------
    public override void SetDefaultLanguageID(LanguageID id)
    {
      // The base records the new language before the panel redraws, and then the description is
      // rebuilt so it is also shown in the new language.
      base.SetDefaultLanguageID(id);

      GridPanel.RefreshAfterLaguageChanged(id);

      
      LanguageID LangID = new LanguageID();
      string s1 = "";
      // The current event's text is read while EpgStorage is locked; GetEventText takes the same
      // lock again, which is allowed because a C# lock is re-entrant on the same thread.
      lock (this.EpgStorage)
      {
        EpgEvent ev = GetCurrentEpgEvent();
        if (ev != null)
        {
          s1 = GetNotNullEventText(ev,false);
        }
      }

      // Assigned outside the lock. With no current event s1 stays empty and the description is
      // cleared.
      SetDescriptionTextBoxText(s1, Tools.MyStrings.IsRTLPresent(s1, LangID));
    }
    //-------------------------------------------------------------
    private void SetDescriptionTextBoxText(string s, bool rtl)
    {
      // Setting Text raises TextChanged, so the pane may grow before RightToLeft is applied.
      this.DescriptionTextBox.Text = s;
      this.DescriptionTextBox.RightToLeft = rtl ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;

    }
    //-------------------------------------------------------------
    public override void SetZoom(int pesent)
    {
      // The zoom percentage is passed to the panel unchanged.
      GridPanel.SetZoom(pesent);
    }
    //-------------------------------------------------------------
    public override EpgChannel GetCurrentEpgChannel()
    {
      // Used here by FindText, SendKey and SetDefaultLanguageID to learn what the grid has
      // selected.
      return GridPanel.GetCurrentEpgChannel();

    }
    //-------------------------------------------------------------
    public override EpgEvent GetCurrentEpgEvent()
    {
      return GridPanel.GetCurrentEpgEvent();
    }
    //-------------------------------------------------------------
    public override void UpdateChannelList(EPGChannelListHelperParams p)
    {
      // The base is updated before the panel, following the same order as Init.
      base.UpdateChannelList(p);

      GridPanel.UpdateChannelList(p);
    }
    //-------------------------------------------------------------
    public override void SendKey(Keys keyData, ref bool request_close)
    {
      // Only Enter and the four arrow keys are handled; every other key returns with request_close
      // false.
      request_close = false;
      switch (keyData)
      {
        case Keys.Enter:
          {
            // Enter always ends with request_close true, whether or not a channel is selected or
            // switched.
            request_close = true;

            if (this.GetCurrentEpgChannel() != null)
            {
              // DateTime.MinValue marks "no archived start time", meaning the channel is switched
              // without a position in the archive.
              DateTime dt = DateTime.MinValue;

              EpgEvent ev = GetCurrentEpgEvent();
              // The selected event's start time is used only when the event lies in the archive
              // for the selected channel's ID.
              if ((ev != null) && CommonFunctions.IsInArchive(this.EpgRenderBackAPI, this.GetCurrentEpgChannel().OrigenalChannel.m_ID, ev) == true)
              {
                dt = ev.UtcTime;
              }

              // Without an archive time, picking the channel that is already playing closes the
              // guide without switching. For example, Enter on a live event of the current channel
              // just closes it.
              if (dt == DateTime.MinValue)
              {
                Channel ch = this.EpgRenderBackAPI.IEpgRenderBackAPI_GetCurrentChannel();
                if ((ch != null) && (ch.m_ID.CompareIDes(this.GetCurrentEpgChannel().OrigenalChannel.m_ID) == 0))
                {
                  request_close = true;
                  return;
                }

              }

              // Otherwise the channel is switched, passing the archive start time or MinValue.
              this.EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(this.CurrentChannelID, dt);
            }
            request_close = true;
            break;

          }
        case Keys.Left:
        case Keys.Up:
        case Keys.Right:
        case Keys.Down:
          // Arrow keys move the grid selection and never request closing.
          GridPanel.OnArrowKey(keyData);
          break;
      }
      return;
    }

    public override List<EpgChannel> GetEpgChannelList() { return GridPanel.GetEpgChannelList(); }


    //-------------------------------------------------------------
    public override void GetParameters(RParams p)
    {
      // Each appearance value is exported with a type tag that tells the receiver how to read the
      // value.
      p.AddP(RParams.EID.Grid_ContentBackColor, RParams.EType.Color, GridPanel.TelecastContentBackColor);
      p.AddP(RParams.EID.Grid_ContentTextColor, RParams.EType.Color, GridPanel.TelecastContentTextColor);
      p.AddP(RParams.EID.Grid_Font, RParams.EType.Font, GridPanel.TelecastFont);
      p.AddP(RParams.EID.Grid_BackColor, RParams.EType.Color, GridPanel.TelecastBackColor);
      p.AddP(RParams.EID.Grid_ForegroundColor, RParams.EType.Color, GridPanel.TelecastForegroundColor);
      p.AddP(RParams.EID.Grid_ActiveBackColor, RParams.EType.Color, GridPanel.TelecastActiveBackColor);
      p.AddP(RParams.EID.Grid_ActiveForegroundColor, RParams.EType.Color, GridPanel.TelecastActiveForegroundColor);
      p.AddP(RParams.EID.Grid_RecordBackColor, RParams.EType.Color, GridPanel.TelecastRecordBackColor);
      p.AddP(RParams.EID.Grid_RecordForegroundColor, RParams.EType.Color, GridPanel.TelecastRecordForegroundColor);
      p.AddP(RParams.EID.Grid_ActiveRecordBackColor, RParams.EType.Color, GridPanel.TelecastActiveRecordBackColor);
      p.AddP(RParams.EID.Grid_ActiveRecordForegroundColor, RParams.EType.Color, GridPanel.TelecastActiveRecordForegroundColor);
      p.AddP(RParams.EID.Grid_ReminderBackColor, RParams.EType.Color, GridPanel.TelecastReminderBackColor);
      p.AddP(RParams.EID.Grid_ReminderForegroundColor, RParams.EType.Color, GridPanel.TelecastReminderForegroundColor);
      p.AddP(RParams.EID.Grid_ActiveReminderBackColor, RParams.EType.Color, GridPanel.TelecastActiveReminderBackColor);
      p.AddP(RParams.EID.Grid_ActiveReminderForegroundColor, RParams.EType.Color, GridPanel.TelecastActiveReminderForegroundColor);
      p.AddP(RParams.EID.Grid_SelectedBackColor, RParams.EType.Color, GridPanel.TelecastSelectedBackColor);
      p.AddP(RParams.EID.Grid_SelectedForegroundColor, RParams.EType.Color, GridPanel.TelecastSelectedForegroundColor);
      p.AddP(RParams.EID.Grid_SelectedRecordBackColor, RParams.EType.Color, GridPanel.TelecastSelectedRecordBackColor);
      p.AddP(RParams.EID.Grid_SelectedRecordForegroundColor, RParams.EType.Color, GridPanel.TelecastSelectedRecordForegroundColor);
      p.AddP(RParams.EID.Grid_SelectedReminderBackColor, RParams.EType.Color, GridPanel.TelecastSelectedReminderBackColor);
      p.AddP(RParams.EID.Grid_SelectedReminderForegroundColor, RParams.EType.Color, GridPanel.TelecastSelectedReminderForegroundColor);
      p.AddP(RParams.EID.Grid_SpaceColor, RParams.EType.Color, GridPanel.TelecastSpaceColor);
      p.AddP(RParams.EID.Grid_LineColor, RParams.EType.Color, GridPanel.TelecastLineColor);
      // Pixel sizes are divided by the UI scale factor and rounded, so they are stored unscaled; a
      // height of 60 at scale 1.5 is exported as 40.
      p.AddP(RParams.EID.Grid_TimeScaleHeight, RParams.EType.Int, (int)Math.Round(GridPanel.TimeScaleHeight / CMyOptions._m.UI.m_ScaleF));
      p.AddP(RParams.EID.Grid_TimeScaleFont, RParams.EType.Font, GridPanel.TimeScaleFont);
      p.AddP(RParams.EID.Grid_TimeScaleDateFont, RParams.EType.Font, GridPanel.TimeScaleDateFont);
      p.AddP(RParams.EID.Grid_TimeScaleBackColor, RParams.EType.Color, GridPanel.TimeScaleBackColor);
      p.AddP(RParams.EID.Grid_TimeScaleForegroundColor, RParams.EType.Color, GridPanel.TimeScaleForegroundColor);
      p.AddP(RParams.EID.Grid_TimeScaleLineColor, RParams.EType.Color, GridPanel.TimeScaleLineColor);
      p.AddP(RParams.EID.Grid_TimeScaleCurTimeLineColor, RParams.EType.Color, GridPanel.TimeScaleCurTimeLineColor);
      // Same unscaling as TimeScaleHeight, e.g. 100 pixels at scale 1.25 gives 80.
      p.AddP(RParams.EID.Grid_ChNamesWidth, RParams.EType.Int, (int)Math.Round(GridPanel.ChNamesWidth / CMyOptions._m.UI.m_ScaleF));
      p.AddP(RParams.EID.Grid_ChNamesFont, RParams.EType.Font, GridPanel.ChNamesFont);
      p.AddP(RParams.EID.Grid_ChNamesBackColor, RParams.EType.Color, GridPanel.ChNamesBackColor);
      p.AddP(RParams.EID.Grid_ChNamesForegroundColor, RParams.EType.Color, GridPanel.ChNamesForegroundColor);
      p.AddP(RParams.EID.Grid_ChNamesCurrentBackColor, RParams.EType.Color, GridPanel.ChNamesCurrentBackColor);
      p.AddP(RParams.EID.Grid_ChNamesCurrentForegroundColor, RParams.EType.Color, GridPanel.ChNamesCurrentForegroundColor);
    }
    //-------------------------------------------------------------
    public override void SetParameters(RParams parameters)
    {
      // Layout is suspended around the loop so that many property changes produce a single
      // relayout at the end.
      SuspendLayout();
      foreach (RParams.Parameter p in parameters.List)
      {
        // Each entry is applied in its own try, so a Value of the wrong type (the cast throws) is
        // skipped silently and the remaining entries are still applied. IDs without a case are
        // ignored.
        try
        {
          switch (p.ID)
          {
            case RParams.EID.Grid_ContentBackColor:
              GridPanel.TelecastContentBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ContentTextColor:
              GridPanel.TelecastContentTextColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_Font:
              GridPanel.TelecastFont = (Font)p.Value;
              break;
            case RParams.EID.Grid_BackColor:
              GridPanel.TelecastBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ForegroundColor:
              GridPanel.TelecastForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveBackColor:
              GridPanel.TelecastActiveBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveForegroundColor:
              GridPanel.TelecastActiveForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_RecordBackColor:
              GridPanel.TelecastRecordBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_RecordForegroundColor:
              GridPanel.TelecastRecordForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveRecordBackColor:
              GridPanel.TelecastActiveRecordBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveRecordForegroundColor:
              GridPanel.TelecastActiveRecordForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ReminderBackColor:
              GridPanel.TelecastReminderBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ReminderForegroundColor:
              GridPanel.TelecastReminderForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveReminderBackColor:
              GridPanel.TelecastActiveReminderBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ActiveReminderForegroundColor:
              GridPanel.TelecastActiveReminderForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedBackColor:
              GridPanel.TelecastSelectedBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedForegroundColor:
              GridPanel.TelecastSelectedForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedRecordBackColor:
              GridPanel.TelecastSelectedRecordBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedRecordForegroundColor:
              GridPanel.TelecastSelectedRecordForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedReminderBackColor:
              GridPanel.TelecastSelectedReminderBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SelectedReminderForegroundColor:
              GridPanel.TelecastSelectedReminderForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_SpaceColor:
              GridPanel.TelecastSpaceColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_LineColor:
              GridPanel.TelecastLineColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleHeight:
              // The reverse of GetParameters, truncated by the cast: 40 at scale 1.5 gives 60,
              // while an exported 41 (from 61 pixels) comes back as 61.5, which truncates to 61.
              GridPanel.TimeScaleHeight = (int)((int)p.Value * CMyOptions._m.UI.m_ScaleF);
              break;
            case RParams.EID.Grid_TimeScaleFont:
              GridPanel.TimeScaleFont = (Font)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleDateFont:
              GridPanel.TimeScaleDateFont = (Font)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleBackColor:
              GridPanel.TimeScaleBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleForegroundColor:
              GridPanel.TimeScaleForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleLineColor:
              GridPanel.TimeScaleLineColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_TimeScaleCurTimeLineColor:
              GridPanel.TimeScaleCurTimeLineColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ChNamesWidth:
              // Scaled back the same way as TimeScaleHeight, e.g. 80 at scale 1.25 gives 100.
              GridPanel.ChNamesWidth = (int)((int)p.Value * CMyOptions._m.UI.m_ScaleF);
              break;
            case RParams.EID.Grid_ChNamesFont:
              GridPanel.ChNamesFont = (Font)p.Value;
              break;
            case RParams.EID.Grid_ChNamesBackColor:
              GridPanel.ChNamesBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ChNamesForegroundColor:
              GridPanel.ChNamesForegroundColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ChNamesCurrentBackColor:
              GridPanel.ChNamesCurrentBackColor = (Color)p.Value;
              break;
            case RParams.EID.Grid_ChNamesCurrentForegroundColor:
              GridPanel.ChNamesCurrentForegroundColor = (Color)p.Value;
              break;
          }
        }
        catch
        {
        }

      }
      // A single layout pass applies all the changes made above.
      ResumeLayout();
    }
    #endregion

    /// <summary>
    /// Reads and writes the panel's field directly, without validation or a redraw here.
    /// </summary>
    public bool bDoubleBufferRenderingMode
    {
      get { return GridPanel.m_bDoubleBufferRenderingMode; }
      set { GridPanel.m_bDoubleBufferRenderingMode = value; }
    }
    /// <summary>
    /// These properties forward to GridPanel and store nothing in this control, so setting one
    /// changes the panel at once.
    /// </summary>
    public Color TelecastContentBackColor { get { return GridPanel.TelecastContentBackColor; } set { GridPanel.TelecastContentBackColor = value; } }
    public Color TelecastContentTextColor { get { return GridPanel.TelecastContentTextColor; } set { GridPanel.TelecastContentTextColor = value; } }
    public Font TelecastFont { get { return GridPanel.TelecastFont; } set { GridPanel.TelecastFont = value; } }
    public Color TelecastBackColor { get { return GridPanel.TelecastBackColor; } set { GridPanel.TelecastBackColor = value; } }
    public Color TelecastForegroundColor { get { return GridPanel.TelecastForegroundColor; } set { GridPanel.TelecastForegroundColor = value; } }
    public Color TelecastActiveBackColor { get { return GridPanel.TelecastActiveBackColor; } set { GridPanel.TelecastActiveBackColor = value; } }
    public Color TelecastActiveForegroundColor { get { return GridPanel.TelecastActiveForegroundColor; } set { GridPanel.TelecastActiveForegroundColor = value; } }
    public Color TelecastRecordBackColor { get { return GridPanel.TelecastRecordBackColor; } set { GridPanel.TelecastRecordBackColor = value; } }
    public Color TelecastRecordForegroundColor { get { return GridPanel.TelecastRecordForegroundColor; } set { GridPanel.TelecastRecordForegroundColor = value; } }
    public Color TelecastActiveRecordBackColor { get { return GridPanel.TelecastActiveRecordBackColor; } set { GridPanel.TelecastActiveRecordBackColor = value; } }
    public Color TelecastActiveRecordForegroundColor { get { return GridPanel.TelecastActiveRecordForegroundColor; } set { GridPanel.TelecastActiveRecordForegroundColor = value; } }
    public Color TelecastReminderBackColor { get { return GridPanel.TelecastReminderBackColor; } set { GridPanel.TelecastReminderBackColor = value; } }
    public Color TelecastReminderForegroundColor { get { return GridPanel.TelecastReminderForegroundColor; } set { GridPanel.TelecastReminderForegroundColor = value; } }
    public Color TelecastActiveReminderBackColor { get { return GridPanel.TelecastActiveReminderBackColor; } set { GridPanel.TelecastActiveReminderBackColor = value; } }
    public Color TelecastActiveReminderForegroundColor { get { return GridPanel.TelecastActiveReminderForegroundColor; } set { GridPanel.TelecastActiveReminderForegroundColor = value; } }
    public Color TelecastSelectedBackColor { get { return GridPanel.TelecastSelectedBackColor; } set { GridPanel.TelecastSelectedBackColor = value; } }
    public Color TelecastSelectedForegroundColor { get { return GridPanel.TelecastSelectedForegroundColor; } set { GridPanel.TelecastSelectedForegroundColor = value; } }
    public Color TelecastSelectedRecordBackColor { get { return GridPanel.TelecastSelectedRecordBackColor; } set { GridPanel.TelecastSelectedRecordBackColor = value; } }
    public Color TelecastSelectedRecordForegroundColor { get { return GridPanel.TelecastSelectedRecordForegroundColor; } set { GridPanel.TelecastSelectedRecordForegroundColor = value; } }
    public Color TelecastSelectedReminderBackColor { get { return GridPanel.TelecastSelectedReminderBackColor; } set { GridPanel.TelecastSelectedReminderBackColor = value; } }
    public Color TelecastSelectedReminderForegroundColor { get { return GridPanel.TelecastSelectedReminderForegroundColor; } set { GridPanel.TelecastSelectedReminderForegroundColor = value; } }
    public Color TelecastSpaceColor { get { return GridPanel.TelecastSpaceColor; } set { GridPanel.TelecastSpaceColor = value; } }
    public Color TelecastLineColor { get { return GridPanel.TelecastLineColor; } set { GridPanel.TelecastLineColor = value; } }
    public int TimeScaleHeight { get { return GridPanel.TimeScaleHeight; } set { GridPanel.TimeScaleHeight = value; } }
    /// <summary>
    /// Forwarded like the others but not part of the RParams set exchanged by GetParameters and
    /// SetParameters.
    /// </summary>
    public int TimeScaleScale2 { get { return GridPanel.TimeScaleScale2; } set { GridPanel.TimeScaleScale2 = value; } }
    public Font TimeScaleFont { get { return GridPanel.TimeScaleFont; } set { GridPanel.TimeScaleFont = value; } }
    public Font TimeScaleDateFont { get { return GridPanel.TimeScaleDateFont; } set { GridPanel.TimeScaleDateFont = value; } }
    public Color TimeScaleBackColor { get { return GridPanel.TimeScaleBackColor; } set { GridPanel.TimeScaleBackColor = value; } }
    public Color TimeScaleForegroundColor { get { return GridPanel.TimeScaleForegroundColor; } set { GridPanel.TimeScaleForegroundColor = value; } }
    public Color TimeScaleLineColor { get { return GridPanel.TimeScaleLineColor; } set { GridPanel.TimeScaleLineColor = value; } }
    public Color TimeScaleCurTimeLineColor { get { return GridPanel.TimeScaleCurTimeLineColor; } set { GridPanel.TimeScaleCurTimeLineColor = value; } }
    public int ChNamesWidth { get { return GridPanel.ChNamesWidth; } set { GridPanel.ChNamesWidth = value; } }
    public Font ChNamesFont { get { return GridPanel.ChNamesFont; } set { GridPanel.ChNamesFont = value; } }
    public Color ChNamesBackColor { get { return GridPanel.ChNamesBackColor; } set { GridPanel.ChNamesBackColor = value; } }
    public Color ChNamesForegroundColor { get { return GridPanel.ChNamesForegroundColor; } set { GridPanel.ChNamesForegroundColor = value; } }
    public Color ChNamesCurrentBackColor { get { return GridPanel.ChNamesCurrentBackColor; } set { GridPanel.ChNamesCurrentBackColor = value; } }
    public Color ChNamesCurrentForegroundColor { get { return GridPanel.ChNamesCurrentForegroundColor; } set { GridPanel.ChNamesCurrentForegroundColor = value; } }

    /// <summary>
    /// Channel changes in the storage are handed to the panel to process.
    /// </summary>
    protected override void OnChannelChangedEvent(EpgDataStorage storage, EpgChannelChangedEventArgs args)
    {
      GridPanel.ProcessChannelChange();
    }

    delegate void ProcessChannelChangeDelegate();


    /// <summary>
    /// Scheduler changes are forwarded with the original sender and arguments.
    /// </summary>
    protected override void OnSchedulerListChanged(object sender, EventArgs e)
    {
      GridPanel.OnSchedulerListChanged(sender, e);
    }

    //-------------------------------------------------------------
    private void SelectionChangedProc(BaseEpgRender render, EpgEvent ev)
    {
      // ev may be null; GetNotNullEventText then returns an empty string, which clears the
      // description.
      LanguageID LangID = new LanguageID();
      string s1 = GetNotNullEventText(ev, false);
      this.SetDescriptionTextBoxText(s1, Tools.MyStrings.IsRTLPresent(s1, LangID));
    }
    //-------------------------------------------------------------

    private void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
    {
      // Runs only with auto-size on and more than 10 characters of text. It measures the text
      // wrapped at the box's client width and grows the pane by the shortfall plus 1: with a pane
      // of 39, a client height of 37 and a measured 52.4, the new height is 39 - 37 + 52 + 1 = 55.
      // The pane never shrinks here, and the Graphics is released by the using block.
      if ((DescriptionAutoSize == true) && (DescriptionTextBox.Text.Length > 10))
      {
        using (Graphics MyGraph = this.CreateGraphics())
        {
          SizeF siz = MyGraph.MeasureString(DescriptionTextBox.Text, DescriptionTextBox.Font, DescriptionTextBox.ClientSize.Width);
          if (siz.Height > DescriptionTextBox.ClientSize.Height)
          {
            this.DescriptionPanel.Height = this.DescriptionPanel.Height - DescriptionTextBox.ClientSize.Height + (int)siz.Height + 1;
          }
        }
      }
    }


    //-------------------------------------------------------------

    private string GetNotNullEventText(EpgEvent ev, bool forHint)
    {
      // Null parts become empty strings. The title is prepended with a CRLF only when the body is
      // non-empty, so an event with only a title produces an empty result.
      string title;
      string s1 = GetEventText(ev, out title, forHint);

      if (s1 == null) s1 = "";
      if (title == null) title = "";

      if ((s1 != "") && (title != "")) s1 = title + "\r\n" + s1;

      return s1;
    }

    //-------------------------------------------------------------

    public string GetEventText(EpgEvent tData, out string title, bool forHint)
    {
      // For a null event both title and result stay null. Otherwise title is "start - end
      // caption" from UTC times, and the body is built under the storage lock in this order:
      // parental rating and encryption note, description, then content text.
      title = null;
      string s = null;
      lock (this.EpgStorage)
      {
        if (tData != null)
        {
          EpgEventText eventText = tData.GetDefaultEpgText(this.m_DefaultLanguageID);
          title = Tools.TimeFormat.ShortTimeStringUtc(tData.UtcTime) + " - " + Tools.TimeFormat.ShortTimeStringUtc(tData.UtcEndTime) + "   " + eventText.Caption;

          s = "";
          // A rating of 16 gives "16+"; zero or negative ratings are omitted.
          if (tData.ParentControl > 0)
            s += tData.ParentControl.ToString() + "+";

          if (tData.IsCrypted)
          {
            // Separates the rating from the encryption note, e.g. "16+, " followed by the
            // localised string.
            if (s != "") s += ", ";
            s += this.EpgRenderBackAPI.IEpgRenderBackAPI_GetString(ELocalStrings.EPG_Encrypted);
          }
          // The rating and encryption line gets its own line break only if anything was written to
          // it.
          if (s != "") s += "\r\n";


          s += eventText.Description;
          // If the body is still empty at this point, no blank line is added, so the content text
          // (if any) starts on the first line.
          if (s != "") s += "\r\n";

          string contentStr = tData.GetContentAsString(this.m_DefaultLanguageID);
          if (!String.IsNullOrEmpty(contentStr))
            s = s + contentStr + "\r\n";

          // For hints the body is cut to 500 characters plus "...", then rebuilt word by word with
          // a CRLF after every tenth word. Every word is followed by a space, so 25 words give
          // breaks after words 10 and 20 and end in a trailing space.
          if (forHint)
          {
            if (s.Length > 500) s = s.Substring(0, 500) + "...";
            string[] words = s.Split(' ');
            s = "";
            for (int i = 0; i < words.Length; i++)
            {
              s += words[i] + " ";
              if (((i + 1) % 10) == 0)
                s += "\r\n";
            }
          }
        }
      }
      // Returns null only when tData was null; otherwise the string is possibly empty.
      return s;
    }


  } // end of class GridEpgRender

} // end of namespace EPG.UI
