/*
 * Runs the scheduler service in-process through ServiceRun and checks its start and stop, its
 * timer tick over the scheduler table, its handling of record updates and URL results, and its
 * cross-thread invoke queue. The engine is reached through the default platform API's OsWrapper;
 * its device and graph lists are read as comma-joined text to see what the service started. Tests
 * call DoTimer themselves so a tick runs at a known moment. They then read back the table file,
 * the Records folder and the power log under the run's data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using EngineWrapper.ProgEngine;
using NetSchedulerService;
using Providers;
using Providers.OTTBase;
using Xunit;

namespace Tests.Service
{
    public class ServiceTests
    {
        static IEnginePlatformApi Engine
        {
            // Read on every use. The first test copies it before StopService so it can query the
            // same wrapper after the stop.
            get { return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper; }
        }

        [Fact]
        public void StartAndStop_LoadChannelsStartDevicesHookGuideAndUndoIt()
        {
            using (ServiceRun run = new ServiceRun())
            {
                Assert.Equal(2, ChList.ChannelList._m.GetChannelsCount());
                // The device list is compared with the decimal text of the one device ID the run's
                // channels use.
                Assert.Equal(ServiceRun.Dev.ToString(), Engine.EnAPI_Devices_GetList(EModuleListType.Devices));
                Assert.NotNull(ProvidersManager._m.FindProviderForDeviceID(new DeviceID(ServiceRun.Dev)));
                Assert.Contains("Devices started: 1", run.Read(Path.Combine("Logs", "Service_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log")));

                // A guide event from the stream lands in the main EPG storage.
                new DirectEngineApiBackApiOwner().OnAddEpgEvent(1, 1, ServiceRun.Dev, 0, 0, 0, 1700000000, 600, "eng\nNews\nToday");
                Assert.Equal(1, EPG.EpgInstance.MainStorage.GetTotalEventsCount());

                // The engine's request for the current channel list is answered from the loaded list.
                new DirectEngineApiBackApiOwner().OnOnUiCommand(3, 0, null);
                // Result slot 3 holds the answer. Split on "||||", it gives one part per loaded
                // channel.
                Assert.Equal(2, JniTextConvertor.MySplit(((DirectEngineAPI)Engine).UiCommandResults[3], "||||").Count);

                // The table made on the first start holds no task: a tick records nothing.
                run.Service.DoTimer();
                Assert.All(run.Table(), l => Assert.StartsWith("#", l));
                Assert.False(Directory.Exists(Path.Combine(run.Data, "Records")));

                IEnginePlatformApi engine = Engine;
                run.Service.StopService();
                Assert.Equal(0, ChList.ChannelList._m.GetChannelsCount());
                Assert.Equal(0, EPG.EpgInstance.MainStorage.GetTotalEventsCount());
                Assert.Null(StaticProgEngineEvents.OnAddNewEvent);
                Assert.Null(StaticProgEngineEvents.OnGetChannelList);
                Assert.Equal("", engine.EnAPI_Devices_GetList(EModuleListType.Devices));
            }
        }

        [Fact]
        public void DueTask_IsRecorded_MarkedDone_AndItsFinishCommandReachesThePowerStandIn()
        {
            // A task on channel One that starts now, lasts 3 seconds and finishes with StandBy.
            // The tick starts one graph and a record file named after the channel.
            using (ServiceRun run = new ServiceRun(ServiceRun.Task(1, 0, 3, "StandBy")))
            {
                run.Service.DoTimer();
                Assert.Contains("One", Directory.GetFiles(Path.Combine(run.Data, "Records")).Single());
                Assert.Equal("1", Engine.EnAPI_GraphsGetList());

                // Polls for about ten seconds until the finish command is in the power log. By
                // then the table's last line ends in Done and the graph has closed.
                Assert.True(ServiceRun.WaitFor(() => run.PowerLog().Contains("StandBy")));
                Assert.EndsWith("Done", run.Table().Last());
                Assert.Equal("", Engine.EnAPI_GraphsGetList());
            }
        }

        [Fact]
        public void FinishCommand_IsHeldBackWhileAnotherGraphRecords()
        {
            // Two tasks: One for 3 seconds with PowerOff, and Two started a second ago for 60
            // seconds. After the tick both graphs record.
            using (ServiceRun run = new ServiceRun(ServiceRun.Task(1, 0, 3, "PowerOff"), ServiceRun.Task(2, -1, 60, "None")))
            {
                run.Service.DoTimer();
                Assert.Equal("1,2", Engine.EnAPI_GraphsGetList());

                // The graph closes after the task is marked done, so the wait is for the graph.
                Assert.True(ServiceRun.WaitFor(() => Engine.EnAPI_GraphsGetList() == "2"));
                Assert.EndsWith("Done", run.Table()[0]);
                // Two is still recording, so PowerOff has not been logged.
                Assert.Equal("", run.PowerLog());
            }
        }

        [Fact]
        public void TaskOfAChannelNotInTheList_Fails_OtherLinesStay_AndTheServiceGoesOn()
        {
            // The comment line and the bad line must come back unchanged. The task for channel 9,
            // which is not in the list, fails without stopping the tick from starting channel
            // One's task.
            string[] table = { "# my tasks", "not a task", ServiceRun.Task(9, -1, 60, "StandBy"), ServiceRun.Task(1, -1, 60, "None") };
            using (ServiceRun run = new ServiceRun(table))
            {
                run.Service.DoTimer();
                run.Service.DoTimer();

                string[] now = run.Table();
                Assert.Equal(table.Take(2), now.Take(2));
                Assert.EndsWith("Failed", now[2]);
                Assert.Equal(table[3], now[3]);
                Assert.Equal("1", Engine.EnAPI_GraphsGetList());
            }
        }

        [Fact]
        public void BeginInvokeFromAnotherThread_RunsOnTheServiceTimer()
        {
            using (ServiceRun run = new ServiceRun())
            {
                int callerThread = 0, runThread = 0;
                Thread t = new Thread(() =>
                {
                    callerThread = Thread.CurrentThread.ManagedThreadId;
                    CPC.Engines.CpcEnginesManager.Owner.Threads_AsyncUIRun(() => runThread = Thread.CurrentThread.ManagedThreadId);
                });
                t.Start();
                t.Join();

                Assert.True(ServiceRun.WaitFor(() => runThread != 0));
                Assert.NotEqual(callerThread, runThread);
            }
        }

        [Fact]
        public void TryAsycList_RunsOneItemPerCall_AndAFailingItemIsDropped()
        {
            using (new ServiceRun())     // the failure is logged in its data folder
            {
                EngineAndProvidersManager m = new EngineAndProvidersManager();
                int runs = 0;
                // Three actions are queued and the first one throws. Each TryAsycList call runs
                // one action and returns true. The failing action is dropped without stopping the
                // queue, runs goes 0, 1, 11, and the fourth call finds the queue empty.
                m.SyncController_BeginInvoke(new Action(() => { throw new InvalidOperationException(); }), null);
                m.SyncController_BeginInvoke(new Action(() => runs++), null);
                // The object array is the argument list, so n is 10.
                m.SyncController_BeginInvoke(new Action<int>(n => runs += n), new object[] { 10 });

                Assert.True(m.TryAsycList());
                Assert.Equal(0, runs);
                Assert.True(m.TryAsycList());
                Assert.Equal(1, runs);
                Assert.True(m.TryAsycList());
                Assert.Equal(11, runs);
                Assert.False(m.TryAsycList());
            }
        }

        [Theory]
        [InlineData(ERecordUpdateType.Progress, false)]
        [InlineData(ERecordUpdateType.Finished, true)]
        public void RecordUpdate_OnlyStopAndFinishMarkTheTaskDone(ERecordUpdateType type, bool done)
        {
            // The task started a second ago and lasts 60 seconds, so the tick starts recording.
            // The process ID is taken from the current graph.
            using (ServiceRun run = new ServiceRun(ServiceRun.Task(1, -1, 60, "StandBy")))
            {
                run.Service.DoTimer();
                RecordProcessID id = new Graph(CurrentGraph.m_ID).IsAnyRecordingInGraph().Value;

                // Progress leaves the line alone, while Finished marks it Done. In both cases the
                // graph stays open and no power command is logged yet.
                StaticProgEngineEvents.DoUpdateRecordState(id, type, "", ESchedulerCommand.StandBy);

                Assert.Equal(done, run.Table().Last().EndsWith("Done"));
                Assert.Equal("1", Engine.EnAPI_GraphsGetList());
                Assert.Equal("", run.PowerLog());
            }
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("http://tv.example/live.m3u8", true)]
        public void DynamicUrl_IsAppliedOnlyWhenNotEmpty(string url, bool applied)
        {
            using (ServiceRun run = new ServiceRun())
            {
                // Tunes channel One on graph 0 so the graph's channel text can be compared before
                // and after the URL result.
                GraphID g = EngineAndProvidersManager.SetCurrentChannel(new GraphID(0), ServiceRun.ID(1), ESetChildChannelMode.Normal);
                string before = Engine.EnAPI_Graph_GetChannel(g);
                Channel ch = ChList.ChannelList._m.FindChannel(ServiceRun.ID(1));
                IGetUrlBaseCommandResult manager = (IGetUrlBaseCommandResult)PEMain.st.InitParameters.SyncController;

                // Reports the URL result as the provider would. An empty URL leaves the graph's
                // channel text alone, and a non-empty one adds a "url=" line. The listed channel's
                // m_Url stays empty either way.
                manager.IGetUrlBaseCommandResult_OnFinish(ProvidersManager._m.FindProviderForDeviceID(ch.m_ID.m_DevID),
                    new GetUrlBaseParams(g, ch.CloneMe(), ch, DateTime.MinValue, 0), url);

                string after = Engine.EnAPI_Graph_GetChannel(g);
                Assert.Equal(applied, after != before);
                Assert.Equal(applied, after.Contains("url=" + url + "\n"));
                Assert.Equal("", ch.m_Url);
            }
        }
    }
}
