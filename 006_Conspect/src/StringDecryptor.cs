// Hidden strings of Conspect. The accessors are named by offset only: each entry of the table
// holds its length (Int32) at that offset, then its UTF-16 text. The table's data is not in the project, so
// a blank (zero) table of the size the accessors need is used and each accessor returns blank text.
namespace HTMLCore
{
    using System;
    using System.Text;

    internal static class StringDecryptor
    {
        private static readonly byte[] data = new byte[2326];

        private static string GetText(int offset)
        {
            return Encoding.Unicode.GetString(data, offset + 4, BitConverter.ToInt32(data, offset));
        }

        internal static string GetTextAt0() { return GetText(0); }
        internal static string GetTextAt82() { return GetText(82); }
        internal static string GetTextAt1558() { return GetText(1558); }
        internal static string GetTextAt1714() { return GetText(1714); }
        internal static string GetTextAt1742() { return GetText(1742); }
        internal static string GetTextAt1854() { return GetText(1854); }
        internal static string GetTextAt2130() { return GetText(2130); }
        internal static string GetTextAt2142() { return GetText(2142); }
        internal static string GetTextAt2172() { return GetText(2172); }
        internal static string GetTextAt2314() { return GetText(2314); }
        internal static string GetTextAt2322() { return GetText(2322); }
    }
}
