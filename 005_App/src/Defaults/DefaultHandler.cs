using Workflow;

namespace Defaults
{
    internal class DefaultHandler : IWorkflowStep
    {
        /// <summary>
        /// Holds no state; construction has no effect.
        /// </summary>
        public DefaultHandler()
        {
        }
    }
}
