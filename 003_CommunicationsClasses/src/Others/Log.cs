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
        private const int LoggingTabSize = 33;
        private static readonly string LoggingTabSpace = new string(' ', LoggingTabSize);
        private static readonly List<ILog> Loggers = new List<ILog>();

        public static void Add(ILog log)
        {
            Log.Impl.AddLogger(log);
        }

        public static void Clear()
        {
            Log.Impl.ClearLoggers();
        }

        public static void WriteInfo(string text)
        {
            Log.Impl.WriteInfo(text);
        }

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

        public static void WriteException(Exception ex)
        {
            Log.Impl.WriteException(ex);
        }

        public static void WriteVerbose(string format, params object[] args)
        {
            Log.Impl.WriteVerboseFormat(format, args);
        }

        public static void WriteMethodInfo()
        {
            Log.Impl.WriteMethodInfo();
        }

        public static void WriteMethodInfo(params object[] args)
        {
            Log.Impl.WriteMethodInfoArgs(args);
        }

        public static void WriteMethodSuccessfulInfo()
        {
            Log.Impl.WriteMethodSuccessfulInfo();
        }

        public static void WriteMethodSuccessfulInfo(object result)
        {
            Log.Impl.WriteMethodSuccessfulResult(result);
        }

        public static void WriteMethodFailedInfo()
        {
            Log.Impl.WriteMethodFailedInfo();
        }

        public static void WriteMethodFailedInfo(string message)
        {
            Log.Impl.WriteMethodFailedMessage(message);
        }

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

        private static string ToLogString(KeyValuePair<StackFrame, MethodInfo> e)
        {
            return Log.ToLogString(e.Key, e.Value);
        }

        private static string ToLogString(StackFrame sf, MethodInfo mi)
        {
            string str = Log.Impl.FileName(sf);
            if (str != null)
                return Log.Impl.FormatWithFile((string)g.cs(), new object[] { str, Log.Impl.LineNumber(sf), Log.Impl.FileTypeName(Log.Impl.FileDeclaringType(mi)), Log.Impl.FileMethodName(mi) });
            return Log.Impl.FormatWithoutFile((string)g.ct(), Log.Impl.TypeName(Log.Impl.DeclaringType(mi)), Log.Impl.MethodName(mi));
        }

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

        private static object StoreArg(object arg)
        {
            if (arg == null)
                return g.co();
            if (arg is ICollection)
                return Log.Format((string)g.cp(), (object)arg, arg is Array ? g.cr() : g.cq(), Log.Impl.CollectionCount(arg));
            return arg;
        }

        private static object PrepareResult(object result)
        {
            if (result == null)
                return g.co();
            return Log.StoreArg(result);
        }

        internal class Impl
        {
            public Impl() { }
            internal static string FormatInfo(string e, object[] x) { return string.Format(e, x); }
            internal static string FormatWarning(string e, object[] x) { return string.Format(e, x); }
            internal static string FormatError(string e, object[] x) { return string.Format(e, x); }
            internal static string FormatVerbose(string e, object[] x) { return string.Format(e, x); }
            internal static bool MethodBaseNotEqual(object e, object x) { return (System.Reflection.MethodBase)e != (System.Reflection.MethodBase)x; }
            internal static System.Reflection.ParameterInfo[] GetParameters(object e) { return ((System.Reflection.MethodBase)e).GetParameters(); }
            internal static int BuilderLength(object e) { return ((System.Text.StringBuilder)e).Length; }
            internal static object AppendSeparator(object e, string x) { return ((System.Text.StringBuilder)e).Append(x); }
            internal static string ParameterName(object e) { return ((System.Reflection.ParameterInfo)e).Name; }
            internal static object AppendName(object e, string x) { return ((System.Text.StringBuilder)e).Append(x); }
            internal static object AppendAssignment(object e, string x) { return ((System.Text.StringBuilder)e).Append(x); }
            internal static object AppendValue(object e, object x) { return ((System.Text.StringBuilder)e).Append(x); }
            internal static bool MethodInfoNotEqual(object e, object x) { return (System.Reflection.MethodInfo)e != (System.Reflection.MethodInfo)x; }
            internal static object ReturnType(object e) { return ((System.Reflection.MethodInfo)e).ReturnType; }
            internal static object TypeFromHandle(System.RuntimeTypeHandle e) { return System.Type.GetTypeFromHandle(e); }
            internal static bool TypeNotEqual(object e, object x) { return (System.Type)e != (System.Type)x; }
            internal static string EmptyString() { return string.Empty; }
            internal static bool FailedMethodNotEqual(object e, object x) { return (System.Reflection.MethodBase)e != (System.Reflection.MethodBase)x; }
            internal static object GetFrame(object e, int x) { return ((System.Diagnostics.StackTrace)e).GetFrame(x); }
            internal static object GetFrameMethod(object e) { return ((System.Diagnostics.StackFrame)e).GetMethod(); }
            internal static string MethodBaseName(object e) { return ((System.Reflection.MemberInfo)e).Name; }
            internal static int FrameCount(object e) { return ((System.Diagnostics.StackTrace)e).FrameCount; }
            internal static string FileName(object e) { return ((System.Diagnostics.StackFrame)e).GetFileName(); }
            internal static int LineNumber(object e) { return ((System.Diagnostics.StackFrame)e).GetFileLineNumber(); }
            internal static object FileDeclaringType(object e) { return ((System.Reflection.MemberInfo)e).DeclaringType; }
            internal static string FileTypeName(object e) { return ((System.Type)e).FullName; }
            internal static string FileMethodName(object e) { return ((System.Reflection.MemberInfo)e).Name; }
            internal static string FormatWithFile(string e, object[] x) { return string.Format(e, x); }
            internal static object DeclaringType(object e) { return ((System.Reflection.MemberInfo)e).DeclaringType; }
            internal static string TypeName(object e) { return ((System.Type)e).FullName; }
            internal static string MethodName(object e) { return ((System.Reflection.MemberInfo)e).Name; }
            internal static string FormatWithoutFile(string e, object x, object y) { return string.Format(e, x, y); }
            internal static string FormatSafe(string e, object[] x) { return string.Format(e, x); }
            internal static string ExceptionText(object e) { return e.ToString(); }
            internal static string ExceptionMessage(object e) { return ((System.Exception)e).Message; }
            internal static int CollectionCount(object e) { return ((System.Collections.ICollection)e).Count; }

            internal static void AddLogger(object e)
            {
                Log.Loggers.Add((ILog)e);
            }

            internal static void ClearLoggers()
            {
                Log.Loggers.Clear();
            }

            internal static void WriteInfo(string e)
            {
                foreach (CommunicationsClasses.Others.ILog y in Log.Loggers)
                    y.WriteEntry(e, LogSeverity.Information);
            }

            internal static void WriteInfoFormat(string e, System.Object[] x)
            {
                string str = Log.Impl.FormatInfo(e, x);
                foreach (CommunicationsClasses.Others.ILog ac in Log.Loggers)
                    ac.WriteEntry(str, LogSeverity.Information);
            }

            internal static void WriteWarning(string e)
            {
                foreach (CommunicationsClasses.Others.ILog y in Log.Loggers)
                    y.WriteEntry(e, LogSeverity.Warning);
            }

            internal static void WriteWarningFormat(string e, System.Object[] x)
            {
                string str = Log.Impl.FormatWarning(e, x);
                foreach (CommunicationsClasses.Others.ILog ac in Log.Loggers)
                    ac.WriteEntry(str, LogSeverity.Warning);
            }

            internal static void WriteError(string e)
            {
                foreach (CommunicationsClasses.Others.ILog y in Log.Loggers)
                    y.WriteEntry(e, LogSeverity.Error);
            }

            internal static void WriteErrorFormat(string e, System.Object[] x)
            {
                string str = Log.Impl.FormatError(e, x);
                foreach (CommunicationsClasses.Others.ILog ac in Log.Loggers)
                    ac.WriteEntry(str, LogSeverity.Error);
            }

            internal static void WriteException(object e)
            {
                foreach (CommunicationsClasses.Others.ILog y in Log.Loggers)
                    y.WriteException((System.Exception)e);
            }

            internal static void WriteVerboseFormat(string e, System.Object[] x)
            {
                string str = Log.Impl.FormatVerbose(e, x);
                foreach (CommunicationsClasses.Others.ILog ac in Log.Loggers)
                    ac.WriteEntry(str, LogSeverity.Verbose);
            }

            internal static void WriteMethodInfo()
            {
                Log.WriteMethodInfo((object[])null);
            }

            internal static void WriteMethodInfoArgs(object[] x)
            {
                KeyValuePair<StackFrame, MethodInfo> method = Log.GetInvokingMember(new string[1] { (string)g.cz() });
                MethodBase methodbase = method.Value;
                if (!Log.Impl.MethodBaseNotEqual(methodbase, null))
                    return;
                if (x != null && x.Length != 0)
                {
                    ParameterInfo[] parameters = Log.Impl.GetParameters(methodbase);
                    StringBuilder stringBuilder = new StringBuilder();
                    for (int index = 0; index < parameters.Length && index < x.Length; ++index)
                    {
                        if (Log.Impl.BuilderLength(stringBuilder) > 0)
                            Log.Impl.AppendSeparator(stringBuilder, (string)g.da());
                        Log.Impl.AppendName(stringBuilder, Log.Impl.ParameterName(parameters[index]));
                        Log.Impl.AppendAssignment(stringBuilder, (string)g.db());
                        Log.Impl.AppendValue(stringBuilder, Log.PrepareResult(x[index]));
                    }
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
                if (Log.Impl.TypeNotEqual(Log.Impl.ReturnType(methodInfo), Log.Impl.TypeFromHandle(typeof(void).TypeHandle)))
                    Log.WriteInfo((string)g.cx(), (object)Log.ToLogString(method), (object)Log.LoggingTabSpace, Log.PrepareResult(x));
                else
                    Log.WriteInfo((string)g.cy(), (object)Log.ToLogString(method));
            }

            internal static void WriteMethodFailedInfo()
            {
                Log.WriteMethodFailedInfo(Log.Impl.EmptyString());
            }

            internal static void WriteMethodFailedMessage(string x)
            {
                KeyValuePair<StackFrame, MethodInfo> method = Log.GetInvokingMember(new string[1] { (string)g.cu() });
                if (!Log.Impl.FailedMethodNotEqual(method.Value, null))
                    return;
                Log.WriteInfo((string)g.cv(), (object)Log.ToLogString(method), (object)x);
            }
        }
    }
}
