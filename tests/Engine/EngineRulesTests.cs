/*
 * Checks engine-side rules: the channel text form read and written by JniTextConvertor, the static
 * EPG-present event, StreamItem's pid numbering and the kept pre-init request of
 * EnginePlatformApiCPCImp. The event and pre-init tests go through static members shared by the
 * whole process, so their starting state depends on clearing or balancing it inside the test.
 */
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using EngineWrapper.ProgEngine;
using Xunit;

namespace Tests.Engine
{
    public class EngineRulesTests
    {
        [Fact]
        public void ChannelTextForm_RoundTrips()
        {
            // Fields are set across tuning, S2 modulation, multi-stream, URL and names so the
            // round trip covers them. The caption holds " = " and the URL holds ? and &,
            // characters that could clash with the key=value lines of this text form.
            Channel ch = EngineCallbackTests.Ch(0x10002, 0x123456789, 4321, "News = 24");
            ch.m_ChannelNumber = 12;
            ch.m_OrigenalChannelNumber = 7;
            ch.m_TunerType = ETunerTypes.DVB_S;
            ch.m_Frequency = 11778;
            ch.m_SymbolRate = 27500;
            ch.m_IsVertPol = true;
            ch.m_DvbModulationPack.Modulation = EModulationValues.mNBC_8PSK;
            ch.m_DvbModulationPack.FEC = EFecValues.FEC_3_4;
            ch.m_DvbModulationPack.RollOff = ERollOffValues.r35;
            ch.m_DvbModulationPack.Pilot = EPilotValues.On;
            ch.m_S2Ext.MultiInputStreamIDCtl = true;
            ch.m_S2Ext.MultiInputStreamID = 3;
            ch.m_Url = "http://host/a?b=1&c=2";
            ch.m_ProviderName = "Prov";
            ch.m_NetworkName = "Net";

            // The CRLF padding checks that blank lines before and after the text are skipped when
            // parsing.
            Channel back = JniTextConvertor.JniToChannel("\r\n" + JniTextConvertor.JniFromChannel(ch) + "\r\n");

            // Comparing both text forms covers every field the writer emits; the asserts after it
            // pin the fields most likely to be mangled.
            Assert.Equal(JniTextConvertor.JniFromChannel(ch), JniTextConvertor.JniFromChannel(back));
            Assert.Equal(0, ch.m_ID.CompareIDstrict(back.m_ID));
            Assert.Equal("News = 24", back.m_Caption);
            Assert.Equal(ch.m_Url, back.m_Url);
            Assert.Equal(EFecValues.FEC_3_4, back.m_DvbModulationPack.FEC);
            Assert.Equal(3, back.m_S2Ext.MultiInputStreamID);
            // A channel from Ch with no S2 extension set must come back with the multi-stream flag
            // off, so a false flag survives as well.
            Assert.False(JniTextConvertor.JniToChannel(JniTextConvertor.JniFromChannel(EngineCallbackTests.Ch(1, 2, 3, "x"))).m_S2Ext.MultiInputStreamIDCtl);
        }

        /// <summary>
        /// Null text and text whose id has only two comma parts must both give null rather than a
        /// partly filled channel.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("id=1,2\nname=Short id")]
        public void ChannelTextWithoutAWellFormedId_IsNoChannel(string text)
        {
            Assert.Null(JniTextConvertor.JniToChannel(text));
        }

        [Fact]
        public void StaticEvents_AddRemoveRaise()
        {
            int calls = 0;
            // The same delegate is added twice, so the counts go 2 after one raise, 3 after one
            // remove, and stay 3 once both copies are gone.
            StaticProgEngineEvents.OnDvbEpgPressentHandler h = () => calls++;
            StaticProgEngineEvents.DoDvbEpgPressent();                 // no subscriber: nothing
            StaticProgEngineEvents.OnDvbEpgPressent_RemoveEvent(h);    // never added: nothing
            StaticProgEngineEvents.OnDvbEpgPressent_AddEvent(h);
            StaticProgEngineEvents.OnDvbEpgPressent_AddEvent(h);
            StaticProgEngineEvents.DoDvbEpgPressent();
            Assert.Equal(2, calls);
            StaticProgEngineEvents.OnDvbEpgPressent_RemoveEvent(h);
            StaticProgEngineEvents.DoDvbEpgPressent();
            Assert.Equal(3, calls);
            StaticProgEngineEvents.OnDvbEpgPressent_RemoveEvent(h);
            StaticProgEngineEvents.DoDvbEpgPressent();
            Assert.Equal(3, calls);
        }

        /// <summary>
        /// Index 3 is stored as pid 103 and read back as 3; the subtitles flag alone picks Subtitle
        /// or Audio.
        /// </summary>
        [Theory]
        [InlineData(0, false, 100)]
        [InlineData(3, true, 103)]
        public void StreamItem_StoresIndexAsPidPlus100(int index, bool subtitles, int pid)
        {
            StreamItem it = new StreamItem(null, "t", index, subtitles);
            Assert.Equal(pid, it.LngStream.m_Pid);
            Assert.Equal(pid - 100, it.IndexFromPid);
            Assert.Equal(subtitles ? EStreamTypes.Subtitle : EStreamTypes.Audio, it.LngStream.m_StreamType);
            Assert.Equal(subtitles, it.IsSubtitles);
        }

        [Fact]
        public void Preinit_AskedBeforeTheEngineExists_RunsOnceWhenItIsCreated()
        {
            // Clearing the global makes the request arrive before any engine exists; the test
            // expects it to succeed and be kept.
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi = null;
            string error = "";
            Assert.True(EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.PreinitIfNeed(new EngineInitParams() { bNoGraphMode = true }, "", ELogMode.Disabled, ref error));

            DirectEngineAPI engine = new DirectEngineAPI(null, "", false);   // nobody to ask for a pre-init
            EnginePlatformApiCPCImp api = new EnginePlatformApiCPCImp(engine);
            Assert.True(engine.EnAPI_Start());

            DirectEngineAPI second = new DirectEngineAPI(null, "", false);
            new EnginePlatformApiCPCImp(second);
            Assert.False(second.EnAPI_Start());                            // the kept pre-init ran once
            // Once an engine exists, asking again succeeds and leaves error empty.
            Assert.True(api.PreinitIfNeed(new EngineInitParams(), "", ELogMode.Disabled, ref error));
            Assert.Equal("", error);
        }
    }
}
