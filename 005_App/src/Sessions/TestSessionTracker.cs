using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using QuestionCaching;
using StudentTesting;
using System.Collections.Generic;
using TicketSessions;
using Workflow;

namespace Sessions
{
    internal class TestSessionTracker : IWorkflowStep
    {
        private QuestionDataCache questionCache;

        private readonly TestSession session;

        private int processedCount;

        /// <summary>
        /// Not created in the constructor, so it stays null until assigned.
        /// </summary>
        private HashSet<int> processedIds;

        private TicketSession ticketSession;

        /// <summary>
        /// Starts at -1, below any zero-based index.
        /// </summary>
        private int lastIndex = -1;

        public TestSessionTracker(QuestionDataCache slot, TestSession student)
        {
            questionCache = slot;
            session = student;
        }
    }
}
