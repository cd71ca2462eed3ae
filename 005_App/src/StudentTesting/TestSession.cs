/*
 * Holds one student's test session: its theme, its ticket sessions and a map of question states
 * keyed by question id. The constructor sets up empty progress and tickets, sets the state to
 * Initialized and uses a default ticket creator. The private helpers check an answer against the
 * current question and read a question's recorded state.
 */
namespace StudentTesting
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using CommunicationsClasses;
    using CommunicationsClasses.Contracts;

    using Questions;
    using TicketSessions;
    using Workflow;

    using Log = CommunicationsClasses.Others.Log;

    public partial class TestSession
    {
        #region Fields

        public readonly StudentTestInformation TestInformation;

        internal readonly List<TicketSession> Tickets;

        private IWorkflowStep ticketsCreator;

        private int instancesCount;
        private int nextInstancesID;

        private TestStates currentTestState;

        /// <summary>
        /// Question state per question, keyed by the question's id; GetQuestionState reads from
        /// this map by indexing it.
        /// </summary>
        private SerializableDictionary<int, QuestionStates> overallTestProgress;

        public Action Finished;

        public Action TimeExpired;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor for testing from existed Identifier and Options
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="studentTestId">The Identifier.</param>
        public TestSession(TestingTypeComm theme, StudentTestId studentTestId)
        {
            overallTestProgress = new SerializableDictionary<int, CommunicationsClasses.Contracts.QuestionStates>();
            TestInformation = new StudentTestInformation();
            State = TestStates.Initialized;
            ticketsCreator = new Defaults.DefaultHandler();

            StudentTestId = studentTestId;
            // StudentTestId is already set when this check runs, but a null theme throws
            // ArgumentNullException, so the constructor never returns a session without a theme.
            Theme = theme ?? throw new ArgumentNullException(nameof(theme));
            TestInformation.Theme = theme;
            Tickets = new List<TicketSession>();
        }

        #endregion

        #region Properties

        public TestingTypeComm Theme { get; private set; }

        #endregion

        #region Methods

        #region Background

        private bool isRightAnswer(int candidateAnswer)
        {
            // True only when the candidate id equals the id of the current question's correct
            // answer, e.g. candidate 3 against correct answer id 3.
            return candidateAnswer == CurrentQuestion.CorrectAnswer.id;
        }

        private CommunicationsClasses.Contracts.QuestionStates GetQuestionState(QuestionItem question)
        {
            // Indexes the map directly, so the question's id must already have an entry.
            return overallTestProgress[question.Question.id];
        }

        #endregion

        #endregion
    }
}
