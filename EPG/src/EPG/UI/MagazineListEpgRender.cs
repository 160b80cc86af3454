/*
 * Shows an EPG view with a channel list on the left and the selected channel's events on the
 * right, with an optional description box below the events. Channel rows come from an
 * EpgChannelListHelper whose items are built through CreateEPGDispChannelBaseHelper. The list box
 * holds only empty placeholder strings, and DrawItem paints each row from ChannelList.Channels at
 * the same index. Selecting a row sets m_CurrentChannel and hands its events to
 * MagazineRenderEventsPanel. A 500 ms timer, started on Load, applies queued storage changes under
 * the EpgStorage lock. Keys, focus and most appearance settings are routed between the list and
 * that panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IPDev.Skins;
using EPG.Data;
using EPG.UIForms;
using BaseTypes;
using Tools;
using CrossPlatformCpp;

namespace EPG.UI
{
	public class MagazineListEpgRender : BaseEpgRender, MagazineRenderEventsPanel.IMagazineRenderEventsPanelBack
	{
		/// <summary>
		/// Owns the channel and folder rows; its Channels list must stay index-aligned with
		/// channelListView.Items, because drawing and selection index straight into it.
		/// </summary>
		EpgChannelListHelper<MagazineListEpgRender.ChannelListBoxItem, List<ChannelListBoxItem>> ChannelList;
		/// <summary>
		/// Channel of the selected row, or null when nothing or a folder row is selected; every
		/// events-panel query reads it.
		/// </summary>
		EpgChannel m_CurrentChannel = null;

		#region Create list
		/// <summary>
		/// Adapter passed to ChannelList as its item factory, so the render's own factory method
		/// can stay private.
		/// </summary>
		class CreateEPGDispChannelBaseHelper : ICreateEPGDispChannelBase<MagazineListEpgRender.ChannelListBoxItem>
		{
			MagazineListEpgRender Render;
			public CreateEPGDispChannelBaseHelper(MagazineListEpgRender p)
			{
				Render = p;
			}
			public ChannelListBoxItem ICreateEPGDispChannelBase_Create(EpgChannel chData, string header, object param)
			{
				return Render.ICreateEPGDispChannelBase_Create(chData, header, param);
			}
		};
		CreateEPGDispChannelBaseHelper m_CreateEPGDispChannelBaseHelper;
		/// <summary>
		/// One row of the channel list; a row with no Channel is a folder header, and a
		/// TypeImageIndex of -1 means no channel-type image is drawn.
		/// </summary>
		class ChannelListBoxItem
		{
			public EpgChannel Channel = null;
			public bool IsFolder { get { return Channel == null; } }
			public string Caption = "";
			public int TypeImageIndex = -1;
			public string ChannelNumberText = "";
		}
		#endregion

		/// <summary>
		/// When set, the list width is recomputed from measured row contents and is neither saved
		/// nor restored from settings.
		/// </summary>
		bool m_bAutoChannelListWidth = false;

		/// <summary>
		/// Logical focus used by key routing, selection colours and IsPanelInFocus; it can differ
		/// from the real WinForms focus.
		/// </summary>
		Control m_FocusedControl = null;
		/// <summary>
		/// Starts true so the first RefreshChannels does a full list build instead of applying
		/// queued changes.
		/// </summary>
		bool m_bChannelListReset = true;

		private System.ComponentModel.IContainer components = null;
		private IPDev.Skins.SkinPanel RightPanel;
		private System.Windows.Forms.Timer timer1;
		private MagazineRenderEventsPanel EventsPanel;
		private IPDev.Skins.SkinListBox channelListView;
		private IPDev.Skins.SkinSpliter telecastSplitter;
		private IPDev.Skins.SkinSpliter descriptionSplitter;
		private IPDev.Skins.SkinTextBox DescriptionTextBox;

		/// <summary>
		/// The order matters: controls must exist before the panel is given its back interface, and
		/// the helper must exist before ChannelList, which takes it as its factory.
		/// </summary>
		public MagazineListEpgRender()
		{
			InitializeComponent();

			EventsPanel.Init(this);

			InitDefaultValues();

			channelListView.BackColor = EventsPanel.BackgroundColor;

			m_CreateEPGDispChannelBaseHelper = new CreateEPGDispChannelBaseHelper(this);
			ChannelList = new EpgChannelListHelper<ChannelListBoxItem, List<ChannelListBoxItem>>(m_CreateEPGDispChannelBaseHelper, true);
			ChannelHeightCalculculation();
			this.descriptionSplitter.Visible = false;
			this.DescriptionTextBox.Visible = false;
			
			if (MyDesignMode)
			{
				InitDemo();
				Load += new EventHandler(MyLoad);
			}
			// Bringing the Fill-docked panel to the front makes WinForms dock it last, so it takes
			// only the space left by the list and splitter.
			RightPanel.BringToFront();
		}
		/// <summary>
		/// Designer-only preview that jumps to the demo list entry at index 1.
		/// </summary>
		void MyLoad(object sender, EventArgs ar)
		{
			if (MyDesignMode)
			{
				Goto(ChannelList.Channels[1].Channel.OrigenalChannel.m_ID, ChannelTime.UtcNow());
			}
		}
		#region BaseEpgRender impl
		protected override void OnChannelChangedEvent(EpgDataStorage storage, EpgChannelChangedEventArgs args)
		{
			Goto(args.ChannelID, ChannelTime.UtcNow());
		}
		public override ERender GetRenderType()
		{
			return ERender.EpgMagazineList;
		}
		public override string GetSettingsKeyName()
		{
			return "EventMagazine";
		}
		/// <summary>
		/// Wires the shared storage and context menu into the events panel before AfterParentInit,
		/// then gives logical focus to the channel list.
		/// </summary>
		public override void Init(EPGChannelListHelperParams p, IEpgRenderBackAPI EpgRenderBack)
		{
			base.Init(p, EpgRenderBack);
			EventsPanel.ContextMenuStrip = this.EventContextMenu;
			EventsPanel.EpgStorage = EpgStorage;
			EventsPanel.AfterParentInit();

			MySetFocus(this.channelListView);
			RightPanel.BringToFront();
		}
		/// <summary>
		/// Shows or hides the separate description box; the panel's font is cloned so the text box
		/// holds its own Font instance.
		/// </summary>
		public void SetExternalDesctiptionMode(bool exDescription)
		{
			EventsPanel.SetExternalDesctiptionMode(exDescription);
			this.descriptionSplitter.Visible = exDescription;
			this.DescriptionTextBox.Visible = exDescription;
			if (this.DescriptionTextBox.Visible)
			{
				this.DescriptionTextBox.Font = (Font)EventsPanel.DesctiptionFont.Clone();
				this.DescriptionTextBox.ForeColor = EventsPanel.DesctiptionFontColor;
				this.DescriptionTextBox.BackColor = EventsPanel.BackgroundColor;
			}
		}
		/// <summary>
		/// The list width is left out in auto mode, because it is recalculated rather than
		/// restored.
		/// </summary>
		public override StringDictionary GetSettingsForSave()
		{
			StringDictionary t = new StringDictionary();
			if (!m_bAutoChannelListWidth)
			{
				t.Add("channelListView.Width", this.channelListView.Width.ToString());
			}
			t.Add("DescriptionPanel.Height", this.DescriptionTextBox.Height.ToString());
			return t;
		}
		/// <summary>
		/// Keys are matched case-insensitively; a missing, unparsable or non-positive value becomes
		/// 10, so "abc" or "0" gives a 10-pixel size.
		/// </summary>
		public override void SetSettingForLoad(Dictionary<string, string> table)
		{
			foreach (string key in table.Keys)
			{
				switch (key.ToLower())
				{
					case "channellistview.width":
						{
							int w;
							int.TryParse(table[key], out w);
							if (w < 1) { w = 10; }

							// continue moves on to the next key, so a saved width is ignored while
							// auto width is on.
							if (m_bAutoChannelListWidth)
								continue;

							this.channelListView.Width = w;

							break;
						}
					case "descriptionpanel.height":
						{
							int w;
							int.TryParse(table[key], out w);
							if (w < 1) { w = 10; }

							this.DescriptionTextBox.Height = w;
							break;
						}
				}
			}
		}
		/// <summary>
		/// Selecting a row raises channelListView_SelectedIndexChanged, which loads that channel's
		/// events into the panel, so EventsPanel.Goto afterwards positions within the new list.
		/// </summary>
		public override void Goto(ChannelID id, DateTime time)
		{
			ChannelListBoxItem lbi = ChannelList.GetByEpgChannelID(id);
			if (lbi != null)
			{
				channelListView.SelectedIndices.Clear();
				int n = ChannelList.Channels.IndexOf(lbi);
				channelListView.SelectedIndex = n;
			}
			else
			{
				if (channelListView.SelectedIndex < 0)
				{
					for (int i = 0; i < ChannelList.Channels.Count; i++)
					{
						if (!(ChannelList.Channels[i].IsFolder))
						{
							channelListView.SelectedIndex = i;
							break;
						}
					}
				}
			}

			EventsPanel.Goto(time);
		}
		public override void SetDefaultLanguageID(LanguageID lngID)
		{
			base.SetDefaultLanguageID(lngID);
			EventsPanel.SetDefaultLanguageID(lngID);

			RecreateEpgEventRectList();
		}
		public override EpgChannel GetCurrentEpgChannel()
		{
			return m_CurrentChannel;
		}
		/// <summary>
		/// Holds the storage lock so the event is not read while a refresh changes the data.
		/// </summary>
		public override EpgEvent GetCurrentEpgEvent()
		{
			lock (EpgStorage)
			{
				return EventsPanel.GetCurrentEpgEvent();
			}
		}
		public override void UpdateChannelList(EPGChannelListHelperParams p)
		{
			base.UpdateChannelList(p);
			RecreateAll();
		}
		/// <summary>
		/// The panel rescales its fonts first, so the row height and the description box copy are
		/// then taken from the new sizes.
		/// </summary>
		public override void SetZoom(int pesent)
		{
			EventsPanel.SetZoom(pesent);

			EventsPanel.Invalidate();
			ChannelHeightCalculculation();
			if (this.DescriptionTextBox.Visible)
			{
				this.DescriptionTextBox.Font = (Font)EventsPanel.DesctiptionFont.Clone();
				this.DescriptionTextBox.ForeColor = EventsPanel.DesctiptionFontColor;
				this.DescriptionTextBox.BackColor = EventsPanel.BackgroundColor;
			}
		}
		#region key processing
		public override void SendKey(Keys keyData, ref bool request_close)
		{
			request_close = false;
			switch (keyData)
			{
				// Enter plays an archived event at its time when the events panel has focus;
				// otherwise it switches to the channel with DateTime.MinValue as the time.
				// request_close is set in both cases.
				case Keys.Return:	// GO & return
					if (GetCurrentEpgChannel() == null)
						break;

					DateTime EventTime = DateTime.MinValue;
					if (m_FocusedControl == EventsPanel)
					{
						EpgEvent e = GetCurrentEpgEvent();
						if (e != null && CommonFunctions.IsInArchive(EpgRenderBackAPI, GetCurrentEpgChannel().OrigenalChannel.m_ID, e))
							EventTime = e.UtcTime;
					}

					// When the channel is already the current one and no archived time was chosen,
					// the view just closes without switching again.
					if (EventTime == DateTime.MinValue)
					{
						Channel currentChannel = EpgRenderBackAPI.IEpgRenderBackAPI_GetCurrentChannel();
						if (currentChannel != null && currentChannel.m_ID.CompareIDes(GetCurrentEpgChannel().OrigenalChannel.m_ID) == 0)
						{
							request_close = true;
							return;
						}
					}

					EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(GetCurrentEpgChannel().OrigenalChannel.m_ID, EventTime);
					request_close = true;
					break;
				// Both arrows toggle between list and panel; MySetFocus keeps focus on the list
				// when the panel has no events.
				case Keys.Left:
				case Keys.Right:
					if (m_FocusedControl == this.channelListView)
						MySetFocus(EventsPanel);
					else
						MySetFocus(this.channelListView);
					break;
				case Keys.Up:
					if (m_FocusedControl == EventsPanel)
					{
						EventsPanel.OnKey(Keys.Up);
					}
					else
					{
						// SelectedIndex < 1 covers both the first row and no selection (-1), so Up
						// never moves past the top.
						if (this.channelListView.SelectedIndex < 1)
							break;
						this.channelListView.SelectedIndex = this.channelListView.SelectedIndex - 1;
					}
					break;
				case Keys.Down:
					if (EventsPanel == m_FocusedControl)
					{
						EventsPanel.OnKey(Keys.Down);
					}
					else
					{
						// From no selection (-1), Down selects row 0 when the list has any rows.
						if (this.channelListView.SelectedIndex + 1 < this.channelListView.Items.Count)
						{
							this.channelListView.SelectedIndex = this.channelListView.SelectedIndex + 1;
						}
					}
					break;
			}
		}
		#endregion
		public override List<EpgChannel> GetEpgChannelList()
		{
			return ChannelList.GetChannelDataList();
		}
		/// <summary>
		/// For a next-match search the current channel and event time are the starting point;
		/// otherwise the search starts with null and DateTime.MinValue.
		/// </summary>
		public override bool FindText(string text, bool IgnoreCase, bool bNext)
		{
			ChannelID id;
			DateTime utcTime;

			EpgEvent ev = bNext ? GetCurrentEpgEvent() : null;

			if (ChannelList.Find(text, IgnoreCase, bNext ? GetCurrentEpgChannel() : null, ev != null ? ev.UtcTime : DateTime.MinValue, out id, out utcTime, m_DefaultLanguageID))
			{
				Goto(id, utcTime);
				return true;
			}
			return false;
		}
		#region parameters manipulations
		/// <summary>
		/// Every ID added here has a matching case in SetParameters, so the two stay symmetric.
		/// </summary>
		public override void GetParameters(RParams p)
		{
			p.AddP(RParams.EID.bShowProgramsDuration, RParams.EType.Bool, this.bShowProgramsDuration);

			p.AddP(RParams.EID.BackColor, RParams.EType.Color, EventsPanel.BackgroundColor);
			p.AddP(RParams.EID.FolderBackColor, RParams.EType.Color, EventsPanel.FolderBackgroundColor);
			p.AddP(RParams.EID.CurrentEventBackColor, RParams.EType.Color, EventsPanel.m_CurrentItemBackground);
			p.AddP(RParams.EID.CurrentEventInFocusBackColor, RParams.EType.Color, EventsPanel.m_CurrentItemBackgroundInFocus);
			p.AddP(RParams.EID.ChannelFontColor, RParams.EType.Color, EventsPanel.ChannelFontColor);
			p.AddP(RParams.EID.ChannelFont, RParams.EType.Font, EventsPanel.ChannelListFont);
			p.AddP(RParams.EID.ChannelNumberFont, RParams.EType.Font, EventsPanel.ChannelNumberFont);
			p.AddP(RParams.EID.SpaceHeight, RParams.EType.Int, EventsPanel.SpaceHeight);
			p.AddP(RParams.EID.TimeFont, RParams.EType.Font, EventsPanel.TimeFont);
			p.AddP(RParams.EID.CaptionFont, RParams.EType.Font, EventsPanel.CaptionFont);
			p.AddP(RParams.EID.DesctiptionFont, RParams.EType.Font, EventsPanel.DesctiptionFont);
			p.AddP(RParams.EID.AdditionDesctiptionFont, RParams.EType.Font, EventsPanel.AdditionDescriptionFont);
			p.AddP(RParams.EID.FolderFont, RParams.EType.Font, EventsPanel.FolderFont);
			p.AddP(RParams.EID.TimeColor, RParams.EType.Color, EventsPanel.TimeFontColor);
			p.AddP(RParams.EID.CaptionColor, RParams.EType.Color, EventsPanel.CaptionFontColor);
			p.AddP(RParams.EID.DescriptionColor, RParams.EType.Color, EventsPanel.DesctiptionFontColor);
			p.AddP(RParams.EID.AdditionDescriptionColor, RParams.EType.Color, EventsPanel.AdditionDescriptionFontColor);
			p.AddP(RParams.EID.FolderColor, RParams.EType.Color, EventsPanel.FolderFontColor);

			p.AddP(RParams.EID.RecordMarkLineWidth, RParams.EType.Int, EventsPanel.RecordMarkLineWidth);
			p.AddP(RParams.EID.RecordMarkLineColor, RParams.EType.Color, EventsPanel.RecordMarkLineColor);

			p.AddP(RParams.EID.ReminderMarkLineWidth, RParams.EType.Int, EventsPanel.ReminderMarkLineWidth);
			p.AddP(RParams.EID.ReminderMarkLineColor, RParams.EType.Color, EventsPanel.ReminderMarkLineColor);

			p.AddP(RParams.EID.ArchiveMarkLineWidth, RParams.EType.Int, EventsPanel.ArchiveMarkLineWidth);
			p.AddP(RParams.EID.ArchiveMarkLineColor, RParams.EType.Color, EventsPanel.ArchiveMarkLineColor);
		}
		/// <summary>
		/// Layout is suspended while many appearance values change, so the control is laid out once
		/// at the end.
		/// </summary>
		public override void SetParameters(RParams parameters)
		{
			SuspendLayout();

			foreach (RParams.Parameter param in parameters.List)
			{
				try
				{
					switch (param.ID)
					{
						case RParams.EID.BackColor:
							// The list background follows the panel background so both halves
							// match.
							EventsPanel.BackgroundColor = (Color)param.Value;
							channelListView.BackColor = EventsPanel.BackgroundColor;
							break;
						case RParams.EID.FolderBackColor:
							EventsPanel.FolderBackgroundColor = (Color)param.Value;
							break;
						case RParams.EID.CurrentEventBackColor:
							EventsPanel.m_CurrentItemBackground = (Color)param.Value;
							break;
						case RParams.EID.CurrentEventInFocusBackColor:
							EventsPanel.m_CurrentItemBackgroundInFocus = (Color)param.Value;
							break;
						case RParams.EID.ChannelFontColor:
							EventsPanel.ChannelFontColor = (Color)param.Value;
							break;
						case RParams.EID.ChannelFont:
							EventsPanel.ChannelListFont = (Font)param.Value;
							break;
						case RParams.EID.ChannelNumberFont:
							EventsPanel.ChannelNumberFont = (Font)param.Value;
							break;
						case RParams.EID.SpaceHeight:
							EventsPanel.SpaceHeight = (int)param.Value;
							break;
						case RParams.EID.TimeFont:
							EventsPanel.TimeFont = (Font)param.Value;
							break;
						case RParams.EID.CaptionFont:
							EventsPanel.CaptionFont = (Font)param.Value;
							break;
						case RParams.EID.DesctiptionFont:
							EventsPanel.DesctiptionFont = (Font)param.Value;
							break;
						case RParams.EID.AdditionDesctiptionFont:
							EventsPanel.AdditionDescriptionFont = (Font)param.Value;
							break;
						case RParams.EID.FolderFont:
							EventsPanel.FolderFont = (Font)param.Value;
							break;
						case RParams.EID.TimeColor:
							EventsPanel.TimeFontColor = (Color)param.Value;
							break;
						case RParams.EID.CaptionColor:
							EventsPanel.CaptionFontColor = (Color)param.Value;
							break;
						case RParams.EID.DescriptionColor:
							EventsPanel.DesctiptionFontColor = (Color)param.Value;
							break;
						case RParams.EID.AdditionDescriptionColor:
							EventsPanel.AdditionDescriptionFontColor = (Color)param.Value;
							break;
						case RParams.EID.FolderColor:
							EventsPanel.FolderFontColor = (Color)param.Value;
							break;
						case RParams.EID.RecordMarkLineWidth:
							EventsPanel.RecordMarkLineWidth = (int)param.Value;
							break;
						case RParams.EID.RecordMarkLineColor:
							EventsPanel.RecordMarkLineColor = (Color)param.Value;
							break;
						case RParams.EID.ReminderMarkLineWidth:
							EventsPanel.ReminderMarkLineWidth = (int)param.Value;
							break;
						case RParams.EID.ReminderMarkLineColor:
							EventsPanel.ReminderMarkLineColor = (Color)param.Value;
							break;
						case RParams.EID.ArchiveMarkLineWidth:
							EventsPanel.ArchiveMarkLineWidth = (int)param.Value;
							break;
						case RParams.EID.ArchiveMarkLineColor:
							EventsPanel.ArchiveMarkLineColor = (Color)param.Value;
							break;
						case RParams.EID.bShowProgramsDuration:
							bShowProgramsDuration = (bool)param.Value;
							break;
					}
				}
				catch 
				{ 
				}
			}

			ResumeLayout();
		}
		#endregion
		#endregion

		/// <summary>
		/// A channel with an empty caption shows the localized unknown string instead.
		/// </summary>
		string MakeChannelCaption(EpgChannel chData)
		{
			// get channel caption
			string Caption = chData.OrigenalChannel.m_Caption;
			if (String.IsNullOrEmpty(Caption))
			{
				Caption = EpgRenderBackAPI.IEpgRenderBackAPI_GetString(ELocalStrings.EPG_unknown);
			}
			return Caption;
		}
		/// <summary>
		/// param is the Graphics placed in EPGChannelListHelperParams.Tag by CreateChannelList, so
		/// it is valid only during that build.
		/// </summary>
		ChannelListBoxItem ICreateEPGDispChannelBase_Create(EpgChannel chData, string header, object param)
		{
			return CreateItem(chData, header, (Graphics)param);
		}
		/// <summary>
		/// A non-empty header makes a folder row with no Channel. Otherwise it is a channel row,
		/// and an image index of 0 or less becomes -1, so index 0 is never drawn for a channel.
		/// </summary>
		ChannelListBoxItem CreateItem(EpgChannel chData, string Folder_Header, Graphics g)
		{
			bool bFolder = !String.IsNullOrEmpty(Folder_Header);
			ChannelListBoxItem n = new ChannelListBoxItem();
			if (bFolder)
			{
				n.Caption = Folder_Header;
				n.TypeImageIndex = 0;
				n.Caption = Folder_Header;
			}
			else
			{
				n.Caption = MakeChannelCaption(chData);
				n.Channel = chData;
				n.ChannelNumberText = ChannelList.GetChannelNumberOrPosition(chData);
				int t = (int)chData.OrigenalChannel.GetImageIndex();
				if (t > 0)
					n.TypeImageIndex = t;
				else
					n.TypeImageIndex = -1;
			}

			return n;
		}

		/// <summary>
		/// The channel ID and event time are read before rebuilding, because CreateChannelList
		/// clears m_CurrentChannel; Goto then reselects them.
		/// </summary>
		void RecreateAll()
		{
			ChannelID id = CurrentChannelID;
			DateTime Time = CurrentEpgEventTime;
			m_bChannelListReset = true;
			RefreshChannels();

			RecreateEpgEventRectList();
			Goto(id, Time);
		}
		/// <summary>
		/// Measures every row on a 10000-pixel-wide rectangle so nothing clips, keeps the widest
		/// with a floor of 20, and adds 2. Example: rows of 95 and 60 give 97.
		/// </summary>
		int CalculationChannelListWidth()
		{
			int w = 20;
			if (ChannelList.Channels.Count > 0)
			{
				Rectangle r = new Rectangle(0, 0, 10000, 100);
				using (Graphics g = channelListView.CreateGraphics())
				{
					for (int i = 0; i < ChannelList.Channels.Count; i++)
					{
						int w2 = RenderChannelItemOrCalculationWidth(g, ChannelList.Channels[i], r, false);
						if (w2 > w)
							w = w2;
					}
				}
			}
			return w + 2;
		}
		/// <summary>
		/// Does nothing without storage. Otherwise it rebuilds ChannelList and then refills the
		/// list box with one empty placeholder per entry, keeping the two counts equal.
		/// </summary>
		protected void CreateChannelList()
		{
			if (EpgStorage == null)
				return;

			lock (EpgStorage)
			{
				m_CurrentChannel = null;

				using (Graphics g = this.CreateGraphics())
				{
					// The Graphics is disposed right after CreateNewList, so item creation must
					// not keep it.
					EPGChannelListHelperParams.Tag = g;
					ChannelList.CreateNewList(EPGChannelListHelperParams, false);
				}

				this.channelListView.BeginUpdate();
				this.channelListView.Items.Clear();
				for (int i = 0; i < ChannelList.Channels.Count; i++)
				{
					this.channelListView.Items.Add("");
				}
				if (m_bAutoChannelListWidth)
				{
					this.channelListView.Width = CalculationChannelListWidth();
				}

				this.channelListView.EndUpdate();
			}
		}

		/// <summary>
		/// The first call, or a call after a reset, does a full rebuild. Later calls drain
		/// m_UpdateList, taking the EpgStorage lock before the m_UpdateList lock.
		/// </summary>
		protected void RefreshChannels()
		{
			int oldChannelsCount = ChannelList.Channels.Count;
			if (m_bChannelListReset)
			{
				CreateChannelList();
				m_bChannelListReset = false;
				return;
			}

			lock (EpgStorage)
			{
				lock (m_UpdateList)
				{
					try
					{
						bool bChanged = false;
						if (m_UpdateList.Count > 0)
						{
							using (Graphics g = this.CreateGraphics())
							{
								foreach (EpgDataChangedEventArgs e in m_UpdateList)
								{
									// The call comes before || bChanged so every queued change is
									// applied, even after one has already returned true.
									bChanged = RefreshChannels(e, g) || bChanged;
								}
							}
						}
						if (bChanged)
						{
							// Positions are reset only when an event for the shown channel
							// arrived.
							EventsPanel.ResetPositions();
							EventsPanel.Invalidate();
						}
						m_UpdateList.Clear();
					}
					catch
					{
					}
				}
			}
			// GetOrCreateItem can add rows for new channels, so the placeholders are rebuilt
			// whenever the count changed to keep list box and ChannelList aligned.
			if (oldChannelsCount != ChannelList.Channels.Count)
			{
				this.channelListView.Items.Clear();
				for (int i = 0; i < ChannelList.Channels.Count; i++)
				{
					this.channelListView.Items.Add("");
				}
				if (m_bAutoChannelListWidth)
				{
					this.channelListView.Width = CalculationChannelListWidth();
				}
			}
		}
		/// <summary>
		/// Looks up the row for the changed channel, creating it if needed. It forwards the event
		/// to the panel and returns true only when that row is the shown channel.
		/// </summary>
		protected bool RefreshChannels(EpgDataChangedEventArgs e, Graphics g)
		{
			ChannelListBoxItem c = ChannelList.GetOrCreateItem(e.ChannelID, g);
			if (c == null)
				return false;

			if (c.Channel == m_CurrentChannel)
			{
				EventsPanel.AddNewItem(e.Event, e.bIsNewItem);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null channel, for example after selecting a folder, gives the panel a null list.
		/// </summary>
		private void RecreateEpgEventRectList()
		{
			lock (EpgStorage)
			{
				EventsPanel.SetList(m_CurrentChannel != null ? m_CurrentChannel.GetEventsOrArchiveTimeline() : null);
			}
		}
		#region properties
		[Browsable(true), Category("Settings"), DefaultValue(false), Description("Double buffer rendering mode")]
		public bool bDoubleBufferRenderingMode
		{
			get
			{
				return EventsPanel.m_bDoubleBufferRenderingMode;
			}
			set
			{
				EventsPanel.m_bDoubleBufferRenderingMode = value;
			}
		}

		[Browsable(true), Category("Appearance"), DefaultValue(false), Description("Auto channel list width")]
		public bool bAutoChannelListWidth
		{
			get
			{
				return m_bAutoChannelListWidth;
			}
			// Turning auto width on recomputes the width at once; turning it off keeps the current
			// width.
			set
			{
				m_bAutoChannelListWidth = value;
				if (m_bAutoChannelListWidth)
				{
					channelListView.Width = CalculationChannelListWidth();
				}
			}
		}

		[Browsable(true), Category("Settings"), DefaultValue(false), Description("Show program durations")]
		public bool bShowProgramsDuration
		{
			get
			{
				return EventsPanel.bShowProgramsDuration;
			}
			set
			{
				EventsPanel.bShowProgramsDuration = value;
			}
		}

		[Browsable(true), Category("Options"), DefaultValue(false), Description("ExternalDesctiptionMode")]
		public bool bExternalDesctiptionMode
		{
			get
			{
				return EventsPanel.ExternalDesctiptionMode;
			}
			set
			{
				SetExternalDesctiptionMode(value);
			}
		}
		// apearance

		[Browsable(true), Category("Channels")]
		public ImageList ChannelTypesImageList2
		{
			get
			{
				return ChannelTypesImageList;
			}
			// Image height feeds the row height, so it is recomputed here.
			set
			{
				ChannelTypesImageList = value;
				ChannelHeightCalculculation();
			}
		}
		[Browsable(true), Category("Channels")]
		public Font ChannelListFont
		{
			get
			{
				return EventsPanel.ChannelListFont;
			}
			set
			{
				EventsPanel.ChannelListFont = value;
				ChannelHeightCalculculation();
			}
		}
		[Browsable(true), Category("Channels")]
		public Color ChannelFontColor
		{
			get
			{
				return EventsPanel.ChannelFontColor;
			}
			set
			{
				EventsPanel.ChannelFontColor = value;
				this.channelListView.Invalidate();
			}
		}
		[Browsable(true), Category("Channels")]
		public Font ChannelListNumbersFont
		{
			get
			{
				return EventsPanel.ChannelNumberFont;
			}
			set
			{
				EventsPanel.ChannelNumberFont = value;
				ChannelHeightCalculculation();
			}
		}
		[Browsable(true), Category("Epg list")]
		public int SpaceHeight
		{
			get
			{
				return EventsPanel.SpaceHeight;
			}
			set
			{
				EventsPanel.SpaceHeight = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Font EventTimeFont
		{
			get
			{
				return EventsPanel.TimeFont;
			}
			set
			{
				EventsPanel.TimeFont = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Font EventCaptionFont
		{
			get
			{
				return EventsPanel.CaptionFont;
			}
			set
			{
				EventsPanel.CaptionFont = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Font EventDesctiptionFont
		{
			get
			{
				return EventsPanel.DesctiptionFont;
			}
			set
			{
				EventsPanel.DesctiptionFont = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Font EventAdditionDesctiptionFont
		{
			get
			{
				return EventsPanel.AdditionDescriptionFont;
			}
			set
			{
				EventsPanel.AdditionDescriptionFont = value;
			}
		}

		[Browsable(true), Category("Epg list")]
		public Font FolderFont
		{
			get
			{
				return EventsPanel.FolderFont;
			}
			set
			{
				EventsPanel.FolderFont = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color EventTimeFontColor
		{
			get
			{
				return EventsPanel.TimeFontColor;
			}
			set
			{
				EventsPanel.TimeFontColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color EventCaptionFontColor
		{
			get
			{
				return EventsPanel.CaptionFontColor;
			}
			set
			{
				EventsPanel.CaptionFontColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color EventDesctiptionFontColor
		{
			get
			{
				return EventsPanel.DesctiptionFontColor;
			}
			set
			{
				EventsPanel.DesctiptionFontColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color EventAdditionDescriptionFontColor
		{
			get
			{
				return EventsPanel.AdditionDescriptionFontColor;
			}
			set
			{
				EventsPanel.AdditionDescriptionFontColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color FolderFontColor
		{
			get
			{
				return EventsPanel.FolderFontColor;
			}
			set
			{
				EventsPanel.FolderFontColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color EventFolderBackgroundColor
		{
			get
			{
				return EventsPanel.FolderBackgroundColor;
			}
			set
			{
				EventsPanel.FolderBackgroundColor = value;
			}
		}

		[Browsable(true), Category("Epg list")]
		public Color EventBackgroundColor
		{
			get
			{
				return EventsPanel.BackgroundColor;
			}
			set
			{
				EventsPanel.BackgroundColor = value;
			}
		}
		[Browsable(true), Category("General view")]
		public Color CurrentItemBackground
		{
			get
			{
				return EventsPanel.m_CurrentItemBackground;
			}
			// Both the panel and the channel list use this colour for the selected row, so both
			// are refreshed.
			set
			{
				EventsPanel.m_CurrentItemBackground = value;
				UpdateEventsPanelProperties();
				this.channelListView.Invalidate();
			}
		}
		[Browsable(true), Category("General view")]
		public Color CurrentItemBackgroundInFocus
		{
			get
			{
				return EventsPanel.m_CurrentItemBackgroundInFocus;
			}
			set
			{
				EventsPanel.m_CurrentItemBackgroundInFocus = value;
				UpdateEventsPanelProperties();
				this.channelListView.Invalidate();
			}
		}

		[Browsable(true), Category("Epg list")]
		public int RecordMarkLineWidth
		{
			get
			{
				return EventsPanel.RecordMarkLineWidth;
			}
			set
			{
				EventsPanel.RecordMarkLineWidth = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color RecordMarkLineColor
		{
			get
			{
				return EventsPanel.RecordMarkLineColor;
			}
			set
			{
				EventsPanel.RecordMarkLineColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public int ReminderMarkLineWidth
		{
			get
			{
				return EventsPanel.ReminderMarkLineWidth;
			}
			set
			{
				EventsPanel.ReminderMarkLineWidth = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color ReminderMarkLineColor
		{
			get
			{
				return EventsPanel.ReminderMarkLineColor;
			}
			set
			{
				EventsPanel.ReminderMarkLineColor = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public int ArchiveMarkLineWidth
		{
			get
			{
				return EventsPanel.ArchiveMarkLineWidth;
			}
			set
			{
				EventsPanel.ArchiveMarkLineWidth = value;
			}
		}
		[Browsable(true), Category("Epg list")]
		public Color ArchiveMarkLineColor
		{
			get
			{
				return EventsPanel.ArchiveMarkLineColor;
			}
			set
			{
				EventsPanel.ArchiveMarkLineColor = value;
			}
		}
		#endregion
		void UpdateEventsPanelProperties()
		{
			EventsPanel.ResetPositions();
			EventsPanel.Invalidate();
		}
		void InitDefaultValues()
		{
			DescriptionTextBox.Font = (Font)EventsPanel.DesctiptionFont.Clone();
			DescriptionTextBox.ForeColor = EventsPanel.DesctiptionFontColor;
			DescriptionTextBox.BackColor = EventsPanel.BackgroundColor;
			this.channelListView.BackColor = EventsPanel.BackgroundColor;
		}
		protected override void DestoryAllGdiResources()
		{
			EventsPanel.DestoryAllGdiResources();
		}

		/// <summary>
		/// Row height is the larger of the image height and the font height rounded up, plus 1,
		/// capped at 255. Example: image 16, text 13.2 gives (int)14.1 = 14, then max(14, 16) + 1 =
		/// 17.
		/// </summary>
		void ChannelHeightCalculculation()
		{
			int imgs = ChannelTypesImageList == null ? 0 : ChannelTypesImageList.ImageSize.Height;
			using(Graphics g = channelListView.CreateGraphics())
			{
				int cfH = (int)(g.MeasureString("AA", EventsPanel.ChannelListFont, 1000).Height + 0.9);
				imgs = Math.Max(cfH, imgs) + 1;
			}
			channelListView.ItemHeight = Math.Min(255, imgs);
		}

		/// <summary>
		/// Builds the list on first load and starts the refresh timer; any failure is swallowed so
		/// loading the control does not throw.
		/// </summary>
		private void MagazineListEpgRender_Load(object sender, EventArgs e)
		{
			try
			{
				RefreshChannels();
				timer1.Start();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Copies the panel's current background, width and description font and colours into the
		/// list and the description box again.
		/// </summary>
		public void AdditionRefreshAfterInitForOSD()
		{
			channelListView.BackColor = EventsPanel.BackgroundColor;
			if (m_bAutoChannelListWidth)
			{
				this.channelListView.Width = CalculationChannelListWidth();
			}
			SetExternalDesctiptionMode(bExternalDesctiptionMode);
		}

		/// <summary>
		/// The panel or the description box gets focus only while the panel has events; otherwise
		/// focus falls back to the channel list.
		/// </summary>
		void MySetFocus(Control c)
		{
			if (c == EventsPanel || c == DescriptionTextBox)
			{
				if (!EventsPanel.IsPressentEvents())
				{
					c = this.channelListView;
				}
			}
			m_FocusedControl = c;
			if (c != null)
			{
				c.Focus();
			}
		}
		/// <summary>
		/// Scrolls so the row sits about a third down the view. Example: 300 px client, 20 px rows
		/// gives 15 visible; index 40 gives start 35, so rows 49 and then 35 are made visible.
		/// </summary>
		protected void MyEnsureVisible(ListView lv, int index)
		{
			if (lv.Items.Count < 1)
				return;

			Rectangle r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
			int itms = lv.ClientSize.Height / r.Height;

			int newIndex = Math.Max(0, index - itms / 3);
			newIndex = Math.Min(lv.Items.Count - 1, newIndex);

			// ensure last visible
			lv.EnsureVisible(Math.Min(lv.Items.Count - 1, newIndex + itms - 1));
			lv.EnsureVisible(newIndex);
		}

		/// <summary>
		/// Double-click switches channel only when scheduler functions are enabled; folder rows and
		/// an empty selection are ignored.
		/// </summary>
		private void channelListView_DoubleClick(object sender, EventArgs e)
		{
			if (SchedulerFunctions)
			{
				if (channelListView.SelectedIndices.Count == 0)
					return;

				ChannelListBoxItem c = ChannelList.Channels[channelListView.SelectedIndices[0]];
				if (c.Channel == null)
					return;	// folder

				EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(c.Channel.OrigenalChannel.m_ID, DateTime.MinValue);
			}
		}
		/// <summary>
		/// Selecting a folder sets m_CurrentChannel to null, because folder rows have no Channel.
		/// </summary>
		private void channelListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (channelListView.SelectedIndices.Count == 0)
			{
				this.m_CurrentChannel = null;
				RecreateEpgEventRectList();
			}
			else
			{
				lock (EpgStorage)
				{
					int i = channelListView.SelectedIndices[0];
					ChannelListBoxItem c = ChannelList.Channels[i];
					this.m_CurrentChannel = c.Channel;
					RecreateEpgEventRectList();
				}
			}
			RaiseSelectionChangedEvent(GetCurrentEpgEvent());
		}

		/// <summary>
		/// Lays out the image, then the number, then the caption left to right and returns the
		/// width used. In render mode the caption is drawn but its width is not added, so only the
		/// measure mode gives the full width.
		/// </summary>
		int RenderChannelItemOrCalculationWidth(Graphics gr, ChannelListBoxItem item, Rectangle rect, bool render)
		{
			StringFormat sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.NoWrap;
			int start_width = rect.X;
			if (item.IsFolder)
			{	// folder
				// Folder rows are indented by one pixel and show only their caption.
				rect.X++;
				if (render)
				{
					if(MyStrings.IsRTLPresent(item.Caption))
					{
						sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
					}
					gr.DrawString(item.Caption, EventsPanel.FolderFont, EventsPanel.FolderFontBrush, rect, sf);
				}
				else
					rect.X += (int)gr.MeasureString(item.Caption, EventsPanel.FolderFont, 10000).Width;
			}
			else
			{	// channel
				if (item.TypeImageIndex >= 0 && ChannelTypesImageList != null && item.TypeImageIndex < ChannelTypesImageList.Images.Count)
				{   // paint image
					if (render)
					{
						try
						{
							using (Image img = ChannelTypesImageList.Images[item.TypeImageIndex])
							{
								if (img != null)
								{
									gr.DrawImage(img, rect.X + 1, rect.Y);
								}
							}
						}
						catch
						{
						}
					}
					// The image slot advances by image width plus 2, even when drawing failed.
					rect.X += ChannelTypesImageList.ImageSize.Width + 2;
				}
				// channel number
				if (!String.IsNullOrEmpty(item.ChannelNumberText))
				{
					SizeF s = gr.MeasureString(item.ChannelNumberText, EventsPanel.ChannelNumberFont, 1000);
					if (render)
					{
						gr.DrawString(item.ChannelNumberText, EventsPanel.ChannelNumberFont, Brushes.Black, rect, sf);
					}
					// Example: number text measuring 12.6 advances the x position by 12 + 3 = 15.
					rect.X += (int)s.Width + 3;
				}
				// channel title
				if (render)
				{
					if (MyStrings.IsRTLPresent(item.Caption))
					{
						sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
					}
					gr.DrawString(item.Caption, EventsPanel.ChannelListFont, EventsPanel.ChannelFontBrush, rect, sf);
				}
				else
					rect.X += (int)gr.MeasureString(item.Caption, EventsPanel.ChannelListFont, 10000).Width;
			}
			sf.Dispose();
			return rect.X - start_width;
		}
		/// <summary>
		/// Selected rows use the in-focus colour only while the list holds logical focus; the row
		/// height is forced to ItemHeight.
		/// </summary>
		private void channelListView_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
				return;

			ChannelListBoxItem item = ChannelList.Channels[e.Index];
			Rectangle rect = e.Bounds;
			rect.Height = channelListView.ItemHeight;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				using (Brush br = new SolidBrush(channelListView == m_FocusedControl ? EventsPanel.m_CurrentItemBackgroundInFocus : EventsPanel.m_CurrentItemBackground))
				{
					e.Graphics.FillRectangle(br, rect);
				}
			}
			else if (item.IsFolder)
			{
				e.Graphics.FillRectangle(EventsPanel.FolderBackgroundBrush, rect);
			}
			else
			{
				e.Graphics.FillRectangle(EventsPanel.BackgroundBrush, rect);
			}
			RenderChannelItemOrCalculationWidth(e.Graphics, item, rect, true);
		}

		/// <summary>
		/// Repaints the panel so its schedule marks follow the changed scheduler list, but only
		/// while scheduler functions are on.
		/// </summary>
		protected override void OnSchedulerListChanged(object sender, EventArgs e)
		{
			if (m_schedulerFunctions)
			{
				EventsPanel.ResetPositions();
				EventsPanel.Invalidate();
			}
		}

		#region MagazineRenderEventsPanel.IMagazineRenderEventsPanelBack impl
		/// <summary>
		/// In external-description mode, the description text and its reading direction are copied
		/// into the text box before selection listeners run.
		/// </summary>
		public void IMagazineRenderEventsPanelBack_SelectionChanged(EpgEvent ev)
		{
			if (EventsPanel.ExternalDesctiptionMode)
			{
				bool RTL = false;
				string s = EventsPanel.GetCurrentDescription(ref RTL);
				DescriptionTextBox.Text = s;
				DescriptionTextBox.RightToLeft = RTL ? RightToLeft.Yes : RightToLeft.No;
			}
			RaiseSelectionChangedEvent(ev);
		}
		/// <summary>
		/// Asks only for the shown channel; with no channel the ID list is empty.
		/// </summary>
		public List<SchedulerTimeInterval> IMagazineRenderEventsPanelBack_GetSchedulerIntervals(DateTime begin, DateTime end)
		{
			List<ChannelID> chs = new List<ChannelID>();
			if (this.m_CurrentChannel != null)
			{
				chs.Add(m_CurrentChannel.OrigenalChannel.m_ID);
			}
			return EpgRenderBackAPI.IEpgRenderBackAPI_GetSchedulerIntervals(chs, begin, end);
		}
		/// <summary>
		/// Returns false without a channel, so the panel shows no archive range.
		/// </summary>
		public bool IMagazineRenderEventsPanelBack_GetArchiveBounds(ref DateTime utcBegin, ref DateTime utcEnd)
		{
			if (m_CurrentChannel == null)
				return false;

			return EpgRenderBackAPI.IEpgRenderBackAPI_GetArchiveBounds(m_CurrentChannel.OrigenalChannel.m_ID, ref utcBegin, ref utcEnd);
		}
		public bool IMagazineRenderEventsPanelBack_IsPanelInFocus()
		{
			return m_FocusedControl == EventsPanel;
		}
		public string IMagazineRenderEventsPanelBack_GetString(ELocalStrings ls)
		{
			return EpgRenderBackAPI.IEpgRenderBackAPI_GetString(ls);
		}
		#endregion

		/// <summary>
		/// Runs every 500 ms on the UI thread. The nested lock inside RefreshChannels re-enters the
		/// same monitor, which is allowed on the same thread.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (ChannelList != null && EpgStorage != null)
			{
				lock (EpgStorage)
				{
					RefreshChannels();
				}
			}
		}

		/// <summary>
		/// Only an event inside the archive starts playback at its time; other double-clicks do
		/// nothing.
		/// </summary>
		private void EventsPanel_DoubleClick(object sender, EventArgs e)
		{
			EpgChannel ch = GetCurrentEpgChannel();
			EpgEvent ev = GetCurrentEpgEvent();
			if (ch != null && ev != null && CommonFunctions.IsInArchive(EpgRenderBackAPI, ch.OrigenalChannel.m_ID, ev))
				EpgRenderBackAPI.IEpgRenderBackAPI_SetCurrentChannel(ch.OrigenalChannel.m_ID, ev.UtcTime);
		}

		/// <summary>
		/// components owns timer1, so disposing it stops the refresh timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// The list is owner-drawn with fixed-height rows, so its items carry no text and DrawItem
		/// paints each row from ChannelList.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			IPDev.Skins.SkinRegionCollection skinRegionCollection1 = new IPDev.Skins.SkinRegionCollection(176, 414);
			IPDev.Skins.SkinRegionCollection skinRegionCollection2 = new IPDev.Skins.SkinRegionCollection(176, 2);
			IPDev.Skins.SkinRegionCollection skinRegionCollection3 = new IPDev.Skins.SkinRegionCollection(2, 414);
			this.RightPanel = new IPDev.Skins.SkinPanel();
			this.descriptionSplitter = new IPDev.Skins.SkinSpliter();
			this.EventsPanel = new MagazineRenderEventsPanel();
			this.DescriptionTextBox = new IPDev.Skins.SkinTextBox();
			this.channelListView = new IPDev.Skins.SkinListBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.telecastSplitter = new IPDev.Skins.SkinSpliter();
			this.RightPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// RightPanel
			// 
			this.RightPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.RightPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.RightPanel.Controls.Add(this.descriptionSplitter);
			this.RightPanel.Controls.Add(this.EventsPanel);
			this.RightPanel.Controls.Add(this.DescriptionTextBox);
			this.RightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RightPanel.Location = new System.Drawing.Point(93, 0);
			this.RightPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.RightPanel.Name = "RightPanel";
			this.RightPanel.Size = new System.Drawing.Size(176, 414);
			this.RightPanel.SkinRegions = skinRegionCollection1;
			this.RightPanel.TabIndex = 0;
			this.RightPanel.TabStop = true;
			// 
			// descriptionSplitter
			// 
			this.descriptionSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.descriptionSplitter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.descriptionSplitter.Location = new System.Drawing.Point(0, 350);
			this.descriptionSplitter.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.descriptionSplitter.MinSize = 22;
			this.descriptionSplitter.Name = "descriptionSplitter";
			this.descriptionSplitter.Size = new System.Drawing.Size(176, 2);
			this.descriptionSplitter.SkinRegions = skinRegionCollection2;
			this.descriptionSplitter.TabIndex = 7;
			this.descriptionSplitter.TabStop = false;
			// 
			// EventsPanel
			// 
			this.EventsPanel.AdditionDescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Italic);
			this.EventsPanel.AdditionDescriptionFontColor = System.Drawing.Color.DimGray;
			this.EventsPanel.BackColor = System.Drawing.Color.White;
			this.EventsPanel.BackgroundColor = System.Drawing.Color.FromArgb(255, 253, 250);
			this.EventsPanel.bShowProgramsDuration = true;
			this.EventsPanel.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.EventsPanel.CaptionFontColor = System.Drawing.Color.Black;
			this.EventsPanel.ChannelFontColor = System.Drawing.Color.Black;
			this.EventsPanel.ChannelListFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.EventsPanel.ChannelNumberFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.EventsPanel.DesctiptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.EventsPanel.DesctiptionFontColor = System.Drawing.Color.Black;
			this.EventsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EventsPanel.ExternalDesctiptionMode = false;
			this.EventsPanel.FolderBackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.EventsPanel.FolderFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.EventsPanel.FolderFontColor = System.Drawing.Color.Black;
			this.EventsPanel.Location = new System.Drawing.Point(0, 0);
			this.EventsPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.EventsPanel.Name = "EventsPanel";
			this.EventsPanel.RecordMarkLineColor = System.Drawing.Color.Red;
			this.EventsPanel.RecordMarkLineWidth = 2;
			this.EventsPanel.ReminderMarkLineColor = System.Drawing.Color.YellowGreen;
			this.EventsPanel.ReminderMarkLineWidth = 2;
			this.EventsPanel.ArchiveMarkLineColor = System.Drawing.Color.Blue;
			this.EventsPanel.ArchiveMarkLineWidth = 2;
			this.EventsPanel.Size = new System.Drawing.Size(176, 352);
			this.EventsPanel.SpaceHeight = 3;
			this.EventsPanel.TabIndex = 5;
			this.EventsPanel.TimeFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
			this.EventsPanel.TimeFontColor = System.Drawing.Color.FromArgb(0, 70, 0);
			this.EventsPanel.DoubleClick += new System.EventHandler(this.EventsPanel_DoubleClick);
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.BackColor = System.Drawing.Color.White;
			this.DescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.DescriptionTextBox.Location = new System.Drawing.Point(0, 352);
			this.DescriptionTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.DescriptionTextBox.Multiline = true;
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.ReadOnly = true;
			this.DescriptionTextBox.Size = new System.Drawing.Size(176, 62);
			this.DescriptionTextBox.TabIndex = 6;
			// 
			// channelListView
			// 
			this.channelListView.Dock = System.Windows.Forms.DockStyle.Left;
			this.channelListView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.channelListView.FormattingEnabled = true;
			this.channelListView.IntegralHeight = false;
			this.channelListView.Location = new System.Drawing.Point(0, 0);
			this.channelListView.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.channelListView.Name = "channelListView";
			this.channelListView.Size = new System.Drawing.Size(91, 414);
			this.channelListView.TabIndex = 6;
			this.channelListView.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.channelListView_DrawItem);
			this.channelListView.DoubleClick += new System.EventHandler(this.channelListView_DoubleClick);
			this.channelListView.SelectedIndexChanged += new System.EventHandler(this.channelListView_SelectedIndexChanged);
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// telecastSplitter
			// 
			this.telecastSplitter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.telecastSplitter.Location = new System.Drawing.Point(91, 0);
			this.telecastSplitter.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.telecastSplitter.MinExtra = 150;
			this.telecastSplitter.MinSize = 100;
			this.telecastSplitter.Name = "telecastSplitter";
			this.telecastSplitter.Size = new System.Drawing.Size(2, 414);
			this.telecastSplitter.SkinRegions = skinRegionCollection3;
			this.telecastSplitter.TabIndex = 0;
			this.telecastSplitter.TabStop = false;
			// 
			// MagazineListEpgRender
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RightPanel);
			this.Controls.Add(this.telecastSplitter);
			this.Controls.Add(this.channelListView);
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.Name = "MagazineListEpgRender";
			this.Size = new System.Drawing.Size(269, 414);
			this.Load += new System.EventHandler(this.MagazineListEpgRender_Load);
			this.RightPanel.ResumeLayout(false);
			this.RightPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
