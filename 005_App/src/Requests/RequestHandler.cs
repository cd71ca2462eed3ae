using QuestionCaching;
using StudentTesting;
using Workflow;

namespace Requests
{
    internal class RequestHandler : IWorkflowStep
    {
        private QuestionDataCache questionCache;

        /// <summary>
        /// Readonly, so this handler stays tied to one session; the cache field can change.
        /// </summary>
        private readonly TestSession session;

        public RequestHandler(QuestionDataCache slot, TestSession student)
        {
            questionCache = slot;
            session = student;
        }
    }
}
