/*
 * Small independent extension helpers for collections, int-backed flag enums, dictionaries and
 * seekable streams. They share no state, and DebuggerStepThrough keeps the debugger from stepping
 * into them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace CommunicationsClasses.Others
{
    [DebuggerStepThrough]
    public static class Extensions
    {
        public static bool IsNullOrEmpty(this ICollection collection)
        {
            return (collection == null || collection.Count == 0);
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            // Walks from the last index down, swapping slot n with slot k = Randomize.Next(n + 1).
            // Swaps only move elements, so the list keeps the same items.
            while (n > 1)
            {
                n--;
                int k = Randomize.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static T SetBit<T>(this Enum en, T flag, bool needSet = true)
        {
            // Both values are unboxed as int, so an underlying type other than int throws
            // InvalidCastException. Example: en 0b0101 with flag 0b0010 set gives 0b0111, and with
            // flag 0b0100 cleared gives 0b0001.
            if (needSet)
                return (T)(object)((int)(object)en | (int)(object)flag);
            return (T)(object)((int)(object)en & ~(int)(object)flag);
        }

        public static bool Has<T>(this Enum type, T value)
        {
            try
            {
                // True only when every bit of value is present: 0b0101 has 0b0100 but not 0b0110,
                // and a zero value always matches. A failed cast returns false instead of
                // throwing.
                return (((int)(object)type & (int)(object)value) == (int)(object)value);
            }
            catch
            {
                return false;
            }
        }

        public static void Merge<T, V>(this IDictionary<T, V> source, IDictionary<T, V> adding)
        {
            foreach (var item in adding)
            {
                // Keys already present with an equal value are skipped. A conflicting value
                // throws, and any items added before it stay in source.
                if (source.ContainsKey(item.Key) && !object.Equals(source[item.Key], item.Value))
                    throw new ArgumentException("Источники содержат одинаковые ключи, но у разных значений");

                if (!source.ContainsKey(item.Key))
                    source.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Reads the bytes from the current stream and writes them to
        /// a byte array.
        /// </summary>
        public static byte[] ReadAllBytes(this Stream source)
        {
            // The stream must be seekable. Reading starts at position 0, and the finally block
            // restores the caller's position even on failure.
            long originalPosition = source.Position;
            source.Position = 0;

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = source.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // A full buffer is grown only if one probe byte exists. Example: with 5000
                    // bytes, reading fills 4096, the probe gets byte 4097, the buffer doubles to
                    // 8192 and reading resumes. Exactly 4096 bytes finish with no copy.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = source.ReadByte();
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                source.Position = originalPosition;
            }
        }
    }
}
