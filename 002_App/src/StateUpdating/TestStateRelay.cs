/*
 * Sits between the two controllers and the UI updater. Each incoming state is stamped with its
 * source and used to set the network status. It reaches the updater only when isStateForwarded
 * accepts it, and the last forwarded state is kept per source.
 */
using CommunicationsClasses.Contracts;


namespace StateUpdating
{
    public partial class TestStateRelay : TestingComponent.Controllers.IStateUpdater
    {
        TestingComponent.Controllers.IStateUpdater updater;
        /// <summary>
        /// Public and starts as Network.
        /// </summary>
        public ControllerType ActiveController;
        StudentTestState serverLastState;
        StudentTestState localLastState;


        public TestStateRelay(TestingComponent.Controllers.IStateUpdater updater)
        {
            this.updater = updater;
            ActiveController = ControllerType.Network;
        }


        public void RaiseUpdateTestState(StudentTestState state
            , ControllerType controllerType)
        {
            // Mutates the caller's state object before the forwarding check, so the tag stays on
            // it even if the state is dropped.
            state.Controller = controllerType;
            setNetworkStatusFromTestState(state);

            if (isStateForwarded(state, controllerType))
            {
                // Any type other than Network is stored as the local last state.
                if (controllerType == ControllerType.Network)
                    serverLastState = state;
                else
                    localLastState = state;
                updater.RaiseUpdateTestState(state, controllerType);
            }
        }
    }
}
