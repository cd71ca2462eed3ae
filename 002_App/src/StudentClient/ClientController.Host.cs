using System;
using System.ServiceModel;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Interfaces;
using CommunicationsClasses.Others;
using StudentHostClient;
using TestingComponent.Classes;

namespace StudentClient
{
    public partial class ClientController
    {
        readonly object m_HostLock = new object();
        StudentHostProxy m_Host;

        /// <summary>
        /// The proxy to the configured IStudentHost endpoint, registered once; null while no server
        /// is known, and built again after its channel faults.
        /// </summary>
        IStudentHost GetCurrentHost()
        {
            if (!StudentSettings.HasServer)
                return null;
            lock (m_HostLock)
            {
                if (m_Host == null || m_Host.State == CommunicationState.Faulted)
                {
                    if (m_Host != null)
                        m_Host.Abort();
                    m_Host = null;
                    var host = new StudentHostProxy();
                    host.RegClient(m_PcDescription);
                    m_Host = host;
                }
                return m_Host;
            }
        }

        /// <summary>
        /// The timer's poll: every m_PCLimit ticks the server is asked for this PC's state; when it
        /// does not answer, a "server unavailable" state goes to the screens instead.
        /// </summary>
        void UpdateTest(object state)
        {
            if (++m_PCCount < m_PCLimit)
                return;
            m_PCCount = 0;

            bool connected;
            try
            {
                UpdateState();
                connected = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                connected = false;
                var status = new ClientNetworkStatus { PcName = m_PcDescription, NetworkState = NetworkTestStates.Disconnected, LastContactTime = DateTime.Now };
                m_StateUpdater.RaiseUpdateTestState(new StudentTestState { NetworkStatus = status }, ControllerType.Network);
            }
            // A lost server is asked again sooner.
            m_PCLimit = connected ? m_NumberOfPcForNormalState : m_NumberOfPcForCriticalState;
            if (connected != m_Connected)
            {
                m_Connected = connected;
                if (NetworkConnectionChanged != null)
                    NetworkConnectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
