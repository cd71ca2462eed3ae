using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CommunicationsClasses.Others
{
    public partial class NaturalComparer : Comparer<string>, IDisposable
    {
        private Dictionary<string, string[]> table;

        public NaturalComparer()
        {
            table = new Dictionary<string, string[]>();
        }

        public void Dispose()
        {
            table.Clear();
            table = null;
        }

        /// <summary>
        /// Each string is split into text and digit runs, the runs are compared in order, and a
        /// string whose runs all match but has more of them sorts first.
        /// </summary>
        public override int Compare(string x, string y)
        {
            // Checked first, so two nulls compare as equal; a single null makes the lookup below
            // throw.
            if (x == y)
                return 0;

            string[] x1, y1;
            if (!table.TryGetValue(x, out x1))
            {
                // Spaces are removed before splitting, and the capture group keeps the digit runs
                // in the result, e.g. "a10b" becomes ["a","10","b"].
                x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, x1);
            }
            if (!table.TryGetValue(y, out y1))
            {
                y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, y1);
            }

            // Splits are cached forever until Dispose, and after Dispose this method throws
            // because the table is null.
            for (int i = 0; i < x1.Length && i < y1.Length; i++)
            {
                if (x1[i] != y1[i])
                {
                    return natural(x1[i], y1[i]);
                }
            }
            if (y1.Length > x1.Length)
                return 1;
            if (x1.Length > y1.Length)
                return -1;
            return 0;
        }

        private static int natural(string left, string right)
        {
            int x, y;
            if (int.TryParse(left, out x) && int.TryParse(right, out y))
                return x.CompareTo(y);
            return left.CompareTo(right);
        }
    }
}
