/*
 * Holds static settings shared by the whole process with no instance. Nothing here loads or saves
 * them.
 */
namespace TestingComponent.Classes
{
    public class StudentSettings
    {
        public static int CurrentCategoryId { get; set; }

        /// <summary>
        /// Starts false, so HasServer reads false until some code sets it.
        /// </summary>
        static bool _hasServer = false;
        public static bool HasServer
        {
            get { return _hasServer; }
            set { _hasServer = value; }
        }

        public static bool DontResetStatistic { get; set; }

        public static string CurrentIP { get; set; }

        /// <summary>The appSettings key of the favourite category, the one the subject menu reads.</summary>
        public static string CategoryIdKey { get { return strings.FavorityCategoryId; } }

        public const string SettingsSourceProblemWarningText = "Не удалось прочитать категорию из настроек";
    }
}
