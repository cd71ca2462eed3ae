/*
 * Adapts the ILog interface to the NLog library. The constructor fetches a logger named after this
 * class and stores it in a static field, so every instance writes through the most recently
 * fetched logger. Writes made before any instance exists are skipped because the field is still
 * null. Entries are logged at the level Convert picks, and exceptions always go at Error level
 * with an empty message.
 */
using System;
using System.Text;

namespace CommunicationsClasses.Others
{
    /// <summary>
    /// Inside this type the class name hides the NLog namespace, which is why library types are
    /// reached through global::.
    /// </summary>
    public class NLog : ILog
    {
        /// <summary>
        /// Static, so constructing a new instance replaces the logger used by every existing
        /// instance.
        /// </summary>
        private static global::NLog.Logger _logger;

        public NLog()
        {
            _logger = global::NLog.LogManager.GetCurrentClassLogger();
        }

        public void WriteEntry(string message, LogSeverity severity)
        {
            NLog.Impl.WriteEntry(this, message, severity);
        }

        /// <summary>
        /// Maps Error, Warning, Information and Verbose to Error, Warn, Info and Trace. Any other
        /// value maps to Off.
        /// </summary>
        private global::NLog.LogLevel Convert(LogSeverity severity)
        {
            if (severity == LogSeverity.Error)
                return (global::NLog.LogLevel)NLog.Impl.ErrorLevel();
            if (severity == LogSeverity.Warning)
                return (global::NLog.LogLevel)NLog.Impl.WarnLevel();
            if (severity == LogSeverity.Information)
                return (global::NLog.LogLevel)NLog.Impl.InfoLevel();
            if (severity == LogSeverity.Verbose)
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
            internal static void LogMessage(object logger, object level, string message) { ((global::NLog.Logger)logger).Log((global::NLog.LogLevel)level, message); }
            internal static object ErrorLevel() { return global::NLog.LogLevel.Error; }
            internal static object WarnLevel() { return global::NLog.LogLevel.Warn; }
            internal static object InfoLevel() { return global::NLog.LogLevel.Info; }
            internal static object VerboseLevel() { return global::NLog.LogLevel.Trace; }
            internal static object OffLevel() { return global::NLog.LogLevel.Off; }
            internal static object ExceptionLevel() { return global::NLog.LogLevel.Error; }
            internal static void LogException(object logger, object level, string message, object exception) { ((global::NLog.Logger)logger).LogException((global::NLog.LogLevel)level, message, (System.Exception)exception); }

            internal static void WriteException(object owner, object exception)
            {
                if (NLog._logger != null)
                    NLog.Impl.LogException(NLog._logger, NLog.Impl.ExceptionLevel(), "", exception);
            }

            internal static void WriteEntry(object owner, string message, CommunicationsClasses.Others.LogSeverity severity)
            {
                if (NLog._logger != null)
                    NLog.Impl.LogMessage(NLog._logger, ((NLog)owner).Convert(severity), message);
            }
        }
    }
}
