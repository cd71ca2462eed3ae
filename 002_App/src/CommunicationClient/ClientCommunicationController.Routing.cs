using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using TestingComponent.Classes;

namespace CommunicationClient
{
    public partial class ClientCommunicationController
    {
        /// <summary>
        /// A server is known when the IStudentHost endpoint holds an address.
        /// </summary>
        public bool HasServer()
        {
            StudentSettings.HasServer = Utils.GetServerIp() != string.Empty;
            return StudentSettings.HasServer;
        }

        /// <summary>
        /// The side whose states the relay shows; the server side until the relay exists.
        /// </summary>
        ICommunicationController GetActiveController()
        {
            if (stateRelay != null && stateRelay.ActiveController == ControllerType.Local)
                return localController;
            return serverController;
        }
    }
}
