namespace Protection
{
    internal static class Strings
    {
        internal static string ApplicationAlreadyRunning { get { return "Программа уже запущена."; } }
        internal static string CommandLinePromptCancel { get { return "Отмена"; } }
        internal static string CommandLinePromptMessage1 { get { return "Выполнить команду активации?"; } }
        internal static string CommandLinePromptMessage2 { get { return "Команда активации выполнена."; } }
        internal static string CommandNotRecognized { get { return "Команда не распознана:"; } }
    }
}
