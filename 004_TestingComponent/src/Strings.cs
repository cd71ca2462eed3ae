namespace TestingComponent
{
    /// <summary>
    /// Names and texts of the subject menu: property names it notifies, texts it shows, its
    /// appSettings key and the command parameters of its exam buttons.
    /// </summary>
    internal static class strings
    {
        internal const string IsChapterMode = "IsChapterMode";
        internal const string IsTicketMode = "IsTicketMode";
        internal const string IsComplexTicketMode = "IsComplexTicketMode";
        internal const string IsZachetMode = "IsZachetMode";
        internal const string IsComplexTestMode = "IsComplexTestMode";
        internal const string TicketCountVisible = "TicketCountVisible";
        internal const string ProgAboutTooltip = "ProgAboutTooltip";
        internal const string ProgUpdateAvailable = "ProgUpdateAvailable";
        internal const string IsTickets = "IsTickets";
        internal const string IsComplexTickets = "IsComplexTickets";
        internal const string IsZachets = "IsZachets";
        internal const string IsComplexTest = "IsComplexTest";
        internal const string IsInternalExam = "IsInternalExam";
        internal const string IsRepeatExam = "IsRepeatExam";
        /// <summary>An empty name tells the bindings that every property has changed.</summary>
        internal const string AllProperties = "";

        internal const string ProgVersion = "\n";
        internal const string UpdateAvailable = "\nДоступно обновление. ";
        internal const string DetailsHere = "\nПодробнее: Ctrl+F1";
        internal const string CategoryDefenitionError = "Не удалось определить категорию из настроек";
        internal const string ComplexExamtheme = "Комплексный экзамен";
        internal const string ComplexExamthemeLocal = "Итоговый экзамен";
        internal const string GoToSmartComponentView = "SmartInstructor.exe";
        internal const string FavorityCategoryId = "FavorityCategoryId";

        internal const string Итоговые = "Итоговые";
        internal const string ВнутреннийЭкзамен = "ВнутреннийЭкзамен";
        internal const string ПовторныйЭкзамен = "ПовторныйЭкзамен";
    }

    /// <summary>Texts of the waiting and summary screens.</summary>
    internal static class TextResource
    {
        internal const string StartTicketHint = "Нажмите «Приступить к работе» или Enter";
        internal const string ViewSummaryResultManual = "Esc - вернуться к результатам";
        /// <summary>{0} is the theme, {1} the ticket number.</summary>
        internal const string ViewWaitingForUserTopicNameFormat = "{0}. Билет № {1}";
        internal const string ViewWaitingForUserExamWarningPrefix = "Внимание! ";
        internal const string ViewWaitingForUserExamWarning = "Это экзамен. ";
        internal const string ViewFromThematicExamWaitingForUserExamWarning = "Это тематический экзамен. ";
        internal const string ViewWaitingForUserExamWarningManual = "Подсказки и комментарии во время экзамена недоступны.";
    }

    /// <summary>Parts of the theme titles built by ThemeNameConverter.</summary>
    internal static class MessageText
    {
        internal const string TestingGroups = ". Группы вопросов";
        internal const string Ticket = ". Билет";
        /// <summary>{0} is the number of tickets.</summary>
        internal const string TotalTickets = " (всего билетов: {0})";
        internal const string PrefixForThemeName = "Повтор: ";
        /// <summary>{0} is the theme, {1} the number of the previous ticket.</summary>
        internal const string ThemeNameWithPreviousTicket = "{0} (предыдущий билет № {1})";
    }

    internal static class BaseControllerRes
    {
        internal const string BaseController_InitController_This_controller_was_already_initialized = "This controller was already initialized";
    }

    internal static class SpecialsStrings
    {
        /// <summary>Lowercase, because theme names are lowercased before the comparison.</summary>
        internal const string TicketWord = "билет";
    }

    internal static class DisciplineNames
    {
        internal const string Synopsis = "Synopsis";
    }

    /// <summary>Exam themes the waiting screen warns about, by theme id.</summary>
    internal enum TypeThemes
    {
        /// <summary>The first exam id of TestingTypeComm.IsExam.</summary>
        Exam = 9,
        /// <summary>No theme id for it exists in the project, so it matches no theme.</summary>
        ThematicExam = -1
    }
}

namespace TestingComponent.Controllers
{
    /// <summary>The "all themes" entry of the short menu.</summary>
    internal static class Theme
    {
        internal const string AllThemeNames = "Все темы";
        internal const string AllThemesTag = "AllThemes";
    }
}
