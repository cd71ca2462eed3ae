/*
 * Provides streams for plain files in the data folder: OpenStream joins the given relative path to
 * the data folder and opens the file read-only, and constructing the object only writes a log
 * line.
 */
using App.Questions.Cache;
using CommunicationsClasses.Others;
using Storage;

namespace Startup
{
    public class AppStartup : IStreamProvider
    {
        public AppStartup()
        {
            Log.WriteInfo(StringResources.DecodeStringAt5702Len48());
        }

        /// <summary>
        /// Opens a plain file from the data folder.
        /// </summary>
        public System.IO.Stream OpenStream(string path)
        {
            return System.IO.File.OpenRead(System.IO.Path.Combine(GlobalSettings.GetDataFolder(), path));
        }
    }
}
