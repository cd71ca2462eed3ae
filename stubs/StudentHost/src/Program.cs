// Stands in for the teacher's classroom server (see StudentHost.cs): a console program that
// serves IStudentHost on the configured loopback address and answers discovery requests.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using CommunicationsClasses;
using CommunicationsClasses.Interfaces;

namespace StudentHost
{
    public static class Program
    {
        static void Main()
        {
            string address = ConfigurationManager.AppSettings["StudentHostAddress"];
            Open(address);
            Console.WriteLine("StudentHost serving IStudentHost at {0}", address);
            int port;
            if (int.TryParse(ConfigurationManager.AppSettings["DiscoveryPort"], out port))
            {
                Console.WriteLine("Answering discovery on UDP port {0}", port);
                new AutoDiscoverServer(port).Start();
            }
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Open(string address)
        {
            var host = new ServiceHost(new StudentHost());
            host.AddServiceEndpoint(typeof(IStudentHost), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            return host;
        }
    }
}
