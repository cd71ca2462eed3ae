using CommunicationsClasses.Contracts;
using StateUpdating;
using Xunit;

namespace Program.Tests.App
{
    public class TestStateRelayTests
    {
        static StudentTestState Server(TestStates state, NetworkTestStates network)
        {
            return new StudentTestState
            {
                TestInformation = new StudentTestInformation { State = state },
                NetworkStatus = new ClientNetworkStatus { NetworkState = network }
            };
        }

        [Fact]
        public void LocalStartTakesOverFromServerAndBack()
        {
            var screens = new StateRecorder();
            var relay = new TestStateRelay(screens);

            relay.RaiseUpdateTestState(Server(TestStates.Finished, NetworkTestStates.Connected), ControllerType.Network);
            Assert.Single(screens.States);

            // A local practice starts: its empty state, then its own states, reach the screens.
            relay.RaiseUpdateTestState(new StudentTestState(), ControllerType.Local);
            var local = new StudentTestState { TestInformation = new StudentTestInformation(), NetworkStatus = new ClientNetworkStatus() };
            relay.RaiseUpdateTestState(local, ControllerType.Local);
            Assert.Equal(ControllerType.Local, relay.ActiveController);
            Assert.Same(local, screens.Last);
            Assert.Equal(NetworkTestStates.Connected, local.NetworkStatus.NetworkState); // the server's connection is shown

            // The server's unchanged poll is held back; a change on the server takes the screens back.
            relay.RaiseUpdateTestState(Server(TestStates.Finished, NetworkTestStates.Connected), ControllerType.Network);
            Assert.Same(local, screens.Last);
            var teacherStart = Server(TestStates.Started, NetworkTestStates.Connected);
            relay.RaiseUpdateTestState(teacherStart, ControllerType.Network);
            Assert.Same(teacherStart, screens.Last);
            relay.RaiseUpdateTestState(new StudentTestState { TestInformation = new StudentTestInformation() }, ControllerType.Local);
            Assert.Same(teacherStart, screens.Last);
        }
    }
}
