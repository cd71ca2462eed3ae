/*
 * A workflow step that does nothing: Initialize and Complete are empty, and HasPendingWork always
 * returns false.
 */
using Workflow;

namespace Defaults
{
    internal class DefaultHandler : IWorkflowStep
    {
        public DefaultHandler()
        {
        }

        public void Initialize()
        {
        }

        public bool HasPendingWork()
        {
            return false;
        }

        public void Complete()
        {
        }
    }
}
