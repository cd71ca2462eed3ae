/*
 * Logging contract that accepts either an exception or a text message tagged with a LogSeverity
 * flags value.
 */
namespace CommunicationsClasses.Others
{
    using System;

    [Flags]
    public enum LogSeverity
    {
        Error = 0x00000002,
        Warning = 0x00000004,
        Information = 0x00000008,
        Verbose = 0x00000010,
        /// <summary>
        /// ErrorMsg holds the lowest bit, 1, even though it is listed last.
        /// </summary>
        ErrorMsg = 0x00000001,
    }

    public interface ILog
    {
        void WriteException(Exception ex);
        void WriteEntry(string message, LogSeverity severity);
    }
}
