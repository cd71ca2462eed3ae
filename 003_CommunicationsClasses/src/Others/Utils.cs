/*
 * Collects unrelated static helpers for comparing and copying data, reading network and
 * configuration details of the running process, formatting bytes and setting up logging. The only
 * shared state is the version string, which is cached on first read.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Configuration;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using CommunicationsClasses.Contracts;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace CommunicationsClasses.Others
{
    public static class Utils
    {
        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the lists must have the same count
        /// and pairwise equal items by object.Equals, so item nulls match each other and nested
        /// lists compare by reference.
        /// </summary>
        public static bool IsArraysEquals(IList left, IList right)
        {
            if (left == null && right == null)
            {
                return true;
            }
            if (left == null || right == null)
            {
                return false;
            }
            if (left.Count != right.Count)
            {
                return false;
            }
            
            for (int i = 0; i < left.Count; i++)
            {
                if (!(Equals(left[i], right[i])))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies in 8192-byte chunks until Read returns 0. It neither rewinds, flushes nor closes
        /// either stream, so the caller must position and dispose them.
        /// </summary>
        public static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8 * 1024];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
        }

        /// <summary>
        /// Only IPv4 addresses of the local host are kept. The result is an empty array when there
        /// are none.
        /// </summary>
        public static string[] GetIps()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            List<string> addrList = new List<string>();
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    addrList.Add(ip.ToString());
                }
            }
            return addrList.ToArray();
        }

        public static string GetServerIp()
        {
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var section = config.GetSectionGroup("system.serviceModel").Sections["client"];
                Regex regex = new Regex(@"\w[\w.]*://(\d{1,3}\.){3}\d{1,3}:\d+");
                var address = section.SectionInformation.GetRawXml();
                if (string.IsNullOrEmpty(address))
                {
                    return string.Empty;
                }
                string parsedAddress = regex.Match(address).Value;
                // Adding 3 skips past "://". The last colon sits before the port, so the substring
                // is the dotted host alone. With no regex match both indexes are off, Substring
                // throws, and the catch returns empty.
                int startPos = parsedAddress.IndexOf(":") + 3;
                int endPos = parsedAddress.LastIndexOf(":");
                return parsedAddress.Substring(startPos, endPos - startPos);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string ToHexString(byte[] data)
        {
            return ToHexString(data, -1);
        }

        /// <summary>
        /// Writes each byte as two lowercase hex digits followed by a space, so {0x0A, 0xFF} gives
        /// "0a ff " with a trailing space. A length of zero or less means the whole array, and a
        /// length beyond the data is cut to its size.
        /// </summary>
        public static string ToHexString(byte[] data, int length)
        {
            if (data == null)
            {
                return string.Empty;
            }
            if (length <= 0)
            {
                length = data.Length;
            }
            var sb = new StringBuilder();
            for (int i = 0; i < data.Length && i < length; i++)
            {
                sb.AppendFormat("{0:x2} ", data[i]);
            }
            return sb.ToString();
        }

        private static string appVersion;

        /// <summary>
        /// Built once from the product version of the entry assembly's file as
        /// major.minor.build.private, then served from the cached field.
        /// </summary>
        public static string AppVersion
        {
            get
            {
                if (appVersion == null)
                {
                    FileVersionInfo fileVer = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
                    appVersion = string.Format("{0}.{1}.{2}.{3}", fileVer.ProductMajorPart, fileVer.ProductMinorPart, fileVer.ProductBuildPart, fileVer.ProductPrivatePart);
                }
                return appVersion;
            }
        }

        /// <summary>
        /// Replaces a comma-separated id list in the toUpdateCats setting with "0" followed by the
        /// matching names, e.g. "3,5" with A=3 and B=5 becomes "0AB". The leading 0 makes every
        /// later call return early. A missing id, an unparsable value or a save error is only
        /// logged.
        /// </summary>
        private static void UpdateConfig(Dictionary<string, int> idsByName)
        {
            try
            {
                var catsStr = ConfigurationManager.AppSettings["toUpdateCats"];
                if (string.IsNullOrEmpty(catsStr))
                {
                    return;
                }
                if (catsStr[0] == '0')
                {
                    return;
                }
                var needCats = catsStr.Split(',').Select(int.Parse);
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var sb = new StringBuilder();
                sb.Append("0");
                foreach (var cat in needCats)
                {
                    sb.Append(idsByName.First(e => e.Value == cat).Key);
                }
                config.AppSettings.Settings["toUpdateCats"].Value = sb.ToString();
                config.Save(ConfigurationSaveMode.Full);
                // Refreshing makes later AppSettings reads see the saved value instead of the
                // cached one.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }   

        public static void InitCategories()
        {
        }

        public static void InitNlog()
        {
            try
            {
                // Any failure while creating or adding the logger is swallowed, so startup
                // continues without it.
                Log.Add(new CommunicationsClasses.Others.NLog());
            }
            catch
            {
            }
        }
    }
}
