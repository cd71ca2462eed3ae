/*
 * Fills a test session with tickets when the workflow starts and records each ticket as it ends.
 * Initialize resolves a random starting ticket when asked, chooses how a question is drawn from
 * each group, gets the question ids and splits them into tickets with CreateTickets, which
 * TestSessionTracker also calls for its batches. HasPendingWork stays true until every ticket has
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Questions.Cache;
using CategoryPicks;
using CommunicationsClasses.Contracts;
using IndexedThemes;
using QuestionCaching;
using Questions;
using RandomPicks;
using ResultGrouping;
using Search;
using TestEngine.StateMapping;
using ThemeLoading;
using ThemeSelection;
using TicketSessions;
using StudentTesting;
using Workflow;

namespace Requests
{
    internal class RequestHandler : IWorkflowStep
    {
        private QuestionDataCache questionCache;

        private readonly TestSession session;

        public RequestHandler(QuestionDataCache cache, TestSession session)
        {
            questionCache = cache;
            this.session = session;
        }

        private TicketStateMapper mapper;

        private TicketStateMapper Mapper => mapper ?? (mapper = new TicketStateMapper(questionCache));

        public void Initialize()
        {
            var type = session.Theme;
            if (type.StartFromTicket == CommunicationsClasses.Others.GlobalSettings.RandomTicket)
            {
                // One is added because ticket numbers start at 1; Category.Single throws unless
                // the type has exactly one category.
                type.StartFromTicket = CommunicationsClasses.Others.Randomize.Next(type.GetMaxTicketNumber(type.Category.Single())) + 1;
            }
            // Smart and difficult tickets choose from each group using the student's saved
            // progress in the first category; all other types choose at random.
            var picker = type.LessonType == LessonTypes.SmartTicket || type.LessonType == LessonTypes.DifficultTicket
                ? new ResultsByGroup(Mapper.GetStudentProgress(session.StudentTestId.Student.id, type.Category.FirstOrDefault()), type.ExternalThemes)
                : (IIndexSearch)new RandomPicker();
            foreach (var ticket in CreateTickets(type, GetQuestionIds(type, picker), questionCache.QuestionsCache, picker))
            {
                session.AddTicket(ticket);
            }
        }

        public bool HasPendingWork()
        {
            return session.Tickets.Any(t => !t.IsEnded);
        }

        /// <summary>
        /// Records the ticket that just ended.
        /// </summary>
        public void Complete()
        {
            // Only the current ticket is saved, so this must run while CurrentTicket is still the
            // ticket that just ended.
            Mapper.SaveLesson(session.StudentTestId.Student.id, session.Theme, new List<TicketState> { session.CurrentTicket.TicketState });
        }

        /// <summary>
        /// A fixed ticket's or a retest's own questions; an exam's from its themes; one theme's
        /// by category position; otherwise all questions of the external themes or of the type.
        /// </summary>
        private static List<int> GetQuestionIds(TestingTypeComm type, IIndexSearch picker)
        {
            // Enough questions for every ticket up to the last one asked for: 20 per ticket, 2
            // tickets, starting at ticket 3 gives 20 * (2 + 2) = 80. Negative settings count as 0,
            // and the ticket count as at least 1.
            int size = Math.Max(type.questionsPerTicketCount, 0) * (Math.Max(type.ticketsCount, 1) + Math.Max(type.StartFromTicket - 1, 0));
            // The checks run in this order, so a fixed ticket wins over a retest list, and neither
            // of them uses size.
            if (type.Ticket != null)
            {
                return type.Ticket.QuestionIds;
            }
            if (type.QuestionsToRetest != null)
            {
                return type.QuestionsToRetest;
            }
            if ((type.isExam || type.IsHomeExam) && type.ExternalThemes != null)
            {
                return new ThemeIdLoader(type, type.ExternalThemes, size).GetIdentifiers();
            }
            if (type.ExternalThemes != null && type.ExternalThemes.Count == 1 && type.Category.Count == 1)
            {
                return new CategoryPickSelection(type, type.ExternalThemes, size, picker).GetIdentifiers();
            }
            if (type.ExternalThemes != null && type.ExternalThemes.Count > 0)
            {
                return new ThemeIdCollector(type).GetIdentifiers();
            }
            return new IndexedThemeList(new List<int> { type.id }, type.Category.Single()).GetIdentifiers();
        }

        /// <summary>
        /// Splits the questions into tickets of questionsPerTicketCount groups, one question per
        /// group (each question its own group with IgnoreQuestionGroups), starting at ticket number
        /// StartFromTicket (0: the first). A fixed ticket or asOneTicket gives one ticket of all questions.
        /// </summary>
        internal static List<TicketSession> CreateTickets(TestingTypeComm type, List<int> ids, QuestionCache cache, IIndexSearch picker)
        {
            bool single = type.Ticket != null || type.asOneTicket;
            // With a single ticket or IgnoreQuestionGroups each id is its own group; otherwise ids
            // whose questions share a groupId form one group, in the order each group is first
            // seen.
            var groups = single || type.IgnoreQuestionGroups
                ? ids.Select(id => new List<int> { id }).ToList()
                : ids.GroupBy(id => cache.GetQuestion(id).groupId).Select(g => g.ToList()).ToList();
            int perTicket = single || type.questionsPerTicketCount <= 0 ? groups.Count : type.questionsPerTicketCount;
            // Without a fixed count the number of tickets is rounded up: 45 groups at 20 per
            // ticket give (45 + 19) / 20 = 3.
            int count = single ? 1 : type.ticketsCount > 0 ? type.ticketsCount : (groups.Count + perTicket - 1) / perTicket;
            int first = Math.Max(type.StartFromTicket - 1, 0);
            var tickets = new List<TicketSession>();
            for (int t = 0; t < count && groups.Count > 0; t++)
            {
                // Indices start at the ticket's offset and wrap around the group count: with 45
                // groups, 20 per ticket and an offset of 40, the groups taken are 40 to 44 and
                // then 0 to 14. With fewer groups than perTicket, each group is taken once.
                var questions = Enumerable.Range((first + t) * perTicket, Math.Min(perTicket, groups.Count))
                    .Select(i => groups[i % groups.Count])
                    .Select(group => new QuestionItem(cache.GetQuestion(group[picker.FindIndex(t, group)]), true))
                    .ToList();
                string number = type.Ticket != null ? type.Ticket.Number.ToString() : (first + t + 1).ToString();
                tickets.Add(new TicketSession(number, questions, TimeSpan.FromMinutes(type.testDuration), type.maxErrorPerTicketCount) { ContinueOnError = type.continueOnError });
            }
            return tickets;
        }
    }
}
