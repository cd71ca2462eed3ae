/*
 * Console logger that filters entries by a flag mask: an entry is written only when its severity
 * shares a bit with the mask. ErrorMsg entries print as the bare message, and the rest are
 * prefixed with the local time and the managed thread id.
 */
using System;
using System.Threading;

namespace CommunicationsClasses.Others
{
	public class ConsoleLog : ILog
	{
		private readonly LogSeverity severityMask;

		public ConsoleLog(LogSeverity severity)
		{
			this.severityMask = severity;
		}

		public void WriteEntry(string message, LogSeverity severity)
		{
			if ((severity & severityMask) > 0)
			{
                if ((severity & LogSeverity.ErrorMsg) > 0)
                {
                    Console.WriteLine(message);
                    return;
                }
				Console.WriteLine(string.Format("{0}: {1} - {2}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, message));
			}
		}

        public void WriteException(Exception ex)
        {
            WriteEntry(ex.ToString(), LogSeverity.Error);
        }
	}
}
