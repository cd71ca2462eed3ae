/*
 * Answers discovery broadcasts on a fixed UDP port. Start blocks forever: it logs each datagram,
 * notes when the datagram is another server's message, and sends back a serialized
 * AutoDiscoverMessage built by GetServerName. When client naming is forced, a counter in
 * AutoEnumerationStrategy gives each reply the next numbered name, guarded by syncObj.
 */
using System;
using System.Runtime.Serialization;
using System.Net;
using System.Net.Sockets;
using CommunicationsClasses.Others;

namespace CommunicationsClasses
{
    public class AutoDiscoverServer
	{
        bool setForceName;
        readonly object syncObj = new object();
        readonly int port;

        AutoEnumerationStrategy strat;

        public AutoDiscoverServer(int port, bool forceClientNaming = false)
		{
            strat = new AutoEnumerationStrategy();
			this.port = port;
            setForceName = forceClientNaming;
		}

		public void Start()
		{
			UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
			Log.WriteVerbose(Strings.SERVER_UDP_LISTEN);
			while (true)
			{
				// The bare catch below swallows any failure in this pass, and the loop goes on to
				// the next datagram.
				try
				{
					// Receive fills ep with the sender's endpoint, so the reply at the end of the
					// pass goes back to that sender.
					byte[] buffer = listener.Receive(ref ep);
					Log.WriteInfo(Strings.CONNECT_FROM, ep.Address);
					
					DataContractSerializer serializer = new DataContractSerializer(typeof(AutoDiscoverMessage));
					System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer);
                    try
                    {
					    // Client requests are empty and do not deserialize; they are answered all the
					    // same.
					    AutoDiscoverMessage msg = serializer.ReadObject(stream) as AutoDiscoverMessage;
					    if (msg != null && msg.IsServer)
                        {
						    Log.WriteVerbose(Strings.SERVER_REQUEST, ep.Port);

                        }
                    }
                    catch (SerializationException)
                    {
                    }
                    catch (System.Xml.XmlException)
                    {
                    }
                    finally
                    {
                        stream.Dispose();
                    }
					byte[] data = GetServerName();
					listener.Send(data, data.Length, ep);
				}
				catch
				{
				}
			}
		}

		private byte[] GetServerName()
        {
            // The lock makes the counter step and the serialization one unit, so concurrent
            // callers cannot be given the same number.
            lock (syncObj)
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                try
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(AutoDiscoverMessage));

                    // With forced naming, every reply takes a new number, including replies to
                    // other servers. Otherwise the name is empty.
                    string clientName = setForceName ? strat.GetNextName() : string.Empty;
                    AutoDiscoverMessage msg = new AutoDiscoverMessage(true, clientName);

                    serializer.WriteObject(stream, msg);

                    return stream.ToArray();
                }
                finally
                {
                    stream.Dispose();
                }
            }
        }
	}

    partial class AutoEnumerationStrategy
    {
        int lastNumber;

        public string GetNextName()
        {
            // Pre-increment makes the first number 1: with Name equal to "Desk", successive calls
            // return "Desk 1", "Desk 2" and so on.
            return Name + ' ' + ++lastNumber;
        }
    }
}
