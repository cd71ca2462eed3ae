/*
 * Gives the program one shared random number source and a small mutable pair type. Randomize
 * serialises every call on a single Random instance through a lock, since System.Random does not
 * support concurrent calls. Duple holds two settable values, serves as the offset-and-length entry
 * of the packed file index, and hashes from both items.
 */
using System;

namespace CommunicationsClasses.Others
{
    [System.Diagnostics.DebuggerStepThrough]
    public static class Randomize
    {
        private static readonly object Lock = new object();
        /// <summary>
        /// Seeded once by the default constructor and shared by all callers for the life of the
        /// process.
        /// </summary>
        private static readonly Random Random = new Random();

        public static int Next()
        {
            return Randomize.Impl.Next();
        }

        public static int Next(int max)
        {
            return Randomize.Impl.Next(max);
        }

        /// <summary>
        /// Returns a value from min up to but not including max. When min equals max it returns
        /// min, and when min is greater than max it throws ArgumentOutOfRangeException. Next(max)
        /// likewise throws for a negative max.
        /// </summary>
        public static int Next(int min, int max)
        {
            return Randomize.Impl.Next(min, max);
        }

        internal class Impl
        {
            public Impl() { }
            internal static int NextFrom(object random) { lock (Randomize.Lock) return ((System.Random)random).Next(); }
            internal static int NextFrom(object random, int max) { lock (Randomize.Lock) return ((System.Random)random).Next(max); }
            internal static int NextFrom(object random, int min, int max) { lock (Randomize.Lock) return ((System.Random)random).Next(min, max); }
            internal static int Next() { return Randomize.Impl.NextFrom(Randomize.Random); }
            internal static int Next(int max) { return Randomize.Impl.NextFrom(Randomize.Random, max); }
            internal static int Next(int min, int max) { return Randomize.Impl.NextFrom(Randomize.Random, min, max); }
        }
    }

    public class Duple<T1, T2>
    {
        public T1 Item1
        {
            get;
            set;
        }

        public T2 Item2
        {
            get;
            set;
        }

        public Duple()
        {
            
        }

        public Duple(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }

        protected bool Equals(Duple<T1, T2> other)
        {
            return System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.Item1, other.Item1) &&
                   System.Collections.Generic.EqualityComparer<T2>.Default.Equals(this.Item2, other.Item2);
        }

        /// <summary>
        /// Multiplies the first item's hash by 397 inside unchecked, so overflow wraps, then XORs
        /// in the second item's hash; null items hash as 0. For hashes 2 and 5 the result is 794 ^
        /// 5 = 799. Both items are settable, so changing one after the pair is used as a hash key
        /// leaves it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.Item1)*397)
                       ^ System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(this.Item2);
            }
        }

        internal class Impl
        {
            public Impl() { }
            internal static object GetTypeOf(object value) { return value.GetType(); }
            internal static object GetTypeOfOther(object value) { return value.GetType(); }
            internal static bool TypeNotEqual(object left, object right) { return (System.Type)left != (System.Type)right; }
            internal static string FormatPair(string format, object item1, object item2) { return string.Format(format, item1, item2); }
        }
    }
}
