using CommunicationsClasses.Contracts;

namespace StateUpdating
{
    public partial class TestStateRelay
    {
        ClientNetworkStatus serverNetworkStatus;

        /// <summary>
        /// The server's states tell the connection; local states that carry a network status are
        /// shown with the last one the server side reported.
        /// </summary>
        void setNetworkStatusFromTestState(StudentTestState state)
        {
            if (state.Controller == ControllerType.Network)
                serverNetworkStatus = state.NetworkStatus;
            else if (serverNetworkStatus != null && state.NetworkStatus != null)
                state.NetworkStatus = serverNetworkStatus;
        }

        /// <summary>
        /// A local practice start (the empty local state) makes the local side active; a server
        /// state that differs from the last one shown makes the server side active again.
        /// </summary>
        bool isStateForwarded(StudentTestState state, ControllerType controllerType)
        {
            if (controllerType == ControllerType.Local && state.TestInformation == null)
                ActiveController = ControllerType.Local;
            else if (controllerType == ControllerType.Network && !state.Equals(serverLastState))
                ActiveController = ControllerType.Network;
            return controllerType == ActiveController;
        }
    }
}
