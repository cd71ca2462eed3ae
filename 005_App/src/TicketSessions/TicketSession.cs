using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using Questions;
using System.Threading;


namespace TicketSessions
{
    // manages the state of the test for 1 ticket
    public class TicketSession
    {
        #region Private fields

        List<QuestionItem> _questions;

        readonly System.Threading.Timer _timer;

        DateTime _startTime;

        DateTime _endTime;

        int _maxWrongAnswers;

        int _currentQuestionInd;

        readonly SerializableDictionary<int, QuestionStates> _questionsStates;

        readonly TicketState _ticketState;

        bool _continueOnError;

        #endregion

        public List<QuestionItem> Questions
        {
            get
            {
                return _questions;
            }
            private set
            {
                _questions = value;
            }
        }

        public int CurrentQuestionInd
        {
            get
            {
                return _currentQuestionInd;
            }
            private set
            {
                _currentQuestionInd = value;
            }
        }

        /// <param name="ticketNumber">The number of the ticket</param>
        public TicketSession(string ticketNumber, List<QuestionItem> questions, TimeSpan timeSpan, int maxWrongAnswers)
        {
            _ticketState = new TicketState {TicketNumber = ticketNumber};
            _ticketState.DefaultTime = timeSpan;
            _maxWrongAnswers = maxWrongAnswers;

            // The array gives a list of nulls sized to the question count. The loop below fills
            // every slot, so QuestionsState[i] pairs with question i.
            _ticketState.QuestionsState = new QuestionStateComm[questions.Count].ToList();

            for (int i = 0; i < questions.Count; i++)
			{
                _ticketState.QuestionsState[i] = new QuestionStateComm();
			}

            // The caller's list is stored, not copied, and the loop below writes Index into the
            // caller's QuestionItem objects.
            _questions = questions;

            for (int i = 0; i < questions.Count; i++)
            {
                // Index i ties each question to its QuestionsState slot. An empty list leaves both
                // loops with nothing to do.
                _questions[i].QuestionState.Index = i;
            }

            // DateTime.MinValue means this session has no start time yet.
            _startTime = DateTime.MinValue;
        }

        public event EventHandler TimeEnded;

        public bool ContinueOnError
        {
            get { return _continueOnError; }
            set { _continueOnError = value; }
        }

    }
}
