/*
 * Builds a description of this machine from application settings and its network interfaces, and
 * keeps it for the life of the process. The first call reads the name and room from appSettings
 * under the keys given. It also takes the physical address of the first interface that reports a
 * non-empty one. That object is cached in a static field, and every later call returns it whatever
 * keys are passed. The shorter overloads supply default keys.
 */
using System;
using System.Configuration;
using System.Net.NetworkInformation;
using CommunicationsClasses.Contracts;

namespace CommunicationsClasses.Others
{
    public class PCDescriptionHelper
    {
        /// <summary>
        /// Null until the first lookup completes. Afterwards it is shared by all callers, so a
        /// change to the returned object is seen by everyone.
        /// </summary>
        private static PcNameComm _pcName;

        public static PcNameComm GetPcName()
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetDefaultPcName();
        }

        public static PcNameComm GetPcName(string roomKey)
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetPcName(roomKey);
        }

        public static PcNameComm GetPcName(string roomKey, string nameKey)
        {
            return (PcNameComm)PCDescriptionHelper.Impl.GetPcName(roomKey, nameKey);
        }

        internal class Impl
        {
            public Impl() { }
            internal static object NameSettings() { return System.Configuration.ConfigurationManager.AppSettings; }
            internal static string GetSetting(object settings, string key) { return ((System.Collections.Specialized.NameValueCollection)settings).Get(key); }
            internal static object RoomSettings() { return System.Configuration.ConfigurationManager.AppSettings; }
            internal static string GetRoomSetting(object settings, string key) { return ((System.Collections.Specialized.NameValueCollection)settings).Get(key); }
            internal static System.Net.NetworkInformation.NetworkInterface[] GetInterfaces() { return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces(); }
            internal static object GetPhysicalAddress(object networkInterface) { return ((System.Net.NetworkInformation.NetworkInterface)networkInterface).GetPhysicalAddress(); }
            internal static byte[] GetAddressBytes(object address) { return ((System.Net.NetworkInformation.PhysicalAddress)address).GetAddressBytes(); }
            internal static string ToHex(byte[] bytes) { return System.BitConverter.ToString(bytes); }
            internal static object GetDefaultPcName() { return PCDescriptionHelper.GetPcName((string)g.cm(), (string)g.cl()); }
            internal static object GetPcName(string e) { return PCDescriptionHelper.GetPcName(e, (string)g.cl()); }

            /// <summary>
            /// A key missing from appSettings gives null for Name or Room, and Mac stays unset when
            /// no interface has address bytes.
            /// </summary>
            internal static object GetPcName(string roomKey, string nameKey)
            {
                if (PCDescriptionHelper._pcName != null)
                    return PCDescriptionHelper._pcName;

                var pcName = new PcNameComm
                {
                    Name = PCDescriptionHelper.Impl.GetSetting(PCDescriptionHelper.Impl.NameSettings(), nameKey),
                    Room = PCDescriptionHelper.Impl.GetRoomSetting(PCDescriptionHelper.Impl.RoomSettings(), roomKey),
                    SupportedCategories = Category.AvailableCategories
                };

                var interfaceArray = PCDescriptionHelper.Impl.GetInterfaces();
                if (interfaceArray.Length != 0)
                foreach (var networkInterface in interfaceArray)
                {
                    // BitConverter.ToString renders the bytes as upper-case hex pairs joined by
                    // hyphens, so {0x0A, 0xFF} becomes "0A-FF". The loop stops at the first
                    // interface with any bytes, in the order the system lists them.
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
