using CommunicationsClasses.Contracts;
using QuestionCaching;

namespace TestingComponent.Windows
{
    internal static class FileSystemHelper
    {
        /// <summary>
        /// The category lists of this machine's own data.
        /// </summary>
        public static Directories GetDirectories()
        {
            return QuestionDataCache.GetInstance().GetDirectories();
        }
    }
}
