/*
 * Finds a grouped code (GroupCount runs of DigitCount word characters joined by '-') inside free
 * text and checks it. GetNum<TNum> builds an instance of the requested type with the counts,
 * matches that instance's Pattern, stores the uppercased match in Value, and returns it only if
 * IsValid passes; otherwise it returns an empty instance. IsValid rewrites look-alike characters
 * to the canonical forms from CharsLegal, which subclasses narrow. FromFile passes a whole file to
 * the type's static FromString through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Protection
{
    public partial class Number
    {
        #region Свойства

        /// <summary>
        /// Both counts stay 0 after the parameterless constructor, which gives a Length of -1, so
        /// such an instance never passes IsValid.
        /// </summary>
        public int GroupCount { get; set; }
        public int DigitCount { get; set; }
        public string Value { get; set; }
        protected readonly char SEPARATOR = '-';

        #endregion

        #region Конструкторы

        public Number()
        { }

        public Number(Number aNumber)
        {
            GroupCount = aNumber.GroupCount;
            DigitCount = aNumber.DigitCount;
            Value = aNumber.Value;
        }

        public Number(int aGroupCount, int aDigitCount)
        {
            GroupCount = aGroupCount;
            DigitCount = aDigitCount;
        }

        public Number(string aValue, int aGroupCount, int aDigitCount)
        {
            GroupCount = aGroupCount;
            DigitCount = aDigitCount;
            Value = aValue;
        }

        #endregion

        #region Публичные методы

        /// <summary>
        /// Each read runs Clean, which rewrites Value in place, so reading this property changes
        /// the stored code.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return Clean();
            }
        }

        public int Length
        {
            get
            {
                // Each group adds DigitCount characters plus one separator, minus the separator
                // that would follow the last group. For example, 4 groups of 5 give 4*6-1 = 23, as
                // in ABCDE-FGHIJ-KLMNO-PQRST.
                return (GroupCount * (DigitCount + 1)) - 1;
            }
        }

        public string Pattern
        {
            // The match must be preceded by the start of the input, or of a line under Multiline,
            // or by a character that is neither a word character nor the separator. The lookahead
            // rejects a following word character or separator, so a longer run is never cut down
            // to a match.
            get
            {
                // Group 2: GroupCount groups of DigitCount characters joined by the separator.
                return string.Format(@"(^|[^\w{1}])(\w{{{0}}}(?:{1}\w{{{0}}}){{{2}}})(?![\w{1}])", DigitCount, SEPARATOR, GroupCount - 1);
            }
        }

        #endregion

        #region Защищённые методы

        private bool Clean()
        {
            if ((Length <= 0) || string.IsNullOrEmpty(Value) )
                return false;

            //массивы готовых символов

            foreach (var item in CharsLegal.SelectMany(a => a.Skip(1)))
                Value = Value.Replace(item, CharsLegal.First(a => Array.FindIndex(a, p=> p==item)!=-1).First());

            // The loop above maps every entry after a row's first to that row's first character,
            // for example Cyrillic О to 0. Replace swaps one character for one, so the length is
            // unchanged and this compares the shape only.
            return (Length == Value.Length);
        }


        /// <summary>
        /// Clean maps a character using the first row that contains it, so each character belongs
        /// in only one row.
        /// </summary>
        public virtual char[][] CharsLegal
        {
            get
            {
                // Canonical character first, then its look-alikes (Latin and Cyrillic).
                return new char[][] { new[] { '0', 'O', 'О' }, new[] { '1', 'I' }, new[] { '3', 'З' }, new[] { 'A', 'А' },
                    new[] { 'B', 'В' }, new[] { 'C', 'С' }, new[] { 'E', 'Е' }, new[] { '-', '–', '—' } };
            }
        }

        public static Number GetNumber(string aStr, int aGroupCount, int aDigitCount)
        {
            return (Number) GetNum<Number>(aStr, aGroupCount, aDigitCount);
        }

        public static Number GetNumber(Number num, int aGroupCount, int aDigitCount)
        {
            return (Number)num.GetNum(aGroupCount, aDigitCount);
        }

        /// <summary>
        /// Reads this number's Value again as a number of its own type with the given counts.
        /// </summary>
        public object GetNum(int aGroupCount, int aDigitCount)
        {
            // These flags select only the static generic GetNum. MakeGenericMethod(GetType())
            // makes a NumberHex re-parse as a NumberHex, with its own CharsLegal.
            return typeof(Number).GetMethod("GetNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(GetType()).Invoke(null, new object[] { Value, aGroupCount, aDigitCount });
        }

        protected static TNum GetNum<TNum>(string a, int b, int c) where TNum : new()
        {
            // TNum needs a public (int, int) constructor in addition to the parameterless one.
            TNum aNum = (TNum)Activator.CreateInstance(typeof(TNum), new object[] { b, c });

            TNum retNum = new TNum();

            string sPattern = (string)((aNum.GetType().GetProperty("Pattern"))).GetValue(aNum, null);

            // IgnoreCase lets lowercase input match, and Multiline lets ^ match after each line
            // break, so a code may start any line of a file.
            Match match = Regex.Match(a, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            if (match.Success && (match.Groups.Count > 2))
            {
                aNum.GetType().GetProperty("Value").SetValue(aNum, match.Groups[2].Value.ToUpper(), null);
                if ((bool)aNum.GetType().GetProperty("IsValid").GetValue(aNum, null))
                    return aNum;
            }

            return retNum;
        }

        protected static TNum FromFile<TNum>(string a, int b, int c) where TNum : new()
        {
            try
            {
                if (!File.Exists(a))
                    return new TNum();

                var s = File.ReadAllText(a, Encoding.Default);

                try
                {
                    // TNum must declare a public static FromString(string, int, int). If it has
                    // none, or the call throws, an empty instance is returned.
                    return (TNum)typeof(TNum).GetMethod("FromString").Invoke(null, new object[] { s, b, c });
                }
                catch
                {
                    return new TNum();
                }
            }
            catch
            {
            }
            return new TNum();
        }

        #endregion
    }
}
