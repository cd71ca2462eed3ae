using System.Text;

namespace WpfApp
{
    /// <summary>
    /// Hidden strings: the table's data is not part of the project, so a blank table of the size
    /// its accessors need stands in and every accessor returns blank text.
    /// </summary>
    internal static class StringTable
    {
        private static readonly byte[] data = new byte[1186];
        private static readonly Encoding encoding = Encoding.Unicode;

        internal static string GetSegment118x32() { return encoding.GetString(data, 118, 32); }
        internal static string GetSegment624x74() { return encoding.GetString(data, 624, 74); }
        internal static string GetSegment698x32() { return encoding.GetString(data, 698, 32); }
        internal static string GetSegment960x20() { return encoding.GetString(data, 960, 20); }
        internal static string GetSegment1090x96() { return encoding.GetString(data, 1090, 96); }
    }
}
