using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommunicationsClasses;
using Xunit;

namespace Program.Tests
{
    public class DiscoveryTests
    {
        [Fact]
        public void ClientFindsServerOnLoopbackAndGetsNumberedName()
        {
            const int port = 47811;
            var server = new Thread(() => new AutoDiscoverServer(port, true).Start()) { IsBackground = true };
            server.Start();
            Thread.Sleep(300);

            var client = new AutoDiscoverClient(port);
            Assert.True(Task.Run(() => client.Find()).Wait(15000));
            Assert.Equal(IPAddress.Loopback, client.FoundAddress);
            Assert.Equal("PC 1", client.ClientName);
        }
    }
}
