namespace StudentTesting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;

    using QuestionCaching;
    using Questions;
    using TestEngine.StateMapping;
    using TicketSessions;
    using Workflow;

    public partial class TestSession
    {
        private readonly object syncRoot = new object();

        /// <summary>
        /// Raised when the state changed by itself (a ticket's time ran out).
        /// </summary>
        public event Action update;

        public StudentTestId StudentTestId
        {
            get { return TestInformation.StudentTestId; }
            private set { TestInformation.StudentTestId = value; }
        }

        internal TicketSession CurrentTicket => Tickets[TestInformation.CurrentTicketIndex];

        private QuestionItem CurrentQuestion => CurrentTicket.CurrentQuestion;

        private TestStates State
        {
            get { return currentTestState; }
            set { currentTestState = value; TestInformation.State = value; }
        }

        private bool TooManyErrors => overallTestProgress.Values.Count(s => s == QuestionStates.Mistaken) > Theme.maxErrorCount;

        public StudentTestId GetStudentTestId()
        {
            return StudentTestId;
        }

        /// <summary>
        /// Builds the tickets of a testing type (training goes batch by batch) and starts.
        /// </summary>
        public void StartTestPractice(TestingTypeComm theme)
        {
            lock (syncRoot)
            {
                Tickets.ForEach(t => t.End());
                Tickets.Clear();
                Theme = theme;
                TestInformation.Theme = theme;
                TestInformation.TicketsState = new TicketState[0];
                overallTestProgress.Clear();
                TestInformation.AllQuestionsState.Clear();
                TestInformation.QuestionsInGroup.Clear();
                ticketsCreator = theme.IsTraining && theme.QuestionsToRetest == null && theme.Ticket == null
                    ? (IWorkflowStep)new Sessions.TestSessionTracker(QuestionDataCache.Instance, this)
                    : new Requests.RequestHandler(QuestionDataCache.Instance, this);
                ticketsCreator.Initialize();
                BeginTickets();
            }
        }

        internal void AddTicket(TicketSession ticket)
        {
            Tickets.Add(ticket);
            ticket.TimeEnded += OnTicketTimeEnded;
            foreach (var question in ticket.Questions)
            {
                overallTestProgress[question.Question.id] = QuestionStates.UnAnswered;
                TestInformation.AllQuestionsState[question.Question.id] = QuestionStates.UnAnswered;
                TestInformation.QuestionsInGroup[question.Question.groupId] = QuestionStates.UnAnswered;
            }
            TestInformation.TicketsState = Tickets.Select(t => t.TicketState).ToArray();
        }

        /// <summary>
        /// Training, and tests that skip the start screen, begin at once; others wait for the
        /// first ticket's start.
        /// </summary>
        internal void BeginTickets()
        {
            TestInformation.CurrentTicketIndex = 0;
            State = TestStates.Initialized | (Theme.IsTraining ? TestStates.Practice : 0);
            if (Theme.IsTraining || Theme.NotShowStartNewTicket)
            {
                StartNewTicket(0);
            }
            else
            {
                State |= TestStates.WaitingForTicketStart;
            }
        }

        public void StartNewTicket(int index)
        {
            lock (syncRoot)
            {
                if (index == GlobalSettings.CurrentTicket)
                {
                    index = TestInformation.CurrentTicketIndex;
                }
                else if (index == GlobalSettings.RandomTicket)
                {
                    var open = Enumerable.Range(0, Tickets.Count).Where(i => !Tickets[i].IsEnded).ToList();
                    index = open[Randomize.Next(open.Count)];
                }
                TestInformation.CurrentTicketIndex = index;
                Tickets[index].Start();
                State = (State & ~TestStates.WaitingForTicketStart) | TestStates.Started;
            }
        }

        public StudentTestState GetQuestionForStudent(int question)
        {
            lock (syncRoot)
            {
                CurrentTicket.SetCurrentQuestion(CurrentTicket.FindQuestion(question));
                return new StudentTestState { TestInformation = TestInformation, Controller = ControllerType.Local };
            }
        }

        /// <summary>
        /// Takes the answer to the current question, then ends the ticket when it is done or the
        /// test's error limit is passed.
        /// </summary>
        public StudentTestState SetAnswer(AnswerComm answer)
        {
            lock (syncRoot)
            {
                var ticket = CurrentTicket;
                if (!ticket.IsEnded && ticket.SetAnswer(answer.id, isRightAnswer(answer.id)))
                {
                    var question = CurrentQuestion;
                    var result = question.QuestionState.State & ~QuestionStates.Current;
                    overallTestProgress[question.Question.id] = result;
                    TestInformation.AllQuestionsState[question.Question.id] = result;
                    TestInformation.QuestionsInGroup[question.Question.groupId] = result;
                    if (ticket.IsDone || (TooManyErrors && !Theme.continueOnError))
                    {
                        EndTicket(ticket);
                    }
                }
                return new StudentTestState { TestInformation = TestInformation, Controller = ControllerType.Local };
            }
        }

        private void EndTicket(TicketSession ticket)
        {
            ticket.End();
            ticketsCreator.Complete();
            int next = Tickets.FindIndex(t => !t.IsEnded);
            if (next < 0 || (TooManyErrors && !Theme.continueOnError))
            {
                FinishTest();
            }
            else if (Theme.IsTraining || Theme.NotShowStartNewTicket)
            {
                StartNewTicket(next);
            }
            else
            {
                TestInformation.CurrentTicketIndex = next;
                State = (State & ~TestStates.Started) | TestStates.WaitingForTicketStart;
            }
        }

        private void FinishTest()
        {
            bool passed = Tickets.All(t => t.TicketState.State.HasFlag(TestStates.Passed)) && !TooManyErrors;
            State = (State & TestStates.Practice) | TestStates.Finished | TestStates.LookingThroughResults | (passed ? TestStates.Passed : TestStates.Failed);
            TestInformation.FinishDate = DateTime.Now;
            Finished?.Invoke();
        }

        /// <summary>
        /// false stops the test: the running ticket ends and is recorded, and the results show.
        /// </summary>
        public void SetStarted(bool started)
        {
            lock (syncRoot)
            {
                if (started)
                {
                    State |= TestStates.Started;
                    return;
                }
                if (State.HasFlag(TestStates.Finished) || Tickets.Count == 0)
                {
                    return;
                }
                var running = Tickets.FirstOrDefault(t => t.IsStarted && !t.IsEnded);
                if (running != null)
                {
                    running.End();
                    State &= ~TestStates.Started;
                    ticketsCreator.Complete();
                }
                FinishTest();
            }
        }

        /// <summary>
        /// Brings the running ticket's spent time up to date and ends it when its time is up.
        /// </summary>
        public void UpdateDecisionStatisticForTicket()
        {
            lock (syncRoot)
            {
                if (Tickets.Count == 0 || CurrentTicket.IsEnded)
                {
                    return;
                }
                CurrentTicket.UpdateSpentTime();
                if (CurrentTicket.TicketState.IsTimeIsUp)
                {
                    EndTicket(CurrentTicket);
                }
            }
        }

        private void OnTicketTimeEnded(object sender, EventArgs e)
        {
            lock (syncRoot)
            {
                var ticket = (TicketSession)sender;
                if (ticket.IsEnded)
                {
                    return;
                }
                ticket.UpdateSpentTime();
                EndTicket(ticket);
            }
            TimeExpired?.Invoke();
            update?.Invoke();
        }

        public void ResetTestStatistic(int category, int? chapterId, bool all)
        {
            new TicketStateMapper(QuestionDataCache.Instance).ResetStatistic(StudentTestId.Student.id, category, chapterId, all);
        }
    }
}
