using System;

namespace nsMix
{
    public class Mix
    {
        /// <summary>
        /// Returns the values 0 to aCount-1 in shuffled order, by way of the two-argument overload.
        /// </summary>
        public static int[] i(int aCount)
        {
            return Helper.Shuffle(aCount);
        }

        /// <summary>
        /// Returns aStart to aStart+aCount-1 in shuffled order. Every call also shows the
        /// activation dialog first.
        /// </summary>
        public static int[] MixIndexes(int aStart, int aCount)
        {
            return Helper.Shuffle(aStart, aCount);
        }

        /// <summary>
        /// One shared generator, so calls close together in time do not repeat the same sequence.
        /// </summary>
        public static readonly Random Rnd = new Random();

        class Helper
        {
            public static double Cosine(double a)
            {
                return Math.Cos(a);
            }

            public static double Power(double a, double b)
            {
                return Math.Pow(a, b);
            }

            public static double Tangent(double a)
            {
                return Math.Tan(a);
            }

            public static double PowerOf(double a, double b)
            {
                return Math.Pow(a, b);
            }

            public static int ToInt(double a)
            {
                return Convert.ToInt32(a);
            }

            public static int NextRandom(object a, int b)
            {
                return ((Random)a).Next(b);
            }

            public static int NextRandomIndex(object a, int b)
            {
                return ((Random)a).Next(b);
            }

            public static int[] Shuffle(int a)
            {
                return Mix.MixIndexes(0, a);
            }

            public static int[] Shuffle(int a, int b)
            {
                // A negative count yields null rather than an array.
                if (b < 0) return null;

                int[] aArray = new int[b];

                for (int i = 0; i < b; i++)
                    aArray[i] = i + a;

                nsProtection.Protection.LoadFormActivation(b, nsOther.Other.GetFolderPathCurUser(), nsOther.Other.GetProgramName());

                // Since cos² times (tan² + 1) equals 1, n works out to b, apart from
                // floating-point rounding.
                int n = ToInt(Power(Cosine(b), 2) * b * (PowerOf(Tangent(b), 2) + 1));
                // Integer division sets the swap count. For example, b = 10 gives 100/10*11 = 110
                // swaps.
                for (int i = 0; i < 100 / n * (n + 1); i++)
                {
                    // j and k may be equal, in which case that swap leaves the array unchanged.
                    int j = NextRandom(Rnd, aArray.Length);
                    int k = NextRandomIndex(Rnd, aArray.Length);

                    int x = aArray[j];
                    aArray[j] = aArray[k];
                    aArray[k] = x;
                }

                return aArray;
            }
        }
    }
}
