/*
 * Runs a training as a series of one-ticket batches over the distinct question ids of the
 * session's themes. Initialize collects the ids and adds the first batch. Each Complete saves the
 * ended ticket's state and, while ids remain and the test state still has the Started flag, adds
 * the next batch. lastIndex and processedCount advance by each batch's size, so HasPendingWork
 * turns false once every id has been put into a ticket.
 */
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using QuestionCaching;
using StudentTesting;
using System.Collections.Generic;
using System.Linq;
using TicketSessions;
using Workflow;

namespace Sessions
{
    internal class TestSessionTracker : IWorkflowStep
    {
        private QuestionDataCache questionCache;

        private readonly TestSession session;

        private int processedCount;

        private HashSet<int> processedIds;

        private TicketSession ticketSession;

        private int lastIndex = -1;

        public TestSessionTracker(QuestionDataCache cache, TestSession session)
        {
            questionCache = cache;
            this.session = session;
        }

        private List<int> questionIds;

        /// <summary>
        /// Takes the question ids of the training's themes and builds the first batch.
        /// </summary>
        public void Initialize()
        {
            // Distinct keeps an id shared by several themes from being asked twice and makes the
            // list's count the total to process.
            questionIds = new ThemeSelection.ThemeIdCollector(session.Theme).GetIdentifiers().Distinct().ToList();
            processedIds = new HashSet<int>();
            AddNextTicket();
        }

        public bool HasPendingWork()
        {
            // Needs Initialize to have run first, since questionIds is null until then.
            return processedCount < questionIds.Count;
        }

        /// <summary>
        /// Records the batch that just ended and, unless the training was stopped, builds the next one
        /// while questions remain.
        /// </summary>
        public void Complete()
        {
            new TestEngine.StateMapping.TicketStateMapper(questionCache).SaveLesson(session.StudentTestId.Student.id, session.Theme,
                new List<TicketState> { session.CurrentTicket.TicketState });
            if (HasPendingWork() && session.TestInformation.State.HasFlag(TestStates.Started))
            {
                AddNextTicket();
            }
        }

        /// <summary>
        /// The next questionsPerTicketCount questions (all when 0) as one ticket.
        /// </summary>
        private void AddNextTicket()
        {
            var type = session.Theme.Clone();
            int size = type.questionsPerTicketCount > 0 ? type.questionsPerTicketCount : questionIds.Count;
            // With 50 ids and 20 per batch, the batches hold 20, 20 and 10 ids, and lastIndex
            // moves from -1 to 19, 39 and then 49.
            var batch = questionIds.Skip(lastIndex + 1).Take(size).ToList();
            lastIndex += batch.Count;
            processedCount += batch.Count;
            processedIds.UnionWith(batch);
            // asOneTicket makes CreateTickets return one ticket holding the whole batch, which
            // Single requires; Single throws if the batch is empty. StartFromTicket numbers that
            // ticket after those already in the session.
            type.asOneTicket = true;
            type.StartFromTicket = session.Tickets.Count + 1;
            ticketSession = Requests.RequestHandler.CreateTickets(type, batch, questionCache.QuestionsCache, new RandomPicks.RandomPicker()).Single();
            session.AddTicket(ticketSession);
        }
    }
}
