using System;
using System.Configuration;
using System.Net.NetworkInformation;
using CommunicationsClasses.Contracts;

namespace CommunicationsClasses.Others
{
    public class PCDescriptionHelper
    {
        private static PcNameComm _pcName;

        public static PcNameComm GetPcName()
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetDefaultPcName();
        }

        public static PcNameComm GetPcName(string roomName)
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetPcName(roomName);
        }

        public static PcNameComm GetPcName(string roomName, string pcNameStr)
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetPcName(roomName, pcNameStr);
        }

        internal class Impl
        {
            public Impl() { }
            internal static object NameSettings() { return System.Configuration.ConfigurationManager.AppSettings; }
            internal static string GetSetting(object e, string x) { return ((System.Collections.Specialized.NameValueCollection)e).Get(x); }
            internal static object RoomSettings() { return System.Configuration.ConfigurationManager.AppSettings; }
            internal static string GetRoomSetting(object e, string x) { return ((System.Collections.Specialized.NameValueCollection)e).Get(x); }
            internal static System.Net.NetworkInformation.NetworkInterface[] GetInterfaces() { return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces(); }
            internal static object GetPhysicalAddress(object e) { return ((System.Net.NetworkInformation.NetworkInterface)e).GetPhysicalAddress(); }
            internal static byte[] GetAddressBytes(object e) { return ((System.Net.NetworkInformation.PhysicalAddress)e).GetAddressBytes(); }
            internal static string ToHex(byte[] e) { return System.BitConverter.ToString(e); }
            internal static object GetDefaultPcName() { return PCDescriptionHelper.GetPcName((string)g.cm(), (string)g.cl()); }
            internal static object GetPcName(string e) { return PCDescriptionHelper.GetPcName(e, (string)g.cl()); }

            internal static object GetPcName(string x, string y)
            {
                if (PCDescriptionHelper._pcName != null)
                    return PCDescriptionHelper._pcName;

                var pcName = new PcNameComm
                {
                    Name = PCDescriptionHelper.Impl.GetSetting(PCDescriptionHelper.Impl.NameSettings(), y),
                    Room = PCDescriptionHelper.Impl.GetRoomSetting(PCDescriptionHelper.Impl.RoomSettings(), x),
                    SupportedCategories = Category.AvailableCategories
                };

                var interfaceArray = PCDescriptionHelper.Impl.GetInterfaces();
                if (interfaceArray.Length != 0)
                foreach (var networkInterface in interfaceArray)
                {
                    var bytes = PCDescriptionHelper.Impl.GetAddressBytes(PCDescriptionHelper.Impl.GetPhysicalAddress(networkInterface));
                    if (bytes.Length != 0)
                    {
                        pcName.Mac = PCDescriptionHelper.Impl.ToHex(bytes);
                        break;
                    }
                }
                PCDescriptionHelper._pcName = pcName;
                return PCDescriptionHelper._pcName;
            }
        }
    }
}
