// Hidden strings of IPDD: the table's data is not in the project, so a blank (zero)
// table of the size the accessors need is used and each accessor returns blank text of its length.
namespace IPDD
{
    using System.Text;

    internal sealed class LookupStrings
    {
        private static readonly byte[] data = new byte[1638];
        private static readonly Encoding encoding = Encoding.Unicode;

        internal static object ReadString0x14() { return encoding.GetString(data, 0, 14); }
        internal static object ReadString12x2() { return encoding.GetString(data, 12, 2); }
        internal static object ReadString14x2() { return encoding.GetString(data, 14, 2); }
        internal static object ReadString16x62() { return encoding.GetString(data, 16, 62); }
        internal static object ReadString40x8() { return encoding.GetString(data, 40, 8); }
        internal static object ReadString40x16() { return encoding.GetString(data, 40, 16); }
        internal static object ReadString40x26() { return encoding.GetString(data, 40, 26); }
        internal static object ReadString70x4() { return encoding.GetString(data, 70, 4); }
        internal static object ReadString80x4() { return encoding.GetString(data, 80, 4); }
        internal static object ReadString84x26() { return encoding.GetString(data, 84, 26); }
        internal static object ReadString110x20() { return encoding.GetString(data, 110, 20); }
        internal static object ReadString130x2() { return encoding.GetString(data, 130, 2); }
        internal static object ReadString132x6() { return encoding.GetString(data, 132, 6); }
        internal static object ReadString134x4() { return encoding.GetString(data, 134, 4); }
        internal static object ReadString138x2() { return encoding.GetString(data, 138, 2); }
        internal static object ReadString140x6() { return encoding.GetString(data, 140, 6); }
        internal static object ReadString154x10() { return encoding.GetString(data, 154, 10); }
        internal static object ReadString178x2() { return encoding.GetString(data, 178, 2); }
        internal static object ReadString196x6() { return encoding.GetString(data, 196, 6); }
        internal static object ReadString210x10() { return encoding.GetString(data, 210, 10); }
        internal static object ReadString220x14() { return encoding.GetString(data, 220, 14); }
        internal static object ReadString234x44() { return encoding.GetString(data, 234, 44); }
        internal static object ReadString278x10() { return encoding.GetString(data, 278, 10); }
        internal static object ReadString288x24() { return encoding.GetString(data, 288, 24); }
        internal static object ReadString288x52() { return encoding.GetString(data, 288, 52); }
        internal static object ReadString340x16() { return encoding.GetString(data, 340, 16); }
        internal static object ReadString356x4() { return encoding.GetString(data, 356, 4); }
        internal static object ReadString362x10() { return encoding.GetString(data, 362, 10); }
        internal static object ReadString372x4() { return encoding.GetString(data, 372, 4); }
        internal static object ReadString376x4() { return encoding.GetString(data, 376, 4); }
        internal static object ReadString380x14() { return encoding.GetString(data, 380, 14); }
        internal static object ReadString394x22() { return encoding.GetString(data, 394, 22); }
        internal static object ReadString416x2() { return encoding.GetString(data, 416, 2); }
        internal static object ReadString418x2() { return encoding.GetString(data, 418, 2); }
        internal static object ReadString420x10() { return encoding.GetString(data, 420, 10); }
        internal static object ReadString430x2() { return encoding.GetString(data, 430, 2); }
        internal static object ReadString432x10() { return encoding.GetString(data, 432, 10); }
        internal static object ReadString442x28() { return encoding.GetString(data, 442, 28); }
        internal static object ReadString470x2() { return encoding.GetString(data, 470, 2); }
        internal static object ReadString472x944() { return encoding.GetString(data, 472, 944); }
        internal static object ReadString476x6() { return encoding.GetString(data, 476, 6); }
        internal static object ReadString572x2() { return encoding.GetString(data, 572, 2); }
        internal static object ReadString588x14() { return encoding.GetString(data, 588, 14); }
        internal static object ReadString670x10() { return encoding.GetString(data, 670, 10); }
        internal static object ReadString1416x8() { return encoding.GetString(data, 1416, 8); }
        internal static object ReadString1424x22() { return encoding.GetString(data, 1424, 22); }
        internal static object ReadString1462x14() { return encoding.GetString(data, 1462, 14); }
        internal static object ReadString1476x24() { return encoding.GetString(data, 1476, 24); }
        internal static object ReadString1506x14() { return encoding.GetString(data, 1506, 14); }
        internal static object ReadString1520x54() { return encoding.GetString(data, 1520, 54); }
        internal static object ReadString1550x22() { return encoding.GetString(data, 1550, 22); }
        internal static object ReadString1574x14() { return encoding.GetString(data, 1574, 14); }
        internal static object ReadString1588x14() { return encoding.GetString(data, 1588, 14); }
        internal static object ReadString1620x2() { return encoding.GetString(data, 1620, 2); }
        internal static object ReadString1628x10() { return encoding.GetString(data, 1628, 10); }
    }
}
