/*
 * Routes log messages from anywhere in the program to a shared list of ILog sinks. Each public
 * method of Log forwards to a matching method of the nested Impl class. Impl formats the text
 * where needed and hands the same entry to every registered logger, in the order the loggers were
 * added. With no loggers registered, a write does nothing beyond formatting. The method-trace
 * calls walk the current stack to find the first frame outside the logging path. They describe
 * that frame by file, line, type and method, and write the description as an information entry
 * together with the arguments, result or failure message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommunicationsClasses.Others
{
    public static class Log
    {
        /// <summary>
        /// Width of the run of spaces placed between the caller description and the result in a
        /// success entry. LoggingTabSpace is built once from it, so changing the size changes only
        /// that spacing.
        /// </summary>
        private const int LoggingTabSize = 33;
        private static readonly string LoggingTabSpace = new string(' ', LoggingTabSize);
        /// <summary>
        /// Shared by all callers for the life of the process. Entries reach loggers in insertion
        /// order. Nothing stops the same logger being added twice, and such a logger then receives
        /// every entry twice.
        /// </summary>
        private static readonly List<ILog> Loggers = new List<ILog>();

        /// <summary>
        /// Appends the logger to the shared list without checks. A null is stored as is, and the
        /// next write then throws when it calls that entry.
        /// </summary>
        public static void Add(ILog log)
        {
            Log.Impl.AddLogger(log);
        }

        /// <summary>
        /// Empties the shared list, after which every write is silently dropped until a logger is
        /// added again.
        /// </summary>
        public static void Clear()
        {
            Log.Impl.ClearLoggers();
        }

        /// <summary>
        /// Passes the text to each logger unchanged, so braces in it need no escaping, unlike the
        /// format overloads.
        /// </summary>
        public static void WriteInfo(string text)
        {
            Log.Impl.WriteInfo(text);
        }

        /// <summary>
        /// Formats once with string.Format and sends the same string to every logger. An invalid
        /// format, or too few arguments, throws FormatException to the caller before any logger is
        /// reached, even when no logger is registered.
        /// </summary>
        public static void WriteInfo(string format, params object[] args)
        {
            Log.Impl.WriteInfoFormat(format, args);
        }

        public static void WriteWarning(string text)
        {
            Log.Impl.WriteWarning(text);
        }

        public static void WriteWarning(string format, params object[] args)
        {
            Log.Impl.WriteWarningFormat(format, args);
        }

        public static void WriteError(string text)
        {
            Log.Impl.WriteError(text);
        }

        public static void WriteError(string format, params object[] args)
        {
            Log.Impl.WriteErrorFormat(format, args);
        }

        /// <summary>
        /// Hands the exception object itself to each logger's WriteException, so each sink decides
        /// how to render it; nothing is formatted here.
        /// </summary>
        public static void WriteException(Exception ex)
        {
            Log.Impl.WriteException(ex);
        }

        /// <summary>
        /// Verbose has only the format overload. A lone string still goes through string.Format, so
        /// literal braces in it must be doubled.
        /// </summary>
        public static void WriteVerbose(string format, params object[] args)
        {
            Log.Impl.WriteVerboseFormat(format, args);
        }

        /// <summary>
        /// Logs entry into the calling method with no argument list. It reaches the same path as
        /// the args overload with a null array, and the null array selects the shorter entry
        /// format.
        /// </summary>
        public static void WriteMethodInfo()
        {
            Log.Impl.WriteMethodInfo();
        }

        /// <summary>
        /// Values are matched to the caller's declared parameters by position, and each is written
        /// as its parameter name, an assignment text and the value. Anything beyond the shorter of
        /// the two lists is dropped: a caller with parameters (id, name) that passes only id logs
        /// one pair.
        /// </summary>
        public static void WriteMethodInfo(params object[] args)
        {
            Log.Impl.WriteMethodInfoArgs(args);
        }

        /// <summary>
        /// Logs successful completion of the calling method. For a method that returns a value,
        /// this writes its result as null, shown through the same null replacement as any other
        /// argument.
        /// </summary>
        public static void WriteMethodSuccessfulInfo()
        {
            Log.Impl.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// The result is written only when the caller's declared return type is not void. For a
        /// void method the result is ignored and the shorter success entry is written.
        /// </summary>
        public static void WriteMethodSuccessfulInfo(object result)
        {
            Log.Impl.WriteMethodSuccessfulResult(result);
        }

        /// <summary>
        /// Logs failure of the calling method with an empty message text.
        /// </summary>
        public static void WriteMethodFailedInfo()
        {
            Log.Impl.WriteMethodFailedInfo();
        }

        /// <summary>
        /// Writes the caller description and the message as an information entry, not an error, so
        /// sinks that filter on severity treat it like other trace lines.
        /// </summary>
        public static void WriteMethodFailedInfo(string message)
        {
            Log.Impl.WriteMethodFailedMessage(message);
        }

        /// <summary>
        /// Builds a stack trace with file and line data and returns the first frame, from index 2
        /// upward, whose method name is not in selfNames. Index 0 is this method and index 1 is the
        /// Impl method that called it. Matching is by simple name only, so every overload with that
        /// name, in any type, is passed over. A constructor frame yields a null MethodInfo because
        /// of the as cast. A stack with no remaining frame gives a pair of nulls.
        /// </summary>
        private static KeyValuePair<StackFrame, MethodInfo> GetInvokingMember(params string[] selfNames)
        {
            var selfNameList = new List<string>(selfNames);
            var st = new StackTrace(true);
            for (int i = 2; i < Log.Impl.FrameCount(st); i++)
            {
                StackFrame sf = (StackFrame)Log.Impl.GetFrame(st, i);
                MethodBase methodbase = (MethodBase)Log.Impl.GetFrameMethod(sf);
                if (!selfNameList.Contains(Log.Impl.MethodBaseName(methodbase)))
                    return new KeyValuePair<StackFrame, MethodInfo>(sf, methodbase as MethodInfo);
            }
            return new KeyValuePair<StackFrame, MethodInfo>(null, null);
        }

        /// <summary>
        /// Unpacks the pair from GetInvokingMember. Callers check its MethodInfo for null first,
        /// since both overloads dereference it.
        /// </summary>
        private static string ToLogString(KeyValuePair<StackFrame, MethodInfo> member)
        {
            return Log.ToLogString(member.Key, member.Value);
        }

        /// <summary>
        /// Uses the longer format when the frame reports a file name: file name, line number, full
        /// type name and method name. Otherwise it falls back to the full type name and method name
        /// only.
        /// </summary>
        private static string ToLogString(StackFrame sf, MethodInfo mi)
        {
            string str = Log.Impl.FileName(sf);
            if (str != null)
                return Log.Impl.FormatWithFile((string)g.cs(), new object[] { str, Log.Impl.LineNumber(sf), Log.Impl.FileTypeName(Log.Impl.FileDeclaringType(mi)), Log.Impl.FileMethodName(mi) });
            return Log.Impl.FormatWithoutFile((string)g.ct(), Log.Impl.TypeName(Log.Impl.DeclaringType(mi)), Log.Impl.MethodName(mi));
        }

        /// <summary>
        /// Formats an argument summary without letting a bad format escape. On any exception, the
        /// full exception text is logged as an error and the exception message is returned in place
        /// of the formatted text.
        /// </summary>
        private static string Format(string format, params object[] arg)
        {
            try
            {
                return Log.Impl.FormatSafe(format, arg);
            }
            catch (Exception ex)
            {
                Log.WriteError(Log.Impl.ExceptionText(ex));
                return Log.Impl.ExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Turns one argument into what gets logged. Null becomes a fixed replacement value. Any
        /// ICollection, arrays included, becomes a formatted summary carrying the collection, one
        /// of two values chosen by whether it is an array, and its Count. Everything else passes
        /// through unchanged. Strings are not ICollection, so they are logged as they are, while an
        /// int[3] is summarised with count 3.
        /// </summary>
        private static object StoreArg(object arg)
        {
            if (arg == null)
                return g.co();
            if (arg is ICollection)
                return Log.Format((string)g.cp(), (object)arg, arg is Array ? g.cr() : g.cq(), Log.Impl.CollectionCount(arg));
            return arg;
        }

        /// <summary>
        /// Its own null check returns the same value StoreArg would, so the result matches StoreArg
        /// for every input.
        /// </summary>
        private static object PrepareResult(object result)
        {
            if (result == null)
                return g.co();
            return Log.StoreArg(result);
        }

        /// <summary>
        /// Holds the working code for Log. Its small helpers take object and cast back to the real
        /// type, so passing the wrong type throws InvalidCastException at the cast.
        /// </summary>
        internal class Impl
        {
            public Impl() { }
            /// <summary>
            /// These four wrappers are the same string.Format call; the severity is applied by the
            /// method that uses each one.
            /// </summary>
            internal static string FormatInfo(string format, object[] args) { return string.Format(format, args); }
            internal static string FormatWarning(string format, object[] args) { return string.Format(format, args); }
            internal static string FormatError(string format, object[] args) { return string.Format(format, args); }
            internal static string FormatVerbose(string format, object[] args) { return string.Format(format, args); }
            /// <summary>
            /// The MethodBase, MethodInfo and Type comparisons here use the reflection types'
            /// equality operators, and callers negate them to test for null.
            /// </summary>
            internal static bool MethodBaseNotEqual(object left, object right) { return (System.Reflection.MethodBase)left != (System.Reflection.MethodBase)right; }
            internal static System.Reflection.ParameterInfo[] GetParameters(object method) { return ((System.Reflection.MethodBase)method).GetParameters(); }
            internal static int BuilderLength(object builder) { return ((System.Text.StringBuilder)builder).Length; }
            internal static object AppendSeparator(object builder, string text) { return ((System.Text.StringBuilder)builder).Append(text); }
            internal static string ParameterName(object parameter) { return ((System.Reflection.ParameterInfo)parameter).Name; }
            internal static object AppendName(object builder, string text) { return ((System.Text.StringBuilder)builder).Append(text); }
            internal static object AppendAssignment(object builder, string text) { return ((System.Text.StringBuilder)builder).Append(text); }
            internal static object AppendValue(object builder, object value) { return ((System.Text.StringBuilder)builder).Append(value); }
            internal static bool MethodInfoNotEqual(object left, object right) { return (System.Reflection.MethodInfo)left != (System.Reflection.MethodInfo)right; }
            internal static object ReturnType(object method) { return ((System.Reflection.MethodInfo)method).ReturnType; }
            internal static object TypeFromHandle(System.RuntimeTypeHandle handle) { return System.Type.GetTypeFromHandle(handle); }
            internal static bool TypeNotEqual(object left, object right) { return (System.Type)left != (System.Type)right; }
            internal static string EmptyString() { return string.Empty; }
            internal static bool FailedMethodNotEqual(object left, object right) { return (System.Reflection.MethodBase)left != (System.Reflection.MethodBase)right; }
            internal static object GetFrame(object trace, int index) { return ((System.Diagnostics.StackTrace)trace).GetFrame(index); }
            internal static object GetFrameMethod(object frame) { return ((System.Diagnostics.StackFrame)frame).GetMethod(); }
            internal static string MethodBaseName(object member) { return ((System.Reflection.MemberInfo)member).Name; }
            internal static int FrameCount(object trace) { return ((System.Diagnostics.StackTrace)trace).FrameCount; }
            internal static string FileName(object frame) { return ((System.Diagnostics.StackFrame)frame).GetFileName(); }
            internal static int LineNumber(object frame) { return ((System.Diagnostics.StackFrame)frame).GetFileLineNumber(); }
            internal static object FileDeclaringType(object member) { return ((System.Reflection.MemberInfo)member).DeclaringType; }
            internal static string FileTypeName(object type) { return ((System.Type)type).FullName; }
            internal static string FileMethodName(object member) { return ((System.Reflection.MemberInfo)member).Name; }
            internal static string FormatWithFile(string format, object[] args) { return string.Format(format, args); }
            internal static object DeclaringType(object member) { return ((System.Reflection.MemberInfo)member).DeclaringType; }
            internal static string TypeName(object type) { return ((System.Type)type).FullName; }
            internal static string MethodName(object member) { return ((System.Reflection.MemberInfo)member).Name; }
            internal static string FormatWithoutFile(string format, object typeName, object methodName) { return string.Format(format, typeName, methodName); }
            internal static string FormatSafe(string format, object[] args) { return string.Format(format, args); }
            internal static string ExceptionText(object exception) { return exception.ToString(); }
            internal static string ExceptionMessage(object exception) { return ((System.Exception)exception).Message; }
            internal static int CollectionCount(object collection) { return ((System.Collections.ICollection)collection).Count; }

            internal static void AddLogger(object logger)
            {
                Log.Loggers.Add((ILog)logger);
            }

            internal static void ClearLoggers()
            {
                Log.Loggers.Clear();
            }

            /// <summary>
            /// Each write loop calls the loggers in list order. If one logger throws, the exception
            /// leaves the loop and later loggers miss that entry.
            /// </summary>
            internal static void WriteInfo(string text)
            {
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(text, LogSeverity.Information);
            }

            internal static void WriteInfoFormat(string format, System.Object[] args)
            {
                string message = Log.Impl.FormatInfo(format, args);
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(message, LogSeverity.Information);
            }

            internal static void WriteWarning(string text)
            {
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(text, LogSeverity.Warning);
            }

            internal static void WriteWarningFormat(string format, System.Object[] args)
            {
                string message = Log.Impl.FormatWarning(format, args);
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(message, LogSeverity.Warning);
            }

            internal static void WriteError(string text)
            {
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(text, LogSeverity.Error);
            }

            internal static void WriteErrorFormat(string format, System.Object[] args)
            {
                string message = Log.Impl.FormatError(format, args);
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(message, LogSeverity.Error);
            }

            internal static void WriteException(object exception)
            {
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteException((System.Exception)exception);
            }

            internal static void WriteVerboseFormat(string format, System.Object[] args)
            {
                string message = Log.Impl.FormatVerbose(format, args);
                foreach (CommunicationsClasses.Others.ILog logger in Log.Loggers)
                    logger.WriteEntry(message, LogSeverity.Verbose);
            }

            /// <summary>
            /// Re-enters through the public Log overload with a null array. The stack between the
            /// caller and GetInvokingMember is therefore deeper here than for the args overload.
            /// </summary>
            internal static void WriteMethodInfo()
            {
                Log.WriteMethodInfo((object[])null);
            }

            internal static void WriteMethodInfoArgs(object[] args)
            {
                KeyValuePair<StackFrame, MethodInfo> method = Log.GetInvokingMember(new string[1] { (string)g.cz() });
                MethodBase methodbase = method.Value;
                // Returns without writing when no caller frame was found or the caller is a
                // constructor, since both cases give a null MethodInfo.
                if (!Log.Impl.MethodBaseNotEqual(methodbase, null))
                    return;
                // A null or empty array takes the shorter entry format, with only the caller
                // description.
                if (args != null && args.Length != 0)
                {
                    ParameterInfo[] parameters = Log.Impl.GetParameters(methodbase);
                    StringBuilder stringBuilder = new StringBuilder();
                    // Stops at the shorter of the parameter list and the value array, so a
                    // mismatch never indexes past either one.
                    for (int index = 0; index < parameters.Length && index < args.Length; ++index)
                    {
                        // Adds the separator only once the builder already holds a pair, so it
                        // goes between pairs and never before the first.
                        if (Log.Impl.BuilderLength(stringBuilder) > 0)
                            Log.Impl.AppendSeparator(stringBuilder, (string)g.da());
                        Log.Impl.AppendName(stringBuilder, Log.Impl.ParameterName(parameters[index]));
                        Log.Impl.AppendAssignment(stringBuilder, (string)g.db());
                        // Each value goes through PrepareResult, so nulls and collections are
                        // replaced before they are appended.
                        Log.Impl.AppendValue(stringBuilder, Log.PrepareResult(args[index]));
                    }
                    // The builder is passed as an object, and string.Format calls its ToString,
                    // which renders the pairs into the message text here.
                    Log.WriteInfo((string)g.dc(), (object)Log.ToLogString(method), (object)stringBuilder);
                }
                else
                    Log.WriteInfo((string)g.dd(), (object)Log.ToLogString(method));
            }

            internal static void WriteMethodSuccessfulInfo()
            {
                Log.WriteMethodSuccessfulInfo((object)null);
            }

            internal static void WriteMethodSuccessfulResult(object x)
            {
                KeyValuePair<StackFrame, MethodInfo> method = Log.GetInvokingMember(new string[1] { (string)g.cw() });
                MethodInfo methodInfo = method.Value;
                if (!Log.Impl.MethodInfoNotEqual(methodInfo, null))
                    return;
                // Compares the declared return type with typeof(void). A method returning int
                // writes the description, the spacing and the result, while a void method writes
                // only the description.
                if (Log.Impl.TypeNotEqual(Log.Impl.ReturnType(methodInfo), Log.Impl.TypeFromHandle(typeof(void).TypeHandle)))
                    Log.WriteInfo((string)g.cx(), (object)Log.ToLogString(method), (object)Log.LoggingTabSpace, Log.PrepareResult(x));
                else
                    Log.WriteInfo((string)g.cy(), (object)Log.ToLogString(method));
            }

            internal static void WriteMethodFailedInfo()
            {
                // Supplies an empty message so the failure entry has the same shape as one from
                // the message overload.
                Log.WriteMethodFailedInfo(Log.Impl.EmptyString());
            }

            internal static void WriteMethodFailedMessage(string x)
            {
                KeyValuePair<StackFrame, MethodInfo> method = Log.GetInvokingMember(new string[1] { (string)g.cu() });
                // Returns silently when no caller frame was found or the caller is a constructor.
                if (!Log.Impl.FailedMethodNotEqual(method.Value, null))
                    return;
                Log.WriteInfo((string)g.cv(), (object)Log.ToLogString(method), (object)x);
            }
        }
    }
}
