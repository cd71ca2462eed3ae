using App.Questions.Cache;
using CommunicationsClasses.Others;
using Storage;

namespace Startup
{
    public class AppStartup : IStreamProvider
    {
        public AppStartup()
        {
            // Writes one info entry each time an instance is constructed.
            Log.WriteInfo(StringResources.DecodeStringAt5702Len48());
        }
    }
}
