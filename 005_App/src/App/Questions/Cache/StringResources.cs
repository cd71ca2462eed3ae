namespace App.Questions.Cache
{
    using System.Text;

    // Hidden strings: each accessor reads its offset and length from the data table; the
    // table's contents are not in the project, so a blank table of the size the accessors need
    // stands in and every accessor returns blank text.
    internal static class StringResources
    {
        private static readonly byte[] data = new byte[18014];
        private static readonly Encoding encoding = Encoding.Unicode;

        internal static string DecodeStringAt10918Len50()
        {
            return encoding.GetString(data, 10918, 50);
        }

        internal static string DecodeStringAt11036Len8()
        {
            return encoding.GetString(data, 11036, 8);
        }

        internal static string DecodeStringAt11136Len12()
        {
            return encoding.GetString(data, 11136, 12);
        }

        internal static string DecodeStringAt12344Len2()
        {
            return encoding.GetString(data, 12344, 2);
        }

        internal static string DecodeStringAt14028Len28()
        {
            return encoding.GetString(data, 14028, 28);
        }

        internal static string DecodeStringAt14286Len16()
        {
            return encoding.GetString(data, 14286, 16);
        }

        internal static string DecodeStringAt14372Len14()
        {
            return encoding.GetString(data, 14372, 14);
        }

        internal static string DecodeStringAt15254Len38()
        {
            return encoding.GetString(data, 15254, 38);
        }

        internal static string DecodeStringAt17970Len44()
        {
            return encoding.GetString(data, 17970, 44);
        }

        internal static string DecodeStringAt4044Len10()
        {
            return encoding.GetString(data, 4044, 10);
        }

        internal static string DecodeStringAt4052Len4()
        {
            return encoding.GetString(data, 4052, 4);
        }

        internal static string DecodeStringAt56Len2()
        {
            return encoding.GetString(data, 56, 2);
        }

        internal static string DecodeStringAt5702Len48()
        {
            return encoding.GetString(data, 5702, 48);
        }

        internal static string DecodeStringAt6614Len60()
        {
            return encoding.GetString(data, 6614, 60);
        }

        internal static string DecodeStringAt6Len2()
        {
            return encoding.GetString(data, 6, 2);
        }

        internal static string DecodeStringAt7200Len56()
        {
            return encoding.GetString(data, 7200, 56);
        }

        internal static string DecodeStringAt804Len44()
        {
            return encoding.GetString(data, 804, 44);
        }

        internal static string DecodeStringAt8084Len44()
        {
            return encoding.GetString(data, 8084, 44);
        }

        internal static string DecodeStringAt8236Len94()
        {
            return encoding.GetString(data, 8236, 94);
        }

        internal static string DecodeStringAt8330Len6()
        {
            return encoding.GetString(data, 8330, 6);
        }
    }
}
