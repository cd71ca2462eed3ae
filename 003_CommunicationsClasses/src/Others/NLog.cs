using System;
using System.Text;

namespace CommunicationsClasses.Others
{
    public class NLog : ILog
    {
        private static global::NLog.Logger _logger;

        public NLog()
        {
            _logger = global::NLog.LogManager.GetCurrentClassLogger();
        }

        public void WriteEntry(string message, LogSeverity severity)
        {
            NLog.Impl.WriteEntry(this, message, severity);
        }

        private global::NLog.LogLevel Convert(LogSeverity e)
        {
            if (e == LogSeverity.Error)
                return (global::NLog.LogLevel)NLog.Impl.ErrorLevel();
            if (e == LogSeverity.Warning)
                return (global::NLog.LogLevel)NLog.Impl.WarnLevel();
            if (e == LogSeverity.Information)
                return (global::NLog.LogLevel)NLog.Impl.InfoLevel();
            if (e == LogSeverity.Verbose)
                return (global::NLog.LogLevel)NLog.Impl.VerboseLevel();
            return (global::NLog.LogLevel)NLog.Impl.OffLevel();
        }

        public void WriteException(Exception ex)
        {
            NLog.Impl.WriteException(this, ex);
        }

        internal class Impl
        {
            public Impl() { }
            internal static void LogMessage(object e, object x, string y) { ((global::NLog.Logger)e).Log((global::NLog.LogLevel)x, y); }
            internal static object ErrorLevel() { return global::NLog.LogLevel.Error; }
            internal static object WarnLevel() { return global::NLog.LogLevel.Warn; }
            internal static object InfoLevel() { return global::NLog.LogLevel.Info; }
            internal static object VerboseLevel() { return global::NLog.LogLevel.Trace; }
            internal static object OffLevel() { return global::NLog.LogLevel.Off; }
            internal static object ExceptionLevel() { return global::NLog.LogLevel.Error; }
            internal static void LogException(object e, object x, string y, object ac) { ((global::NLog.Logger)e).LogException((global::NLog.LogLevel)x, y, (System.Exception)ac); }

            internal static void WriteException(object e, object x)
            {
                if (NLog._logger != null)
                    NLog.Impl.LogException(NLog._logger, NLog.Impl.ExceptionLevel(), "", x);
            }

            internal static void WriteEntry(object e, string x, CommunicationsClasses.Others.LogSeverity y)
            {
                if (NLog._logger != null)
                    NLog.Impl.LogMessage(NLog._logger, ((NLog)e).Convert(y), x);
            }
        }
    }
}
