/*
 * Checks what the guide window rests on. It covers the string table, image lists and style presets
 * loaded at start, the parsing of preset files, which channels and folders EpgChannelListHelper
 * lists for each filter, and the find history. Each test makes a GuideFixture, whose temp folder
 * and ini reset the strings and presets. The window tests also open a TestGuideForm on it. RParams
 * and the UI scale are process-wide, so the test that changes them puts them back in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EPG.Data;
using EPG.UI;
using EPG.UIForms;
using Xunit;

namespace Tests.GuideUI
{
    /// <summary>
    /// What the guide window rests on: its string table, images and presets, preset parsing,
    /// channel-list filtering and the find history.
    /// </summary>
    public class GuideRulesTests
    {
        [Fact]
        public void Start_StringTableImagesAndPresetsLoad()
        {
            using (GuideFixture fx = new GuideFixture())
            {
                // Each key, the one containing '|' included, must resolve to non-empty text from
                // the string table.
                foreach (string key in new[] { "EpgForm_File", "EpgForm_MatchCase", "EPG_Zoom", "FileDialogMaskAllSupported",
                    "FileDialogMaskHTML", "ExportDialogTitle", "EPG_Import_Error_during|_importing_file", "EPG_Total" })
                    Assert.False(string.IsNullOrEmpty(CommonFunctions.GetString(key)), key);
                // Every genre name EpgEvent knows was found as an "EPG_Content_" entry.
                Assert.Equal(12, BaseTypes.EpgEvent.g_ContentStringMatrix.Count(s => !string.IsNullOrEmpty(s)));

                using (TestGuideForm form = new TestGuideForm(null))
                {
                    // The form's private image lists are read by reflection; the counts are what
                    // the window's resources give.
                    Assert.Equal(8, form.Field<ImageList>("activityIndicatorImageList").Images.Count);
                    Assert.Equal(6, form.Field<ImageList>("ListTypesImageList1").Images.Count);
                    Assert.Equal("File", form.MainMenuStrip.Items[0].Text);
                }
                foreach (string id in new[] { "g0", "l0", "m0" })
                {
                    // g0 is a grid preset and l0 and m0 are list presets; each must come back with
                    // more than 20 parameters, none of them without a value.
                    RParams p = RParams.LoadPreset(id == "g0" ? RParams.EListType.Grid : RParams.EListType.List, id, "none");
                    Assert.True(p != null && p.List.Count > 20 && p.List.All(x => x.Value != null), id);
                }
            }
        }

        [Fact]
        public void RParams_PresetFileSectionsDefaultsAndValues()
        {
            using (GuideFixture fx = new GuideFixture())
            {
                // A line "=type=id=Name" starts a section and the key=value lines under it belong
                // to it. In the grid section the font text gives Arial, 10 pt, bold italic, and
                // #FF0000 gives opaque red. The unknown key is ignored, leaving two parameters.
                // The list section holds a colour name, an empty flag, a non-number and a font
                // without a size.
                string f = fx.WriteFile("styles.txt", string.Join("\n", new[] {
                    "=grid=g0=Grid", "Grid_Font=Arial:10:bi", "Grid_BackColor=#FF0000", "Unknown=1",
                    "=list=l0=List", "BackColor=red", "bShowProgramsDuration=", "SpaceHeight=x", "CaptionFont=Arial" }));

                RParams grid = RParams.LoadPresetFile(f, RParams.EListType.Grid, "g0", "l0");
                Assert.Equal(2, grid.List.Count);
                Font font = (Font)grid.List[0].Value;
                Assert.Equal(10f, font.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
                Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), ((Color)grid.List[1].Value).ToArgb());

                // With "nothere" missing, the l0 section is used. The test expects red, empty, x
                // and Arial to come back as Color.Firebrick, true, 0 and null.
                RParams list = RParams.LoadPresetFile(f, RParams.EListType.List, "nothere", "l0");
                Assert.Equal(new object[] { Color.Firebrick, true, 0, null }, list.List.Select(p => p.Value));

                // When neither id nor fallback exists, no preset is returned.
                Assert.Null(RParams.LoadPresetFile(f, RParams.EListType.List, "x", "y"));
            }
        }

        /// <summary>
        /// Folder items come out as their name in brackets and channels as their caption, so the
        /// joined list shows the whole structure.
        /// </summary>
        class Captions : ICreateEPGDispChannelBase<string>
        {
            public string ICreateEPGDispChannelBase_Create(EpgChannel channel, string folderName, object tag)
            {
                return folderName != null ? "[" + folderName + "]" : channel.OrigenalChannel.m_Caption;
            }
        }

        /// <summary>
        /// Only the CurrentChannelList and CurrentFolder filters follow the folder nodes.
        /// CurrentChannelList keeps the folder's own order, Beta before Alpha. CurrentFolder keeps
        /// only the channels added to ChannelsInCurrentFolder.
        /// </summary>
        [Theory]
        [InlineData(EChannelsFilter.AllFromFromMgazine, false, "Alpha,Beta")]
        [InlineData(EChannelsFilter.CurrentChannelList, false, "[News],Beta,Alpha")]
        [InlineData(EChannelsFilter.CurrentFolder, false, "[News],Alpha")]
        [InlineData(EChannelsFilter.CurrentChannelList, true, "[News],Alpha,[ ],Beta")]
        public void ChannelListHelper_FiltersFoldersAndLooseChannels(EChannelsFilter filter, bool loose, string expected)
        {
            using (GuideFixture fx = new GuideFixture())
            {
                string title = "";
                List<ImportEpgChannel> imported = Import.ReadEpgFile(NoPCL.API.Owner.File_FromUri(fx.WriteXmlTv("g.xml")), null, null, null, ref title);
                EpgDataStorage st = new EpgDataStorage();
                st.ImportList(imported, BaseTypes.DeviceID.Empty(), st.CreateFakeChListForEpgList(imported, new ChList.ChannelList(null)));
                List<EpgChannel> chs = new List<EpgChannel>();
                st.GetListCopy(chs);
                BaseTypes.Channel alpha = chs.First(c => c.OrigenalChannel.m_Caption == "Alpha").OrigenalChannel;
                BaseTypes.Channel beta = chs.First(c => c.OrigenalChannel.m_Caption == "Beta").OrigenalChannel;

                EPGChannelListHelperParams p = CommonFunctions.MakeEPGChannelListHelperParams(st);
                p.ChannelsFilter = filter;
                // Only Alpha is marked as being in the current folder, which matters only for the
                // CurrentFolder filter.
                p.ChannelsInCurrentFolder.Add(alpha.m_ID);
                if (loose)
                {
                    // A channel after a folder gets a blank caption of its own.
                    p.Nodes.Add(new EPGChannelListHelperParams.Folder() { Caption = "News", Channels = { alpha } });
                    p.Nodes.Add(beta);
                }
                else
                    p.Nodes.Add(new EPGChannelListHelperParams.Folder() { Caption = "News", Channels = { beta, alpha } });

                EpgChannelListHelper<string, List<string>> helper = new EpgChannelListHelper<string, List<string>>(new Captions(), true);
                helper.CreateNewList(p, false);
                Assert.Equal(expected, string.Join(",", helper.Channels));
            }
        }

        /// <summary>
        /// A list built while only Alpha has programmes, then updated through GetOrCreateItem when
        /// Beta's arrive, must equal a fresh build, with and without folder items.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void ChannelListHelper_ChannelShownLaterGivesTheListABuildGives(bool folderItems, bool folderAsChannel)
        {
            using (GuideFixture fx = new GuideFixture())
            {
                string title = "";
                List<ImportEpgChannel> imported = Import.ReadEpgFile(NoPCL.API.Owner.File_FromUri(fx.WriteXmlTv("g.xml")), null, null, null, ref title);
                EpgDataStorage st = new EpgDataStorage();
                ChList.Storage.DevChannelsGroup group = st.CreateFakeChListForEpgList(imported, new ChList.ChannelList(null));
                // The channels come from the fake group, so Beta already exists as a channel
                // before its programmes are imported.
                BaseTypes.Channel alpha = group._Channels.First(c => c.m_Caption == "Alpha"), beta = group._Channels.First(c => c.m_Caption == "Beta");
                st.ImportList(imported.Where(c => c.Caption == "Alpha").ToList(), BaseTypes.DeviceID.Empty(), group);

                EPGChannelListHelperParams p = CommonFunctions.MakeEPGChannelListHelperParams(st);
                p.ChannelsFilter = EChannelsFilter.CurrentChannelList;
                p.Nodes.Add(new EPGChannelListHelperParams.Folder() { Caption = "News", Channels = { alpha } });
                p.Nodes.Add(new EPGChannelListHelperParams.Folder() { Caption = "Sport", Channels = { beta } });
                EpgChannelListHelper<string, List<string>> helper = new EpgChannelListHelper<string, List<string>>(new Captions(), folderItems);
                helper.CreateNewList(p, folderAsChannel);

                // Beta's programmes arrive after the list was built.
                st.ImportList(imported.Where(c => c.Caption == "Beta").ToList(), BaseTypes.DeviceID.Empty(), group);
                helper.GetOrCreateItem(beta.m_ID, null);
                string later = string.Join(",", helper.Channels);
                helper.CreateNewList(p, folderAsChannel);
                Assert.Equal(string.Join(",", helper.Channels), later);
            }
        }

        /// <summary>
        /// Turns a parameter into comparable text: a font as name, size rounded to two places and
        /// style, a colour as its ARGB number, anything else with ToString. The rounding absorbs
        /// small size changes from scaling.
        /// </summary>
        static string Text(RParams.Parameter p)
        {
            Font f = p.Value as Font;
            return p.ID + "=" + (f != null ? f.Name + ":" + Math.Round(f.Size, 2) + ":" + f.Style
                : p.Value is Color ? ((Color)p.Value).ToArgb().ToString() : p.Value.ToString());
        }

        [Fact]
        public void RParams_SavedListPresetReadsBackTheSameValuesAtUiScale()
        {
            using (GuideFixture fx = new GuideFixture())
            using (TestGuideForm form = new TestGuideForm(null))
            {
                form.Switch(ERender.EpgMagazineList);
                // At scale 1.5, saving and loading must divide and multiply back to the same
                // values.
                MeldaTraNet.CMyOptions._m.UI.m_ScaleF = 1.5f;
                try
                {
                    // Pointing RParams at a temp file keeps the save away from the build folder's
                    // styles.
                    RParams.Init(Path.Combine(fx.Dir, "styles.txt"));
                    RParams saved = new RParams(form.Render);
                    Assert.True(RParams.SavePreset(saved, "t1", "Test"));
                    RParams loaded = RParams.LoadPreset(RParams.EListType.List, "t1", "none");
                    Assert.Equal(saved.List.Select(Text).OrderBy(s => s), loaded.List.Select(Text).OrderBy(s => s));
                }
                finally
                {
                    // Restoring the scale and running InitStrings puts the process-wide state back
                    // for the tests that follow.
                    MeldaTraNet.CMyOptions._m.UI.m_ScaleF = 1f;
                    fx.InitStrings();
                }
            }
        }

        [Fact]
        public void FindHistory_NewestFirstNoDuplicatesAtMost50_SeparatorRejected()
        {
            // Sixty adds keep the newest 50, t59 down to t10. Adding t30 again moves it to the
            // front without a second copy, and the text with the separator is not added, so the
            // list starts t30, t59, t58.
            EpgFormSettings s = new EpgFormSettings();
            for (int i = 0; i < 60; i++)
                s.AddFindHistory("t" + i);
            s.AddFindHistory("t30");
            s.AddFindHistory("a°b");
            Assert.Equal(50, s.m_FindHistory.Count);
            Assert.Equal(new[] { "t30", "t59", "t58" }, s.m_FindHistory.Take(3));
            Assert.Equal(1, s.m_FindHistory.Count(x => x == "t30"));
        }
    }
}
