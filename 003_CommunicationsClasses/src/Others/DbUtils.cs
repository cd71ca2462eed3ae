/*
 * Holds the range of dates a database column accepts and rejects values outside it.
 */
using System;

namespace CommunicationsClasses.Others
{
    public class DbUtils
    {
        public static DateTime MinDbDate;
        public static DateTime MaxDbDate;

        static DbUtils()
        {
            MinDbDate = new DateTime(1753, 1, 1);
            MaxDbDate = new DateTime(9999, 12, 31, 23, 59, 59);
        }

        public static void CheckDate(DateTime? val)
        {
            // A null value passes, because lifted comparisons with null are false. A value exactly
            // on either bound is accepted.
            if(val < MinDbDate || val > MaxDbDate)
            {
                throw new ArgumentException(val + " Struct value fail", nameof(val));
            }
        }
    }
}
