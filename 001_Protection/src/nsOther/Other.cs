using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace nsOther
{
    public partial class Other
    {
        /// <summary>
        /// Both fields are public and mutable. Nothing shown here reads them.
        /// </summary>
        public static int VersionNumber1 = -1;
        public static int VersionNumber2 = 0;

        // дата нжачала работы программы
        static readonly DateTime aDateOptionApp = Helper.GetNow();

        // время работы программмы
        public static double TimeApp
        {
            get
            {
                return Helper.GetTimeApp();
            }
        }

        // полный путь до папки текущего пользователя
        public static string GetFolderPathCurUser()
        {
            return Helper.GetUserConfigFolder();
        }

        // имя данного исполнимого файла
        public static string GetProgramName()
        {
            return Helper.GetProgramPath();
        }

        partial class Helper
        {
            /// <summary>
            /// Captured once in a static initializer, when Other is first used, not when the
            /// program itself starts.
            /// </summary>
            public static DateTime GetNow()
            {
                return DateTime.Now;
            }

            public static DateTime GetCurrentTime()
            {
                return DateTime.Now;
            }

            public static TimeSpan Subtract(DateTime a, DateTime b)
            {
                return a - b;
            }

            // Seconds since aDateOptionApp.
            public static double GetTimeApp()
            {
                return Subtract(GetCurrentTime(), aDateOptionApp).TotalSeconds;
            }

            public static object OpenConfig(ConfigurationUserLevel a)
            {
                return ConfigurationManager.OpenExeConfiguration(a);
            }

            public static string GetConfigFilePath(object a)
            {
                return ((Configuration)a).FilePath;
            }

            public static string GetDirectoryName(string a)
            {
                return Path.GetDirectoryName(a);
            }

            public static object GetCurrentProcess()
            {
                return Process.GetCurrentProcess();
            }

            public static object GetMainModule(object a)
            {
                return ((Process)a).MainModule;
            }

            public static string GetModuleFileName(object a)
            {
                return ((ProcessModule)a).FileName;
            }

            public static string GetUserConfigFolder()
            {
                // Takes the folder of the per-user roaming-and-local config file, so the result
                // differs per user and per executable. The folder itself may not exist yet.
                return GetDirectoryName(GetConfigFilePath(OpenConfig(ConfigurationUserLevel.PerUserRoamingAndLocal)));
            }

            public static string GetProgramPath()
            {
                // This is the full path of the host process's main module, so it names the running
                // program, not this library.
                return GetModuleFileName(GetMainModule(GetCurrentProcess()));
            }
        }
    }
}
