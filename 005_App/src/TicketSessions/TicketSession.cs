/*
 * Tracks one ticket of a test: its questions, which one is current, the answers recorded by
 * question id, the clock and a one-shot timer, and a TicketState copy of all of this for callers.
 * The expected flow is construction, then Start, moves with FindQuestion and SetCurrentQuestion,
 * answers through SetAnswer until IsDone, and finally End. When a time limit is set, the timer
 * raises TimeEnded on a thread-pool thread; End disarms it.
 */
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

        /// <summary>
        /// The caller's list is kept, not copied, and the constructor writes each item's position
        /// into its state.
        /// </summary>
        List<QuestionItem> _questions;

        /// <summary>
        /// Created with no due time, so it cannot fire until Start arms it.
        /// </summary>
        readonly System.Threading.Timer _timer;

        /// <summary>
        /// DateTime.MinValue means not started, which IsStarted tests.
        /// </summary>
        DateTime _startTime;

        /// <summary>
        /// Stays at its default of MinValue until End, which IsEnded relies on.
        /// </summary>
        DateTime _endTime;

        /// <summary>
        /// IsFailed needs strictly more mistakes than this, so a value of 2 still allows two.
        /// </summary>
        int _maxWrongAnswers;

        int _currentQuestionInd;

        /// <summary>
        /// Keyed by question id, not index; the presence of a key is what marks a question as
        /// answered.
        /// </summary>
        readonly SerializableDictionary<int, QuestionStates> _questionsStates;

        readonly TicketState _ticketState;

        /// <summary>
        /// Read only by IsDone, so failing still ends the ticket unless this is set.
        /// </summary>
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
        public TicketSession(string ticketNumber, List<QuestionItem> questions, TimeSpan duration, int maxWrongAnswers)
        {
            _ticketState = new TicketState {TicketNumber = ticketNumber};
            _ticketState.DefaultTime = duration;
            _maxWrongAnswers = maxWrongAnswers;

            // Sized to the question count, then filled in order with each item's QuestionState.
            _ticketState.QuestionsState = new QuestionStateComm[questions.Count].ToList();

            for (int i = 0; i < questions.Count; i++)
			{
                _ticketState.QuestionsState[i] = questions[i].QuestionState;
			}

            _questions = questions;

            for (int i = 0; i < questions.Count; i++)
            {
                // Gives each state its position in the list.
                _questions[i].QuestionState.Index = i;
            }

            _startTime = DateTime.MinValue;
            _questionsStates = new SerializableDictionary<int, QuestionStates>();
            // With no subscriber, the null-conditional call makes the timer do nothing.
            _timer = new System.Threading.Timer(state => TimeEnded?.Invoke(this, EventArgs.Empty));
        }

        public event EventHandler TimeEnded;

        public bool ContinueOnError
        {
            get { return _continueOnError; }
            set { _continueOnError = value; }
        }

        public TicketState TicketState => _ticketState;

        public QuestionItem CurrentQuestion => _questions[_currentQuestionInd];

        /// <summary>
        /// Counts only recorded answers; unanswered questions are not mistakes.
        /// </summary>
        public int WrongAnswers => _questionsStates.Values.Count(s => s == QuestionStates.Mistaken);

        /// <summary>
        /// More wrong answers than the ticket allows.
        /// </summary>
        public bool IsFailed => WrongAnswers > _maxWrongAnswers;

        /// <summary>
        /// Answers are keyed by id, so this holds only when every listed question has a distinct id
        /// and all have been answered.
        /// </summary>
        public bool AllAnswered => _questionsStates.Count == _questions.Count;

        public bool IsStarted => _startTime != DateTime.MinValue;

        public bool IsEnded => _endTime != DateTime.MinValue;

        /// <summary>
        /// Starts the clock (once) and, with a time limit, the timer that raises TimeEnded.
        /// </summary>
        public void Start()
        {
            // Calling again does not restart the clock or the timer.
            if (!IsStarted)
            {
                _startTime = DateTime.Now;
                _ticketState.StartTime = _startTime;
                _ticketState.State = TestStates.Started;
                // A zero duration means no time limit.
                if (_ticketState.DefaultTime != TimeSpan.Zero)
                {
                    // An infinite period makes the timer fire once.
                    _timer.Change(_ticketState.DefaultTime, Timeout.InfiniteTimeSpan);
                }
            }
            // Runs on every call, so a repeated Start reapplies the Current mark and refreshes
            // TicketState.CurrentQuestion.
            SetCurrentQuestion(_currentQuestionInd);
        }

        public void UpdateSpentTime()
        {
            if (IsStarted && !IsEnded)
            {
                // Frozen after End, because IsEnded then blocks the update.
                _ticketState.SpentTime = DateTime.Now - _startTime;
            }
        }

        /// <summary>
        /// Index of the question asked for: an index, or GlobalSettings' next, previous, next
        /// unanswered (the current one counts) and previous unanswered.
        /// </summary>
        public int FindQuestion(int request)
        {
            int count = _questions.Count;
            // A question counts as unanswered when its id has no recorded answer.
            Func<int, bool> unanswered = i => !_questionsStates.ContainsKey(_questions[i].Question.id);
            switch (request)
            {
                case CommunicationsClasses.Others.GlobalSettings.NextQuestion:
                    // Clamped at the ends, so with 5 questions and current 4 the result stays 4.
                    return Math.Min(_currentQuestionInd + 1, count - 1);
                case CommunicationsClasses.Others.GlobalSettings.PrevQuestion:
                    return Math.Max(_currentQuestionInd - 1, 0);
                case CommunicationsClasses.Others.GlobalSettings.NextUnansweredQuestion:
                    // Scans forward from the current question and wraps around; with 4 questions
                    // and current 2 the order is 2, 3, 0, 1, and if all are answered the current
                    // index is returned.
                    return Enumerable.Range(0, count).Select(i => (_currentQuestionInd + i) % count).Where(unanswered).DefaultIfEmpty(_currentQuestionInd).First();
                case CommunicationsClasses.Others.GlobalSettings.PrevUnansweredQuestion:
                    // Scans backward and wraps, ending on the current question itself; with 4
                    // questions and current 2 the order is 1, 0, 3, 2.
                    return Enumerable.Range(1, count).Select(i => (_currentQuestionInd - i + count) % count).Where(unanswered).DefaultIfEmpty(_currentQuestionInd).First();
                default:
                    // Any other value is returned unchanged as an index, without a range check.
                    return request;
            }
        }

        public void SetCurrentQuestion(int index)
        {
            // The flag comes off the old question first, so only one question carries it.
            CurrentQuestion.QuestionState.State &= ~QuestionStates.Current;
            CurrentQuestionInd = index;
            CurrentQuestion.QuestionState.State |= QuestionStates.Current;
            _ticketState.CurrentQuestionIndex = index;
            // Keeps TicketState in step with the new current question.
            _ticketState.CurrentQuestion = CurrentQuestion.GetOrderedQuestion();
        }

        /// <summary>
        /// Records the answer to the current question; false when it was already answered. The
        /// first answer counts.
        /// </summary>
        public bool SetAnswer(int answerId, bool isRight)
        {
            var question = CurrentQuestion;
            // A second answer to the same question changes nothing.
            if (_questionsStates.ContainsKey(question.Question.id))
            {
                return false;
            }
            var result = isRight ? QuestionStates.Correct : QuestionStates.Mistaken;
            _questionsStates[question.Question.id] = result;
            question.QuestionState.StudentAnswerIDs.Add(answerId);
            // The answer's position in SortOrder, which Array.IndexOf gives as -1 if the id is
            // absent.
            question.QuestionState.StudentAnswerIndexes.Add(Array.IndexOf(question.QuestionState.SortOrder, answerId));
            // Replaces the whole state, so only the result and the Current flag remain.
            question.QuestionState.State = result | QuestionStates.Current;
            return true;
        }

        /// <summary>
        /// Whether the ticket is over: every question answered, or too many errors without
        /// continueOnError.
        /// </summary>
        public bool IsDone => AllAnswered || (IsFailed && !_continueOnError);

        /// <summary>
        /// Stops the clock and clears the current mark. An ended ticket keeps Started and is Finished:
        /// Passed when every question is answered within the error limit, else Failed (errors, time,
        /// stop).
        /// </summary>
        public void End()
        {
            // A second call returns at once.
            if (IsEnded)
            {
                return;
            }
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            // This must run before _endTime is set, because UpdateSpentTime skips once IsEnded is
            // true.
            UpdateSpentTime();
            _endTime = DateTime.Now;
            _ticketState.EndTime = _endTime;
            CurrentQuestion.QuestionState.State &= ~QuestionStates.Current;
            // OR keeps the Started flag; with 10 questions and 9 answered, the result is Failed
            // even with no mistakes.
            _ticketState.State |= TestStates.Finished | (AllAnswered && !IsFailed ? TestStates.Passed : TestStates.Failed);
        }

    }
}
