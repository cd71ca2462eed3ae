/*
 * Holds client-side settings: a PC name, a full-screen flag, whether a server is used, and an IP
 * string, each exposed as a plain read/write property with no validation.
 */
using System.ServiceModel;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;

namespace ClientSettings
{
    class ClientConfig
    {
        string pcName;
        public string PcName
        {
            get
            {
                return pcName;
            }
            set
            {
                pcName = value;
            }
        }

        bool useFullScreen;
        public bool UseFullScreen
        {
            get
            {
                return useFullScreen;
            }
            set
            {
                useFullScreen = value;
            }
        }

        bool hasServer;
        public bool HasServer
        {
            get
            {
                return hasServer;
            }
            set
            {
                hasServer = value;
            }
        }

        /// <summary>
        /// Not checked against HasServer here; any string, including null, is stored as given.
        /// </summary>
        string ip;
        public string Ip
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }
    }
}
