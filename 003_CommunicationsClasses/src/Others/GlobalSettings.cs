/*
 * Process-wide settings and shared constants: flags set by the hosting application, a full-screen
 * switch read lazily from the app config, paths under the per-user config folder, and a lazily
 * loaded learning-programmes tree.
 */
using System;
using System.Configuration;
using System.IO;
using System.Collections.Generic;

namespace CommunicationsClasses.Others
{
    public static class GlobalSettings
    {
        public static bool UserDetails { get; set; }

        public const int PracticeGroupTest = -5000;

        /// <summary>
        /// The navigation values are negative, and NextQuestion and CurrentTicket share -1, so only
        /// the context tells those two apart.
        /// </summary>
        public const int NextQuestion = -1;
        public const int PrevQuestion = -2;
        public const int NextUnansweredQuestion = -3;
        public const int PrevUnansweredQuestion = -4;

        public const int CurrentTicket = -1;
        public const int RandomTicket = -55;

        private static bool? isFullScreen;

        public static bool ForceUseFullScreen
        {
            get 
            {
                // The config is read only on first access, and a missing or unparsable setting
                // yields false. Once a value is assigned, it replaces the config value from then
                // on.
                if (isFullScreen == null)
                {
                    bool result = false;
                    bool.TryParse(ConfigurationManager.AppSettings.Get("forceUseFullScreen"), out result);
                    isFullScreen = result;
                }
                return isFullScreen.Value;
            }
            set { isFullScreen = value; }
        }

        static readonly List<int> PerDocumentIDs = new List<int> { 8, 9 };

        public static string GetAppDataFolder()
        {
            // The folder of the roaming-and-local user config file is used, so each user gets a
            // separate data location.
            Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            return Path.GetDirectoryName(configFile.FilePath);
        }

        public static string GetResultsDbName()
        {
            return "ExamResults.s3db";
        }

        public static string GetDataFolder()
        {
            return GetAppDataFolder() + "\\Data";
        }

        public static string ShouldCompleteTesting = "Завершить тестирование?";

        /// <summary>
        /// Lazy defers LearningProgsNode.Load until first use. In its default thread-safe mode it
        /// runs the load once, even under concurrent access.
        /// </summary>
        private static readonly Lazy<LearningProgsNode> learningProgsData = new Lazy<LearningProgsNode>(LearningProgsNode.Load);

        /// <summary>
        /// The learning programmes' settings tree, read once from LearningProgs.xml.
        /// </summary>
        public static LearningProgsNode LearningProgsData => learningProgsData.Value;

        public static bool IsStandAlone { get; set; }
        public static bool IsChildrenApp { get; set; }
        public static bool IsStudentApplication { get; set; }
    }

    public class MessageException : Exception
    {
        public MessageException(string message) : base(message)
        {
        }
    }
}
