/*
 * A Number variant whose CharsLegal keeps only the digit rows, with only the canonical digit in
 * each. Clean therefore replaces nothing, and IsValid rests on the regex match and the length
 * check alone. Its static methods run the base generic helpers with NumberDec as the type.
 */
using System.Linq;

namespace Protection
{
    public class NumberDec:Number
    {
        #region Конструкторы

        public NumberDec():base()
        {
        }

        public NumberDec(int aGroupCount, int aDigitCount)
            : base(aGroupCount, aDigitCount)
        {
        }

        public NumberDec(string aValue, int aGroupCount, int aDigitCount)
            : base(aValue, aGroupCount, aDigitCount)
        {
        }

        #endregion

        #region Публичные методы

        public override char[][] CharsLegal
        {
            get
            {
                // From the base table this yields {'0'}, {'1'} and {'3'}. Since no row has a
                // second entry, the look-alike loop in Clean has nothing to map.
                return (from a in base.CharsLegal
                       where char.IsDigit(a.First())==true
                       select new char[]{ (a.First()) }).ToArray();
            }
        }
             
        public static NumberDec GetNumber(string aStr, int aGroupCount, int aDigitCount)
        {
            return (NumberDec)GetNum<NumberDec>(aStr, aGroupCount, aDigitCount);
        }

        /// <summary>
        /// FromFile finds this by reflection on each type.
        /// </summary>
        public static NumberDec FromString(string aStr, int aGroupCount, int aDigitCount)
        {
            return GetNumber(aStr, aGroupCount, aDigitCount);
        }

        public static NumberDec FromFile(string aFilePath, int aGroupCount, int aDigitCount)
        {
            // A missing or unreadable file gives an empty NumberDec, whose IsValid is false.
            return (NumberDec)FromFile<NumberDec>(aFilePath, aGroupCount, aDigitCount); 
        }

        #endregion
    }
}
