using System.Text;

namespace QRCoder.Resources
{
    // Hidden strings: the table's data is not in the project; a blank table stands in.
    internal static class ServiceStrings
    {
        private static readonly byte[] data = new byte[0];
        private static readonly Encoding encoding = Encoding.UTF8;

        internal static object azi() { return encoding.GetString(data, 0, 0); }
        internal static object azj() { return encoding.GetString(data, 0, 0); }
    }
}
