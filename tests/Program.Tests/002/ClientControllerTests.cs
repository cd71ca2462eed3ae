using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using CommunicationsClasses.Contracts;
using StudentClient;
using TestingComponent.Classes;
using Xunit;

namespace Program.Tests.App
{
    /// <summary>
    /// The networked student client against the classroom-server stand-in, served on the address
    /// of the client's own IStudentHost endpoint setting (loopback).
    /// </summary>
    public class ClientControllerTests : IDisposable
    {
        readonly ServiceHost host;
        readonly StateRecorder screens = new StateRecorder();
        readonly ClientController client = new ClientController();

        public ClientControllerTests()
        {
            var endpoints = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            host = StudentHost.Program.Open(endpoints.Endpoints[0].Address.ToString());
            StudentSettings.HasServer = true;
        }

        public void Dispose()
        {
            host.Abort();
        }

        [Fact]
        public void PollReachesScreensTaggedNetwork()
        {
            var changed = new System.Threading.ManualResetEventSlim();
            client.NetworkConnectionChanged += (s, e) => changed.Set();
            client.InitStateUpdater(screens);

            var polled = screens.WaitFor(s => true);
            var state = polled.Key;

            Assert.Equal(ControllerType.Network, polled.Value);
            Assert.Equal(NetworkTestStates.Connected, state.NetworkStatus.NetworkState);
            Assert.Null(state.TestInformation); // the computer is free
            Assert.True(changed.Wait(5000)); // raised after the poll's state went out
            Assert.True(client.Connected);
            client.Unload();
        }

        [Fact]
        public void PracticeOnServer_StartAnswerStopUnregister()
        {
            client.InitStateUpdater(screens);

            client.StartTestPractice(new TestingTypeComm { id = 7 });
            var started = screens.Last.TestInformation;
            Assert.Equal(TestStates.Started | TestStates.Practice, started.State);
            Assert.Equal(7, started.Theme.id);

            client.SetAnswer(new AnswerComm { QuestionId = 3, IsTrue = false });
            client.UpdateState();
            Assert.Equal(QuestionStates.Mistaken, screens.Last.TestInformation.AllQuestionsState[3]);

            client.StopTestPractice();
            Assert.Equal(TestStates.Finished | TestStates.Practice, screens.Last.TestInformation.State);

            client.Unload();
            var again = new ClientController();
            again.InitStateUpdater(screens);
            again.UpdateState();
            Assert.Null(screens.Last.TestInformation); // unregistered: the server forgot the test
            again.Unload();
        }

        [Fact]
        public void ServerStopped_ServerUnavailable()
        {
            client.InitStateUpdater(screens);
            client.UpdateState();
            host.Abort();

            var polled = screens.WaitFor(s => s.NetworkStatus.NetworkState == NetworkTestStates.Disconnected);

            Assert.NotNull(polled.Key);
            Assert.Equal(ControllerType.Network, polled.Value);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => !client.Connected, 5000));
        }
    }
}
