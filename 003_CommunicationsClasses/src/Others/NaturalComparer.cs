/*
 * String comparer that orders embedded numbers by value, so "Ticket 2" sorts before "Ticket 10".
 * Compare splits each string into alternating text and digit runs and caches each split in table
 * until Dispose clears it. ComparePart then settles the first pair of runs that differ.
 */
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

        public override int Compare(string x, string y)
        {
            if (x == y)
                return 0;

            string[] xParts, yParts;
            if (!table.TryGetValue(x, out xParts))
            {
                // Spaces are dropped, and the capturing group keeps the digit runs in the result:
                // "Ticket 10" becomes ["Ticket", "10", ""].
                xParts = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, xParts);
            }
            if (!table.TryGetValue(y, out yParts))
            {
                yParts = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, yParts);
            }

            for (int i = 0; i < xParts.Length && i < yParts.Length; i++)
            {
                if (xParts[i] != yParts[i])
                {
                    return ComparePart(xParts[i], yParts[i]);
                }
            }
            if (yParts.Length > xParts.Length)
                return 1;
            if (xParts.Length > yParts.Length)
                return -1;
            return 0;
        }

        private static int ComparePart(string left, string right)
        {
            int x, y;
            // Two digit runs compare as integers, so 2 comes before 10. Otherwise
            // culture-sensitive string comparison decides.
            if (int.TryParse(left, out x) && int.TryParse(right, out y))
                return x.CompareTo(y);
            return left.CompareTo(right);
        }
    }
}
