using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses;
using CommunicationsClasses.Others;
using Xunit;

namespace Program.Tests
{
    public class UtilityTests
    {
        class Recorder : ILog, IHandler<string>
        {
            public readonly List<string> Lines = new List<string>();
            public void WriteEntry(string message, LogSeverity severity) => Lines.Add(severity + ":" + message);
            public void WriteException(Exception ex) => Lines.Add("ex:" + ex.Message);
            public void Process(string msg) => Lines.Add(msg);
            public void Dispose() { }
        }

        [Fact]
        public void LogReachesEveryRegisteredLoggerAndNLog()
        {
            var target = new global::NLog.Targets.MemoryTarget { Layout = "${level}|${message}" };
            global::NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(target, global::NLog.LogLevel.Info);
            var recorder = new Recorder();
            Log.Clear();
            Log.Add(recorder);
            Log.Add(new CommunicationsClasses.Others.NLog());
            try
            {
                Log.WriteWarning("disk {0}% full", 90);
                Log.WriteException(new InvalidOperationException("boom"));
            }
            finally { Log.Clear(); }
            Assert.Equal(new[] { "Warning:disk 90% full", "ex:boom" }, recorder.Lines);
            Assert.Contains("Warn|disk 90% full", target.Logs);
            Assert.Contains(target.Logs, l => l.StartsWith("Error|"));
        }

        [Fact]
        public void PublisherNotifiesSubscribedHandlersUntilUnsubscribed()
        {
            var publisher = new Publisher<string>();
            var subscriber = new Subscriber<string>(publisher);
            var handler = new Recorder();
            subscriber.Subscribe(handler);
            publisher.Notify("one");
            subscriber.Unsubscribe(handler);
            publisher.Notify("two");
            Assert.Equal(new[] { "one" }, handler.Lines);
        }

        [Fact]
        public void NaturalComparerOrdersNumbersByValue()
        {
            using (var comparer = new NaturalComparer())
                Assert.Equal(new[] { "a1", "a2", "a10", "a", "b" }, new[] { "b", "a10", "a", "a2", "a1" }.OrderBy(s => s, comparer));
        }

        [Fact]
        public void LearningProgsGiveTheTicketHeaderOfATest()
        {
            var test = GlobalSettings.LearningProgsData.TryFindChildByUid(135);
            Assert.Equal("Ticket. Билет 2", string.Format(test["TestTickets"].Value("TicketText", false), "Ticket", 2));
            Assert.Null(test["TestTickets"].Value("uid", false));
            Assert.Equal("135", test["TestTickets"].Value("uid", true));
            Assert.Null(GlobalSettings.LearningProgsData.TryFindChildByUid(-1));
        }

        [Fact]
        public void ServerIpIsTheHostOfTheClientEndpoint()
        {
            // tests/Program.Tests/App.config: net.tcp://127.0.0.1:18731/StudentHost
            Assert.Equal("127.0.0.1", Utils.GetServerIp());
        }

        [Fact]
        public void PcNameCarriesTheMachinesMacAndIsCached()
        {
            var pc = PCDescriptionHelper.GetPcName();
            Assert.False(string.IsNullOrEmpty(pc.Mac));
            Assert.Same(pc, PCDescriptionHelper.GetPcName("other room"));
        }
    }
}
