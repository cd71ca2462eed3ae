/*
 * Data contract carried in discovery replies: IsServer marks a message sent by a server, and
 * NameForClient holds the name given to the client, which is empty when there is none.
 */
using System.Runtime.Serialization;

namespace CommunicationsClasses
{
    [DataContract]
    class AutoDiscoverMessage
    {
        public AutoDiscoverMessage(){}

        public AutoDiscoverMessage(bool isServer, string nameForClient)
        {
            IsServer = isServer;
            NameForClient = nameForClient;
        }

        [DataMember]
        public bool IsServer{get; set;}

        [DataMember]
        public string NameForClient{ get; set; }
    }
}
