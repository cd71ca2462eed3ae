using System;
using System.Collections.Generic;
using CommunicationsClasses;
using CommunicationsClasses.Others;
using Xunit;

namespace Program.Tests
{
    public class UtilityTests
    {
        class Recorder : ILog
        {
            public readonly List<string> Lines = new List<string>();
            public void WriteEntry(string message, LogSeverity severity) => Lines.Add(severity + ":" + message);
            public void WriteException(Exception ex) => Lines.Add("ex:" + ex.Message);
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
        public void ServerIpIsTheHostOfTheClientEndpoint()
        {
            // tests/Program.Tests/App.config: net.tcp://127.0.0.1:18731/StudentHost
            Assert.Equal("127.0.0.1", Utils.GetServerIp());
        }
    }
}
