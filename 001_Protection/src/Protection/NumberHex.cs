using System;
using System.Linq;

namespace Protection
{
    public class NumberHex:Number
    {
        public NumberHex()
            : base()
        {
        }

        public NumberHex(int aGroupCount, int aDigitCount)
            : base(aGroupCount, aDigitCount)
        {
        }

        public NumberHex(string aValue, int aGroupCount, int aDigitCount)
            : base(aValue, aGroupCount, aDigitCount)
        {
        }

        #region Публичные методы

        public override char[][] CharsLegal
        {
            get
            {
                // Rows are filtered by their first character only, so the row starting with '-' is
                // dropped together with its en dash and em dash entries.
                return (from a in base.CharsLegal
                        where a.First().Equals(SEPARATOR) != true
                        select a ).ToArray();
            }
        }

        public static NumberHex GetNumber(string aStr, int aGroupCount, int aDigitCount)
        {
            return (NumberHex)GetNum<NumberHex>(aStr, aGroupCount, aDigitCount);
        }

        /// <summary>
        /// FromFile finds this by reflection on each type.
        /// </summary>
        public static NumberHex FromString(string aStr, int aGroupCount, int aDigitCount)
        {
            return GetNumber(aStr, aGroupCount, aDigitCount);
        }

        public static NumberHex FromFile(string aFilePath, int aGroupCount, int aDigitCount)
        {
            return (NumberHex)FromFile<NumberHex>(aFilePath, aGroupCount, aDigitCount);
        }
        #endregion
    }
}
