namespace CommunicationsClasses
{
    using System.Configuration;
    using System.Text;

    internal static class Strings
    {
        internal const string SERVER_UDP_LISTEN = "Discovery server is listening for requests";
        internal const string CONNECT_FROM = "Discovery request from {0}";
        internal const string SERVER_REQUEST = "Request from another server on port {0} ignored";
        internal const string CANNOT_START_PROGRAM_TWICE = "The program is already running";
        internal const string BASE_GUID = "3F2B8C1E-6A4D-4F0B-9E7A-5C1D2B3A4E6F";
    }

    internal static class CommLibStrings
    {
        /// <summary>
        /// The address discovery requests go to: the appSettings key "BroadcastAddress", else the
        /// local network's broadcast address.
        /// </summary>
        internal static string BROADCAST
        {
            get { return ConfigurationManager.AppSettings["BroadcastAddress"] ?? "255.255.255.255"; }
        }
    }

    partial class AutoEnumerationStrategy
    {
        public string Name { get; set; } = "PC";
    }

    /// <summary>
    /// Hidden strings: the table's data is not part of the project, so a blank table stands in and
    /// every accessor returns blank text.
    /// </summary>
    internal sealed class g
    {
        private static readonly byte[] data = new byte[0];
        private static readonly Encoding encoding = Encoding.UTF8;

        internal static object cl() { return encoding.GetString(data, 0, 0); }
        internal static object cm() { return encoding.GetString(data, 0, 0); }
        internal static object cn() { return encoding.GetString(data, 0, 0); }
        internal static object co() { return encoding.GetString(data, 0, 0); }
        internal static object cp() { return encoding.GetString(data, 0, 0); }
        internal static object cq() { return encoding.GetString(data, 0, 0); }
        internal static object cr() { return encoding.GetString(data, 0, 0); }
        internal static object cs() { return encoding.GetString(data, 0, 0); }
        internal static object ct() { return encoding.GetString(data, 0, 0); }
        internal static object cu() { return encoding.GetString(data, 0, 0); }
        internal static object cv() { return encoding.GetString(data, 0, 0); }
        internal static object cw() { return encoding.GetString(data, 0, 0); }
        internal static object cx() { return encoding.GetString(data, 0, 0); }
        internal static object cy() { return encoding.GetString(data, 0, 0); }
        internal static object cz() { return encoding.GetString(data, 0, 0); }
        internal static object da() { return encoding.GetString(data, 0, 0); }
        internal static object db() { return encoding.GetString(data, 0, 0); }
        internal static object dc() { return encoding.GetString(data, 0, 0); }
        internal static object dd() { return encoding.GetString(data, 0, 0); }
    }
}
