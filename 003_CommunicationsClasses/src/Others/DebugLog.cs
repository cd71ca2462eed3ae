/*
 * Logger whose WriteEntry discards every entry. WriteException still walks the exception chain,
 * calling WriteEntry once for each exception from the outermost to the innermost.
 */
using System;

namespace CommunicationsClasses.Others
{
	public class DebugLog : CommunicationsClasses.Others.ILog
	{
		private readonly LogSeverity severityMask;

        public DebugLog(LogSeverity severity)
		{
			this.severityMask = severity;
		}

		public void WriteEntry(string message, LogSeverity severity)
		{
		}

        public void WriteException(Exception ex)
        {
            WriteEntry(ex.ToString(), LogSeverity.Error);
            if (ex.InnerException != null)
            {
                WriteException(ex.InnerException);
            }
        }
	}
}
