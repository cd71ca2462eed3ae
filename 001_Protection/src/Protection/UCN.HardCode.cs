using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Protection
{
    public partial class UCN
    {
        static class Si
        {
            public const string S = "-";
        }

        static class HardCodeBuilder
        {
            // A hash of the product number and the machine's identifiers; one the machine cannot
            // give (no WMI, no kernel32) counts as blank.
            public static string Build(string prodNum)
            {
                string ids = prodNum + Wmi("Win32_Processor", "ProcessorId") + Wmi("Win32_BaseBoard", "SerialNumber") + Disk();
                using (SHA1 sha = SHA1.Create())
                    return eu(sha.ComputeHash(Encoding.UTF8.GetBytes(ids)));
            }

            static string Wmi(string cls, string prop)
            {
                try
                {
                    foreach (ManagementBaseObject o in new ManagementObjectSearcher("SELECT " + prop + " FROM " + cls).Get())
                        return Convert.ToString(o[prop]);
                }
                catch (Exception) { }
                return string.Empty;
            }

            static string Disk()
            {
                try { return f.Win32Native.GetStorageSerial(@"\\.\PhysicalDrive0"); }
                catch (Exception) { return string.Empty; }
            }
        }
    }
}
