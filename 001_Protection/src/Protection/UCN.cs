/*
 * Gets a hardware code for a product number from HardCodeBuilder, and turns the first bytes of an
 * array into decimal text.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Linq;

namespace Protection
{
    public partial class UCN
    {
        public static string GetHardCode(string prod_num)
        {
            return HardCodeBuilder.Build(prod_num);
        }

        private static string eu(byte[] a)
        {
            // {7, 200, 5} gives "7", Si.S, "200" joined; one byte gives just its number, and an
            // empty array makes Aggregate throw.
            string res = a.Take(2)
                     .Select(x => Convert.ToString(x))
                     .Aggregate((b, c) => b + Si.S + c);

            return res;
        }
    }
}
