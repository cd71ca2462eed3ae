/*
 * Declares opening a Stream by path, plus a workflow step's setup, pending-work check and
 * completion.
 */
using System.IO;

namespace Storage
{
    public interface IStreamProvider
    {
        Stream OpenStream(string path);
    }
}

namespace Workflow
{
    interface IWorkflowStep
    {
        void Initialize();
        bool HasPendingWork();
        void Complete();
    }
}
