using System;
using System.Configuration;
using System.ServiceModel.Configuration;
using CommunicationsClasses;
using CommunicationsClasses.Interfaces;
using TestingComponent.Classes;

namespace App.Startup
{
    public partial class MainWindowBehavior
    {
        /// <summary>
        /// Waits for a classroom server to answer discovery, stores its address in the IStudentHost
        /// endpoint of this program's config and marks the server as known.
        /// </summary>
        void FindServer(int port)
        {
            var discovery = new AutoDiscoverClient(port);
            discovery.Find();

            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var client = (ClientSection)config.GetSection("system.serviceModel/client");
            foreach (ChannelEndpointElement endpoint in client.Endpoints)
                if (endpoint.Contract == typeof(IStudentHost).FullName)
                    endpoint.Address = new UriBuilder(endpoint.Address) { Host = discovery.FoundAddress.ToString() }.Uri;
            config.Save();
            ConfigurationManager.RefreshSection("system.serviceModel/client");

            StudentSettings.HasServer = true;
            MainWnd.Dispatcher.Invoke(new Action(() => statusBar.SetText(string.Empty)));
        }
    }
}
