/*
 * Serves streams from a packed archive: the constructor opens a reader on the given file and logs
 * its path, and OpenStream returns the reader's entry for a path.
 */
using App.Questions.Cache;
using CommunicationsClasses.Others;
using Storage;

namespace Resources
{
    public class PackedFileSource : IStreamProvider
    {
        private readonly PackedFilesReader packedReader;

        public PackedFileSource(string filePath)
        {
            packedReader = new PackedFilesReader(filePath);
            Log.WriteInfo(StringResources.DecodeStringAt7200Len56(), new object[]
            {
                filePath
            });
        }

        public System.IO.Stream OpenStream(string path)
        {
            return packedReader.GetFile(path);
        }
    }
}
