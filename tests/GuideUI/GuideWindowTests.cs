/*
 * Drives the guide window through its drop handler, menus, toolbar buttons and private handlers,
 * then checks what its views, settings, clipboard and dialogs show. Each test builds a
 * GuideFixture for its files and a TestGuideForm, usually through Opened, which loads the
 * fixture's guide of two channels, Alpha and Beta. Private controls and handlers are reached by
 * their designer names through the form's Field and Call helpers, or by reflection with the Hidden
 * flags, so renaming one of them breaks the matching test. Paint renders a control into a bitmap
 * so the grid tests can compare and search pixels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EPG.Data;
using EPG.UI;
using EPG.UIForms;
using Xunit;

namespace Tests.GuideUI
{
    /// <summary>
    /// The jobs of the guide window, run on the window as the program starts it.
    /// </summary>
    public class GuideWindowTests
    {
        /// <summary>
        /// Writes a gzip copy next to the file, with ".gz" appended, and overwrites any earlier
        /// copy. The streams are disposed innermost first, so the GZipStream writes its trailer
        /// before the output FileStream closes, and the file is complete when its path is returned.
        /// </summary>
        static string Gzip(string file)
        {
            string gz = file + ".gz";
            using (FileStream o = File.Create(gz))
            using (GZipStream z = new GZipStream(o, CompressionMode.Compress))
            using (FileStream i = File.OpenRead(file))
                i.CopyTo(z);
            return gz;
        }

        /// <summary>
        /// Starts the window on the fixture's guide.xml and hands Pump the condition that the
        /// render lists two channels. Callers therefore start from a window that already shows
        /// Alpha and Beta.
        /// </summary>
        static TestGuideForm Opened(GuideFixture fx)
        {
            TestGuideForm form = new TestGuideForm(fx.WriteXmlTv("guide.xml"));
            TestGuideForm.Pump(() => form.Render.GetEpgChannelList().Count == 2);
            return form;
        }

        [Fact]
        public void OpensCommandLineDroppedAndRecentFiles()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                // The path given at construction is the file the window opened. It is kept so the
                // test can check the recent list and reopen the file later.
                string xml = form.FileName;
                Assert.Equal(new[] { "Alpha", "Beta" }, form.ChannelCaptions());

                // The gzipped copy has the same content, so the caption check after the drop shows
                // that the .gz file was read and not only stored as FileName.
                string gz = Gzip(xml);
                form.Drop(gz);
                Assert.Equal(gz, form.FileName);
                Assert.Equal(new[] { "Alpha", "Beta" }, form.ChannelCaptions());

                // The recent submenu is filled when the File menu drops down, so that handler has
                // to run first. The expected order puts the file opened last at the top.
                form.Call("fileToolStripMenuItem_DropDownOpening");
                ToolStripMenuItem recent = form.Field<ToolStripMenuItem>("recentFilesToolStripMenuItem");
                Assert.Equal(new[] { gz, xml }, recent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // Clicking the second entry reopens the plain XML. The count of 12 events is the
                // total across both channels, the same figure the export and info tests expect.
                recent.DropDownItems[1].PerformClick();
                Assert.Equal(xml, form.FileName);
                Assert.Equal(12, form.Render.EpgStorage.GetTotalEventsCount());
            }
        }

        [Fact]
        public void BrokenFileShowsImportError()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                Form shown = null;
                // The WinForms Timer ticks on this thread's message loop. If the error form is
                // modal and holds up Drop, the ticks still fire. Each tick keeps and closes the
                // first open form other than the window, which lets Drop return.
                Timer closer = new Timer() { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box != null)
                    {
                        shown = box;
                        box.Close();
                    }
                };
                closer.Start();
                form.Drop(fx.WriteFile("broken.xml", "not a guide"));
                closer.Stop();
                closer.Dispose();

                // A null here means no extra form opened while the broken file was dropped.
                Assert.NotNull(shown);
            }
        }

        [Fact]
        public void SwitchingViewsKeepsChannelAndTime_NowGoesToNow()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                BaseTypes.ChannelID beta = form.ChannelID("Beta");
                // Ten minutes past Start+3h falls inside the programme that starts at Start+3h.
                // Every view therefore reports that programme's start rather than the time that
                // was asked for.
                form.Render.Goto(beta, fx.Start.AddHours(3).AddMinutes(10));
                foreach (ERender r in new[] { ERender.Grid, ERender.EpgCaptionsList, ERender.EpgMagazineList })
                {
                    form.Switch(r);
                    Assert.Equal(r, form.Render.GetRenderType());
                    Assert.Equal(0, beta.CompareIDes(form.Render.CurrentChannelID));
                    Assert.Equal(fx.Start.AddHours(3), form.Render.CurrentEpgEventTime);
                }

                // Now keeps the channel but changes the time. The expected Start+2h is where the
                // programme on air at the current clock time begins in the fixture's guide.
                form.Field<ToolStripButton>("NowToolStripButton2").PerformClick();
                Assert.Equal(0, beta.CompareIDes(form.Render.CurrentChannelID));
                Assert.Equal(fx.Start.AddHours(2), form.Render.CurrentEpgEventTime);
            }
        }

        /// <summary>
        /// Typed zoom text is taken only as a percentage from 50 to 1200. "abc" and "1300" leave
        /// the default of 100, while "120 %" with a space and a sign gives 120. Both buttons stop
        /// at the limits: zoom in from 1190 ends at 1200, and zoom out from 60 ends at 50.
        /// </summary>
        [Theory]
        [InlineData("abc", null, 100)]
        [InlineData("1300", null, 100)]
        [InlineData("120 %", null, 120)]
        [InlineData("1190", "ZoomInToolStripButton7", 1200)]
        [InlineData("60", "ZoomOutToolStripButton6", 50)]
        public void ZoomBoxAndButtonsKeepTo50To1200(string typed, string button, int zoom)
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = new TestGuideForm(null))
            {
                form.Field<ToolStripComboBox>("ZoomToolStripComboBox1").Text = typed;
                if (button != null)
                    form.Field<ToolStripButton>(button).PerformClick();
                // The zoom is read back per render type, so each view keeps its own zoom setting.
                Assert.Equal(zoom, form.Settings.GetZoom(form.Render.GetRenderType()));
            }
        }

        [Fact]
        public void ViewStylePresetZoomAndPanelRestoredOnNextStart()
        {
            using (GuideFixture fx = new GuideFixture())
            {
                // The first window changes its settings and closes. The second window, started
                // fresh, must read them back.
                using (TestGuideForm form = new TestGuideForm(null))
                {
                    form.Switch(ERender.Grid);
                    ((GridEpgRender)form.Render).DescriptionPanel.Height = 77;
                    // The list style is set straight on Settings. The font check after the restart
                    // shows that it was saved and applied to the view.
                    form.Settings.m_ListStyle = "m0";
                    form.Switch(ERender.EpgCaptionsList);
                    form.Field<ToolStripComboBox>("ZoomToolStripComboBox1").Text = "150%";
                    form.Close();
                }

                fx.InitStrings();
                using (TestGuideForm form = new TestGuideForm(null))
                {
                    Assert.Equal(ERender.EpgCaptionsList, form.Render.GetRenderType());
                    Assert.Equal("150%", form.Field<ToolStripComboBox>("ZoomToolStripComboBox1").Text);
                    // m0 has bold captions, the list's own l0 has not.
                    RParams.Parameter caption = new RParams(form.Render).List.First(p => p.ID == RParams.EID.CaptionFont);
                    Assert.True(((System.Drawing.Font)caption.Value).Bold);

                    form.Switch(ERender.Grid);
                    Assert.Equal(77, ((GridEpgRender)form.Render).DescriptionPanel.Height);
                }
            }
        }

        /// <summary>
        /// Flags for the non-public instance members reached by reflection: Control.OnPaint and
        /// RecreateHandle, and the private fields and methods of the panels.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The control's own paint of the clip area into a bitmap of its size, as the window
        /// system asks for it.
        /// </summary>
        static Bitmap Paint(Control c, Rectangle clip)
        {
            // The bitmap has the full control size while only the clip is painted. Pixels outside
            // the clip stay transparent, and bitmap coordinates match client coordinates.
            Bitmap b = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                // The clip is set on the Graphics as well as passed in the arguments, as in a real
                // partial repaint. Anything drawn outside it is dropped even if the control
                // ignores ClipRectangle.
                g.SetClip(clip);
                // OnPaint is protected, so it is invoked through reflection. Invoking the base
                // MethodInfo still dispatches to the control's override, and the base OnPaint
                // raises any Paint handlers.
                typeof(Control).GetMethod("OnPaint", Hidden).Invoke(c, new object[] { new PaintEventArgs(g, clip) });
            }
            return b;
        }

        [Fact]
        public void GridPartialRepaintShowsWhatAFullPaintShows()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                form.Switch(ERender.Grid);
                GridEpgRenderPanel panel = ((GridEpgRender)form.Render).GridPanel;
                // The rectangle is offset from the origin. Each pixel in it must equal the full
                // paint, so drawing that is computed relative to the clip rather than the control
                // shows up as a difference.
                Rectangle part = new Rectangle(10, 30, 80, 60);
                using (Bitmap whole = Paint(panel, panel.ClientRectangle), uncovered = Paint(panel, part))
                    for (int x = part.Left; x < part.Right; x++)
                        for (int y = part.Top; y < part.Bottom; y++)
                            Assert.Equal(whole.GetPixel(x, y).ToArgb(), uncovered.GetPixel(x, y).ToArgb());
            }
        }

        [Fact]
        public void GridShowsTheRatingInTheContentStrip()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                form.Switch(ERender.Grid);
                GridEpgRender grid = (GridEpgRender)form.Render;
                // Alpha's third programme gets a ParentControl value and its addition-descriptor
                // flag, which together make the grid draw the content strip for it.
                BaseTypes.EpgEvent ev = grid.EpgStorage.FindGlobal(form.ChannelID("Alpha")).Events[2];
                ev.ParentControl = 16;
                ev.SetAdditionDescriptorFlag();
                // A strong green makes the strip's text findable by colour. The check accepts G
                // above 150 with R and B below 100, so antialiased edges also match.
                grid.GridPanel.TelecastContentTextColor = Color.FromArgb(0, 200, 0);
                grid.GridPanel.Refresh();
                // Goto brings the programme into view before the paint, so the strip falls inside
                // the client area.
                grid.Goto(form.ChannelID("Alpha"), ev.UtcTime);
                // Green text shows nowhere but in the strip.
                using (Bitmap b = Paint(grid.GridPanel, grid.GridPanel.ClientRectangle))
                    Assert.Contains(Enumerable.Range(0, b.Width * b.Height), i => { Color c = b.GetPixel(i % b.Width, i / b.Width); return c.G > 150 && c.R < 100 && c.B < 100; });
            }
        }

        /// <summary>
        /// Returns the single settable recording for any channels and range, giving the grid a
        /// scheduled recording to paint. The method is declared with new, and the class lists
        /// IEpgRenderBackAPI again, so calls through the interface reach this method and not the
        /// base class's.
        /// </summary>
        class SchedulerApi : EpgRenderBackAPIDemo, IEpgRenderBackAPI
        {
            public SchedulerTimeInterval Recording;

            public new List<SchedulerTimeInterval> IEpgRenderBackAPI_GetSchedulerIntervals(List<BaseTypes.ChannelID> listID, DateTime begin, DateTime end)
            {
                return new List<SchedulerTimeInterval>() { Recording };
            }
        }

        [Fact]
        public void GridRecordingBackgroundScrollsWithTheProgrammes()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            using (Form host = new Form() { Width = 400, Height = 300 })
            {
                BaseTypes.ChannelID alpha = form.ChannelID("Alpha");
                // A recording in a gap between Alpha's programmes, where only its background shows.
                form.Render.EpgStorage.FindGlobal(alpha).Events.RemoveAt(1);
                SchedulerApi api = new SchedulerApi() { Recording = new SchedulerTimeInterval() {
                    ChannelID = alpha, UtcStart = fx.Start.AddHours(1), UtcEnd = fx.Start.AddHours(2), Type = SchedulerTimeLineType.Record } };
                GridEpgRender grid = new GridEpgRender() { SchedulerFunctions = true, Dock = DockStyle.Fill };
                grid.Init(CommonFunctions.MakeEPGChannelListHelperParams(form.Render.EpgStorage), api);
                host.Controls.Add(grid);
                // The host is shown so the grid has a handle and its real size before it scrolls
                // and paints.
                host.Show();
                grid.GridPanel.TelecastRecordBackColor = Color.FromArgb(0, 200, 0);
                // The arrow key scrolls the view a little to the right.
                grid.Goto(alpha, fx.Start.AddHours(3));
                grid.GridPanel.OnArrowKey(Keys.Right);
                // DateTimeToX gives the recording's left edge after the scroll. The assert needs
                // the view to have moved (scroll X above 3) while that edge is still right of the
                // channel-name column, so the colour at x+3 shows that the background moved with
                // the scroll.
                int x = (int)typeof(GridEpgRenderPanel).GetMethod("DateTimeToX", Hidden).Invoke(grid.GridPanel, new object[] { api.Recording.UtcStart });
                int scrolled = ((Point)typeof(GridEpgRenderPanel).GetField("m_scrollPos", Hidden).GetValue(grid.GridPanel)).X;
                Assert.True(scrolled > 3 && x > grid.GridPanel.ChNamesWidth, scrolled + " " + x);
                using (Bitmap b = Paint(grid.GridPanel, grid.GridPanel.ClientRectangle))
                    Assert.Contains(Enumerable.Range(0, b.Height), y => b.GetPixel(x + 3, y).ToArgb() == Color.FromArgb(0, 200, 0).ToArgb());
            }
        }

        [Fact]
        public void GridWithoutStorageTakesTimerTicksWhileHidden()
        {
            // A hidden grid with no storage is set up and its timer handler is called directly.
            // The test passes if the tick returns without throwing.
            using (GridEpgRender grid = new GridEpgRender() { Visible = false })
            {
                grid.Init(new EPGChannelListHelperParams() { ChannelsFilter = EChannelsFilter.CurrentChannelList }, null);
                typeof(GridEpgRenderPanel).GetMethod("curTimeTimer_Tick", Hidden).Invoke(grid.GridPanel, new object[] { null, EventArgs.Empty });
            }
        }

        [Fact]
        public void GridStyleSizesKeepThroughParameterRoundTripAtUiScale()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = new TestGuideForm(null))
            {
                form.Switch(ERender.Grid);
                GridEpgRender grid = (GridEpgRender)form.Render;
                // A UI scale of 1.5 makes sizes that are scaled on load and unscaled on save
                // differ if either step is missing or done twice. The option outlives this test,
                // so the finally block puts 1 back.
                MeldaTraNet.CMyOptions._m.UI.m_ScaleF = 1.5f;
                try
                {
                    grid.SetParameters(RParams.LoadPreset(RParams.EListType.Grid, "g0", "g0"));
                    int[] sizes = { grid.GridPanel.TimeScaleHeight, grid.GridPanel.ChNamesWidth };
                    // new RParams(grid) reads the grid's current parameters. Applying them again
                    // must leave both sizes unchanged.
                    grid.SetParameters(new RParams(grid));
                    Assert.Equal(sizes, new[] { grid.GridPanel.TimeScaleHeight, grid.GridPanel.ChNamesWidth });
                }
                finally
                {
                    MeldaTraNet.CMyOptions._m.UI.m_ScaleF = 1f;
                }
            }
        }

        [Fact]
        public void MagazineAddedProgrammesGoUnderTheirOwnDayHeader()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                form.Switch(ERender.EpgMagazineList);
                // EventsPanel is private to the render, so it is read through reflection.
                MagazineRenderEventsPanel panel = (MagazineRenderEventsPanel)typeof(MagazineListEpgRender).GetField("EventsPanel", Hidden).GetValue(form.Render);
                // Builds a one-hour event at the given day of the month and hour.
                Func<int, int, BaseTypes.EpgEvent> at = (day, hour) => new BaseTypes.EpgEvent() { UtcTime = new DateTime(2024, 1, day, hour, 0, 0), Duration = TimeSpan.FromHours(1) };
                // The list starts with two events on day 15. The three added events land on a
                // later day, on an earlier day, and on day 16 before the event already there. This
                // covers new day headers at both ends and insertion inside a day.
                panel.SetList(new List<BaseTypes.EpgEvent>() { at(15, 12), at(15, 13) });
                panel.AddNewItem(at(16, 12), true);
                panel.AddNewItem(at(14, 12), true);
                panel.AddNewItem(at(16, 8), true);

                List<string> items = new List<string>();
                // Items whose Event field is null are day headers. Other items print as "dd HH",
                // so the 8 o'clock event on day 16 prints as "16 08".
                foreach (object item in (IList)typeof(MagazineRenderEventsPanel).GetField("m_EventsOfCurrentChannel", Hidden).GetValue(panel))
                {
                    BaseTypes.EpgEvent ev = (BaseTypes.EpgEvent)item.GetType().GetField("Event").GetValue(item);
                    items.Add(ev == null ? "day" : ev.UtcTime.ToString("dd HH"));
                }
                // Each day header is followed by its events in time order, with the days
                // ascending, even though the additions came out of order.
                Assert.Equal("day,14 12,day,15 12,15 13,day,16 08,16 12", string.Join(",", items));
            }
        }

        [Fact]
        public void Views_StorageHandlersFollowInitWindowHandleAndDispose()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                EpgDataStorage st = form.Render.EpgStorage, other = new EpgDataStorage();
                // Counts the delegates on a storage's private DataChangedEvent whose target is the
                // given view. When nothing is subscribed, an empty delegate stands in for the null
                // event; its target is never a view, so the count is zero.
                Func<EpgDataStorage, object, int> handlers = (s, r) => ((Delegate)typeof(EpgDataStorage).GetField("DataChangedEvent", Hidden).GetValue(s) ?? (Action)delegate { })
                    .GetInvocationList().Count(d => d.Target == r);

                // A view whose window handle is made again still gets the updates.
                typeof(Control).GetMethod("RecreateHandle", Hidden).Invoke(form.Render, null);
                Assert.Equal(1, handlers(st, form.Render));

                // A view set up again on another storage, then disposed without ever being shown,
                // leaves nothing behind.
                MagazineListEpgRender view = new MagazineListEpgRender();
                // Init is called twice in a row. The second call must remove the handler from the
                // first storage and add one to the other.
                view.Init(CommonFunctions.MakeEPGChannelListHelperParams(st), new EpgRenderBackAPIDemo());
                view.Init(CommonFunctions.MakeEPGChannelListHelperParams(other), new EpgRenderBackAPIDemo());
                Assert.Equal(new[] { 0, 1 }, new[] { handlers(st, view), handlers(other, view) });
                // Disposing a view that was never shown must still unhook it from the storage it
                // was last set up on.
                view.Dispose();
                Assert.Equal(0, handlers(other, view));
            }
        }

        [Fact]
        public void SelectedProgrammeShowsDescription_ContextMenu_CopiesText()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                form.Switch(ERender.Grid);
                // Five minutes past Start+2h selects Alpha's programme that starts at that hour,
                // whose description must then be in the text box.
                form.Render.Goto(form.ChannelID("Alpha"), fx.Start.AddHours(2).AddMinutes(5));
                Assert.Contains("Alpha Sport and weather 2", ((GridEpgRender)form.Render).DescriptionTextBox.Text);

                // The opening handler enables the items for the current programme. A fresh
                // CancelEventArgs lets it run as if the menu had opened.
                form.Call("EventContextMenuStrip1_Opening", new CancelEventArgs());
                ToolStripMenuItem copy = form.Field<ToolStripMenuItem>("EventCopyToClipboardToolStripMenuItem1");
                Assert.True(copy.Enabled);
                copy.PerformClick();
                // The clipboard must hold exactly the text GetEventAsText makes for the selected
                // programme in the default language.
                Assert.Equal(CommonFunctions.GetEventAsText(form.Render.GetCurrentEpgEvent(), form.Render.GetDefaultLanguageID()), Clipboard.GetText());
                Assert.Contains("Alpha show 2", Clipboard.GetText());
            }
        }

        [Fact]
        public void FindMatchCaseFirstNextHistory_EmptyDoesNothing()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                BaseTypes.ChannelID alpha = form.ChannelID("Alpha"), beta = form.ChannelID("Beta");
                form.Render.Goto(alpha, fx.Start);
                ToolStripComboBox box = form.Field<ToolStripComboBox>("FindComboBox1");
                ToolStripSplitButton find = form.Field<ToolStripSplitButton>("FindSplitButton1");
                ToolStripMenuItem matchCase = form.Field<ToolStripMenuItem>("matchCaseToolStripMenuItem");

                // With match case on, the lowercase query matches nothing, because the guide's
                // titles are capitalised. The selection therefore stays at Start.
                matchCase.PerformClick();
                box.Text = "sport and weather 3";
                find.PerformButtonClick();
                Assert.Equal(fx.Start, form.Render.CurrentEpgEventTime);

                // With match case off, the first find goes to Alpha's programme at Start+3h and
                // the next find goes to Beta's match. Find first then returns to Alpha.
                matchCase.PerformClick();
                find.PerformButtonClick();
                Assert.Equal(0, alpha.CompareIDes(form.Render.CurrentChannelID));
                Assert.Equal(fx.Start.AddHours(3), form.Render.CurrentEpgEventTime);
                find.PerformButtonClick();
                Assert.Equal(0, beta.CompareIDes(form.Render.CurrentChannelID));
                form.Call("findFirstToolStripMenuItem_Click");
                Assert.Equal(0, alpha.CompareIDes(form.Render.CurrentChannelID));
                // Searching repeatedly for the same text keeps a single history entry.
                Assert.Equal(new object[] { "sport and weather 3" }, box.Items.Cast<object>());

                // An empty query moves nothing and adds nothing to the history.
                box.Text = "";
                form.Call("FindSplitButton1_ButtonClick");
                Assert.Equal(0, alpha.CompareIDes(form.Render.CurrentChannelID));
                Assert.Single(form.Settings.m_FindHistory);
            }
        }

        [Fact]
        public void ExportedXmlTvReopens_HtmlHoldsProgrammes()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                string xml = Path.Combine(fx.Dir, "out.xml"), html = Path.Combine(fx.Dir, "out.html");
                // Both formats are exported from the loaded storage. The XMLTV file is then
                // dropped back in and must give the same two channels and 12 programmes.
                EPG.Data.EpgExport.ExportXmlTV(xml, form.Render.EpgStorage, form.Render.GetEpgChannelList());
                EPG.Data.EpgExport.ExportToHTML(html, form.Render.EpgStorage, form.Render.GetEpgChannelList(), form.Render.GetDefaultLanguageID());
                Assert.Contains("Beta show 5", File.ReadAllText(html));

                form.Drop(xml);
                Assert.Equal(new[] { "Alpha", "Beta" }, form.ChannelCaptions());
                Assert.Equal(12, form.Render.EpgStorage.GetTotalEventsCount());
            }
        }

        [Fact]
        public void LanguageMenuListsGuideLanguagesAndSwitchesTexts()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                form.Switch(ERender.Grid);
                form.Render.Goto(form.ChannelID("Alpha"), fx.Start.AddHours(2));
                ToolStripDropDownButton menu = form.Field<ToolStripDropDownButton>("languageDropDownButton");
                // The menu lists the languages found in the guide. Choosing the second one changes
                // the button text and the description of the selected programme.
                Assert.Equal(new[] { "English", "German" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                menu.DropDownItems[1].PerformClick();
                Assert.Equal("German", menu.Text);
                Assert.Contains("Alpha Sendung 2", ((GridEpgRender)form.Render).DescriptionTextBox.Text);
            }
        }

        [Fact]
        public void SettingsDialogWritesBackOnOk_InformationShowsFigures()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = Opened(fx))
            {
                EpgFormSettings settings = new EpgFormSettings() { m_bShowStatusBar = true, m_bShowToolbar = true };
                // The dialog edits the settings object it is given. It is shown first so any
                // load-time setup runs before its controls are changed.
                using (EpgSettingsForm dlg = new EpgSettingsForm() { Settings = settings })
                {
                    dlg.Show();
                    dlg.Controls.OfType<CheckBox>().First(c => c.Text == "Show status bar").Checked = false;
                    ComboBox magazine = dlg.Controls.OfType<ComboBox>().First(c => c.Name == "MagazineStyleComboBox");
                    Assert.Equal(new[] { "Standard list", "Standard magazine" }, magazine.Items.Cast<object>().Select(o => o.ToString()));
                    magazine.SelectedIndex = 0;
                    // OK writes the dialog's state back: the status bar is off, the toolbar stays
                    // on, and magazine index 0 is stored as "l0".
                    dlg.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }
                Assert.False(settings.m_bShowStatusBar);
                Assert.True(settings.m_bShowToolbar);
                Assert.Equal("l0", settings.m_MagazineStyle);

                // InfoForm gets the storage, the file name and the XML header information
                // directly. Its list shows a name and value line for the file, the channel count,
                // the programme count and the generator name.
                using (InfoForm info = new InfoForm() { m_EpgStorage = form.Render.EpgStorage, m_FileName = form.FileName, m_XmlInfo = form.XmlInfo })
                {
                    info.Show();
                    ListView lines = info.Controls.OfType<ListView>().Single();
                    Assert.Equal(new[] { "File=" + form.FileName, "Channels=2", "Programmes=12", "generator-info-name=fixture" },
                        lines.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
                }
            }
        }
    }
}
