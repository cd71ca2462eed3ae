/*
 * Finds a discovery server on the local network by broadcasting an empty UDP datagram to the given
 * port and waiting for a reply. The sender of the first reply becomes FoundAddress. The reply is
 * an AutoDiscoverMessage written by AutoDiscoverServer, and it supplies ClientName.
 */
using System.Runtime.Serialization;
using System.Net;
using System.Net.Sockets;

namespace CommunicationsClasses
{
    public class AutoDiscoverClient
    {
        public IPAddress FoundAddress { get; private set; }
        public string ClientName { get; private set; }

        readonly int port;

        public AutoDiscoverClient(int port)
        {
            this.port = port;
        }

        public void Find()
        {
            UdpClient client = new UdpClient();
            client.EnableBroadcast = true;

            // An empty probe is enough because the server replies to a datagram whatever its
            // content.
            byte[] data = new byte[0];

            byte[] reply = null;

            while (true)
            {
                try
                {
                    // Each pass broadcasts again. A receive that waits more than 10 seconds
                    // surfaces as a SocketException and starts the next pass, so Find returns only
                    // after some host replies.
                    client.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(CommLibStrings.BROADCAST), port));
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, port);
                    client.Client.ReceiveTimeout = 10000;
                    reply = client.Receive(ref endPoint);

                    FoundAddress = endPoint.Address;

                    break;
                }
                catch (SocketException)
                {
                    continue;
                }
            }
            client.Close();

            System.IO.MemoryStream stream = new System.IO.MemoryStream(reply);
            try
            {
            DataContractSerializer serializer = new DataContractSerializer(typeof(AutoDiscoverMessage));
            AutoDiscoverMessage msg = serializer.ReadObject(stream) as AutoDiscoverMessage;
            ClientName = msg.NameForClient;
            }
            finally
            {
                stream.Dispose();
            }

        }
    }
}
