namespace Configuration
{
    /// <summary>
    /// Both paths are static, so every caller and thread in the AppDomain shares one copy.
    /// </summary>
    public static class ConfigHelper
    {
        private static string configuredPath;
        private static string resolvedPath;

        /// <summary>
        /// The packed resources file named by the appSettings key resourcesFilePath, resolved once;
        /// empty when not set.
        /// </summary>
        public static string GetResourcesFilePath()
        {
            if (configuredPath == null)
            {
                configuredPath = System.Configuration.ConfigurationManager.AppSettings["resourcesFilePath"] ?? "";
                resolvedPath = QuestionCaching.QuestionDataCache.ResolveConfigPath(configuredPath);
            }
            return resolvedPath;
        }
    }
}
