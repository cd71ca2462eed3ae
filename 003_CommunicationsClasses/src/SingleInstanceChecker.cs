/*
 * Prevents a second copy of the program from running by taking a named mutex built from the
 * process name and Strings.BASE_GUID.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace CommunicationsClasses
{
    public class SingleInstanceChecker : IDisposable
    {
        private static readonly string mutexName;
        private static Mutex mutex;

        public SingleInstanceChecker()
        {
            Check();
        }

        public static void Check()
        {
            mutex = new Mutex(false,
                string.Format("{0}.{1}", Process.GetCurrentProcess().ProcessName, mutexName));

            // A zero timeout only tests for ownership. If another process holds the mutex, an
            // error is logged and the process exits with code 1.
            if (!mutex.WaitOne(0, false))
            {
                Others.Log.WriteError(Strings.CANNOT_START_PROGRAM_TWICE);
                Environment.Exit(1);
            }
        }

        public static void Release()
        {
            if (mutex != null)
            {
                // ReleaseMutex throws on a thread that does not own the mutex, so Release has to
                // run on the thread that ran Check.
                mutex.ReleaseMutex();
                mutex.Close();
                mutex = null;
            }
        }

        public void Dispose()
        {
            Release();
        }

        static SingleInstanceChecker()
        {
            mutexName = Strings.BASE_GUID;
        }
    }
}
