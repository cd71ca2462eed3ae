namespace Configuration
{
    /// <summary>
    /// Both paths are static, so every caller and thread in the AppDomain shares one copy.
    /// </summary>
    public static class ConfigHelper
    {
        private static string configuredPath;
        private static string resolvedPath;
    }
}
