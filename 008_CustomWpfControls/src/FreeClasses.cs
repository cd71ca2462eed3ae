/*
 * Data and view-model classes for the testing screens. BaseModel and QuestionStateResult raise
 * PropertyChanged so bindings refresh, and BrowserBehavior pushes an HTML string from a binding
 * into a WebBrowser. GroupedQuestionsViewModel builds question buttons grouped by GroupId on its
 * first load, updates their states in place on later loads and turns a button choice into a
 * question index for its callback. NextPrevQuestionViewModel works out the current position and
 * remaining count from a list of question states and offers navigation commands. TestingResult
 * copies test information or lesson history into TicketStateResult and QuestionStateResult objects
 * with pass labels, marks and scores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;

namespace CustomWpfControls
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot make the call fail.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // Takes the name from a member-access lambda: RaisePropertyChanged(() => State) raises
            // "State". A lambda whose body is not a member access makes the cast throw.
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }

    public class BrowserBehavior
    {
        /// <summary>
        /// Attached property Html; every change calls OnHtmlChanged.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty = DependencyProperty.RegisterAttached("Html", typeof(string), typeof(BrowserBehavior), new FrameworkPropertyMetadata(OnHtmlChanged));

        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static string GetHtml(WebBrowser browser)
        {
            return (string)browser.GetValue(HtmlProperty);
        }

        public static void SetHtml(WebBrowser browser, string value)
        {
            browser.SetValue(HtmlProperty, value);
        }

        private static void OnHtmlChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var browser = dependencyObject as WebBrowser;
            var newValue = e.NewValue as string;
            // Targets other than a WebBrowser are ignored.
            if (browser != null)
                browser.NavigateToString(string.IsNullOrEmpty(newValue) ? " " : newValue);
        }
    }

    public class GroupedQuestionsViewModel : BaseModel
    {
        /// <summary>
        /// One question button: its state and Index.
        /// </summary>
        public class QuestionButtonState : BaseModel
        {
            private QuestionStates _state;

            public QuestionButtonState(QuestionStates state, int index)
            {
                _state = state;
                // Index is fixed at construction; only the state changes later.
                Index = index;
            }

            public int Index { get; private set; }

            public QuestionStates state
            {
                get { return _state; }
                set
                {
                    _state = value;
                    // Raises "state" in lower case to match the property name, so bindings must
                    // use that spelling.
                    RaisePropertyChanged("state");
                }
            }
        }

        private StudentTestInformation _source;
        private Action<int> _questionSelected;
        /// <summary>
        /// One SelectableModel per question group, in the order GroupBy first meets each GroupId.
        /// </summary>
        private SelectableList<SelectableModel<QuestionButtonState>> _state;
        public SelectableList<SelectableModel<QuestionButtonState>> State
        {
            get { return _state; }
            private set
            {
                _state = value; 
                RaisePropertyChanged("State");
            }
        }

        /// <summary>
        /// Maps a question ID to its button, so later LoadFrom calls can update states without
        /// rebuilding the buttons.
        /// </summary>
        private Dictionary<int, QuestionButtonState> _idToStateMap = new Dictionary<int, QuestionButtonState>();
        /// <summary>
        /// Maps a button back to its question Index. BaseModel does not override Equals, so buttons
        /// are matched by reference.
        /// </summary>
        private Dictionary<QuestionButtonState, int> _stateToIndexMap = new Dictionary<QuestionButtonState, int>();
        public GroupedQuestionsViewModel(Action<int> questionSelected)
        {
            _questionSelected = questionSelected;
        }

        public void LoadFrom(StudentTestInformation testInfo)
        {
            // Exactly one ticket is accepted; zero or several throw.
            if (testInfo.TicketsState.Length != 1)
                throw new ArgumentException("Can be only one ticket");

            // Buttons are built only on the first load. Later loads reuse them, so each later
            // question ID must have been present on the first load, or the lookup below throws
            // KeyNotFoundException.
            if (State == null)
            {
                // Questions with GroupIds 1, 1, 2 give two models: the first holds two buttons in
                // source order, the second holds one.
                State = new SelectableList<SelectableModel<QuestionButtonState>>(
                    testInfo.TicketsState[0].QuestionsState.GroupBy(qs => qs.GroupId)
                        .Select(qr =>
                        {
                            var sm = new SelectableModel<QuestionButtonState>();
                            sm.Load(qr.Select(q =>
                            {
                                var qb = new QuestionButtonState(q.State, q.Index);
                                _idToStateMap[q.ID] = qb;
                                _stateToIndexMap[qb] = q.Index;
                                return qb;
                            }));
                            // Every group reports a chosen button to the same handler.
                            sm.UserSelectedItem = UserSelectedItem;
                            return sm;
                        })
                    );
            }
            foreach (var question in testInfo.TicketsState[0].QuestionsState)
            {
                // Setting state raises "state", so bound buttons refresh without the lists being
                // rebuilt.
                _idToStateMap[question.ID].state = question.State;
            }

            _source = testInfo;
        }

        private void UserSelectedItem(QuestionButtonState question)
        {
            // Turns the chosen button into its question Index and passes it to the callback given
            // to the constructor.
            _questionSelected(_stateToIndexMap[question]);
        }
    }

    public class NextPrevQuestionViewModel : BaseModel
    {
        private int _currentIndex;
        private int _maxIndex;
        private int _leftCount;

        public NextPrevQuestionViewModel(Action<int> loadQuestion)
        {
            // Each command only passes one of the GlobalSettings navigation values to
            // loadQuestion; the callback decides what that value means.
            NextCommand = new RelayCommand(() =>
            {
                loadQuestion(GlobalSettings.NextQuestion);
            });

            PrevCommand = new RelayCommand(() =>
            {
                loadQuestion(GlobalSettings.PrevQuestion);
            });

            NextUnansweredCommand = new RelayCommand(() =>
            {
                loadQuestion(GlobalSettings.NextUnansweredQuestion);
            });

            PrevUnansweredCommand = new RelayCommand(() =>
            {
                loadQuestion(GlobalSettings.PrevUnansweredQuestion);
            });
        }

        public void UpdateState(List<QuestionStateComm> newState)
        {
            if (newState != null)
            {
                // left counts answered questions that are not current; the current question counts
                // as remaining even when answered.
                int left = 0;
                for (int i = 0; i < newState.Count; i++)
                {
                    if (
                        ((newState[i].State & QuestionStates.Current) == QuestionStates.Current))
                    {
                        // CurrentIndex is 1-based. If several items carry Current the last one
                        // wins; if none does, the old value stays.
                        CurrentIndex = (i + 1);
                    }


                    if (((newState[i].State & QuestionStates.Correct) == QuestionStates.Correct) ||
                        ((newState[i].State & QuestionStates.Mistaken) == QuestionStates.Mistaken))
                    {
                        if ((newState[i].State & QuestionStates.Current) != QuestionStates.Current)
                            left++;
                    }
                }

                // Example: five questions, Q1 Correct, Q2 Mistaken, Q3 Current and Correct, Q4 and
                // Q5 unanswered give left = 2, so LeftCount = 3, MaxIndex = 5 and CurrentIndex =
                // 3. CurrentIndex is set during the loop, before MaxIndex, so listeners briefly
                // see the new position with the old maximum.
                LeftCount = newState.Count - left;
                MaxIndex = newState.Count;
            }
            else
            {
                // A null list sets all three values to -1.
                CurrentIndex = -1;
                MaxIndex = -1;
                LeftCount = -1;
            }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                _currentIndex = value;
                RaisePropertyChanged("CurrentIndex");
            }
        }

        public int MaxIndex
        {
            get { return _maxIndex; }
            set
            {
                _maxIndex = value;
                RaisePropertyChanged("MaxIndex");
            }
        }

        public int LeftCount
        {
            get { return _leftCount; }
            set
            {
                _leftCount = value;
                RaisePropertyChanged("LeftCount");
            }
        }

        public ICommand NextCommand { get; set; }

        public ICommand PrevCommand { get; set; }

        public ICommand NextUnansweredCommand { get; set; }

        public ICommand PrevUnansweredCommand { get; set; }
    }

    public class TestingResult
    {
        public DateTime Date { get; set; }

        public int Mark { get; set; }

        public string IsPass { get; set; }

        public List<TicketStateResult> Tickets { get; set; }

        /// <summary>
        /// Three outcomes: started but not finished gives the in-progress label, mark 0 and the
        /// current time as the date; otherwise Passed gives the passed label with the score and
        /// mark 2; anything else, including a test never started, gives the failed label and mark
        /// 1.
        /// </summary>
        public static TestingResult CreateModel(StudentTestInformation info)
        {
            string score = GetScore(info.TicketsState);

            string isPass = "";
            int markValue = 0;
            DateTime finishDate = info.FinishDate;
            // Checked before Passed, so a test in progress never shows as passed even if its
            // Passed flag is set.
            if (info.State.HasFlag(TestStates.Started)
                && !info.State.HasFlag(TestStates.Finished))
            {
                isPass = "Тестируется";
                finishDate = DateTime.Now;
            }
            else if (info.State.HasFlag(TestStates.Passed))
            {
                isPass = "Сдан – " + score;
                markValue = 2;
            }
            else
            {
                // The no-break space U+00A0 keeps the two words of the label on one line.
                isPass = "Не" + "\u00A0" + "сдан";
                markValue = 1;
            }

            return new TestingResult()
            {
                Tickets = CreateTicketsModel(info.TicketsState.ToArray()),
                IsPass = isPass,
                Mark = markValue,
                Date = finishDate
            };
        }

        /// <summary>
        /// History already holds its mark and date; only the label and the ticket models are
        /// derived here.
        /// </summary>
        public static TestingResult CreateModel(LessonHistory history)
        {
            string score = GetScore(history.Tickets);

            return new TestingResult()
            {
                Tickets = CreateTicketsModel(history.Tickets.ToArray()),
                IsPass = history.IsPass ? "Сдан – " + score : "Не" + "\u00A0" + "сдан",
                Mark = history.Mark,
                Date = history.Date
            };
        }

        /// <summary>
        /// Averages the tickets' Score values to one decimal place, so scores 4 and 5 give "4.5"
        /// with the current culture's decimal separator. An average that formats as zero gives an
        /// empty string.
        /// </summary>
        public static string GetScore(IEnumerable<TicketState> tickets)
        {
            // Null or empty input gives an empty score rather than an error from Average.
            if (tickets == null || !tickets.Any())
                return "";

            string score = tickets.Average(t => t.Score).ToString("0.0");
            // Formatting zero with the same pattern and culture makes this match whether the
            // culture writes "0.0" or "0,0".
            if (score == 0m.ToString("0.0"))
                score = "";

            return score;
        }

        private static List<TicketStateResult> CreateTicketsModel(TicketState[] states)
        {
            var result = new List<TicketStateResult>();
            // Null input gives an empty list, not null.
            if (states == null)
                return result;

            foreach (var ticket in states)
            {
                TicketStateResult ticketModel = new TicketStateResult();
                ticketModel.CurrentQuestionIndex = ticket.CurrentQuestionIndex;

                ticketModel.SpentTime = ticket.SpentTime;
                ticketModel.DefaultTime = ticket.DefaultTime;
                ticketModel.State = ticket.State;
                ticketModel.TicketNumber = ticket.TicketNumber;

                ticketModel.QuestionsState =
                    new List<QuestionStateResult>();

                // Counted by flag bit, so a question flagged both Correct and Mistaken is counted
                // in both totals.
                ticketModel.CorrectCount = ticket.QuestionsState.Count(n =>
                    (n.State & QuestionStates.Correct) > 0);
                ticketModel.MistakeCount = ticket.QuestionsState.Count(n =>
                    (n.State & QuestionStates.Mistaken) > 0);

                foreach (var question in ticket.QuestionsState)
                {
                    QuestionStateResult qm = new QuestionStateResult();
                    qm.CorrectAnswerID = question.CorrectAnswerID;
                    qm.CorrectAnswerIndex = question.CorrectAnswerIndex;
                    qm.ID = question.ID;
                    qm.GroupId = question.GroupId;
                    qm.Index = question.Index;
                    qm.State = question.State;
                    qm.StudentAnswerIDs = question.StudentAnswerIDs;
                    qm.StudentAnswerIndex = 
                        question.StudentAnswerIndexes.IsNullOrEmpty() ? -1 : question.StudentAnswerIndexes[0];
                    qm.SortOrder = question.SortOrder;
                    ticketModel.QuestionsState.Add(qm);
                }

                result.Add(ticketModel);
            }

            return result;
        }
    }

    /// <summary>
    /// Adds UI-only flags with change notification to the question data it inherits.
    /// </summary>
    public class QuestionStateResult : QuestionStateComm, INotifyPropertyChanged
    {
        private bool _isSelectedFromUI;
        private bool _showPopup;

        public bool IsSelectedFromUI
        {
            get { return _isSelectedFromUI; }
            set
            {
                _isSelectedFromUI = value;
                RaisePropertyChanged("IsSelectedFromUI");
            }
        }

        public int StudentAnswerIndex { get; set; }
        public bool ShowPopup
        {
            get { return _showPopup; }
            set
            {
                _showPopup = value;
                RaisePropertyChanged("ShowPopup");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool Equals(QuestionStateResult other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equal when QuestionStateComm's Equals agrees and IsSelectedFromUI matches; ShowPopup
            // and StudentAnswerIndex are not compared.
            return base.Equals(other) && other._isSelectedFromUI.Equals(_isSelectedFromUI);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Equals(obj as QuestionStateResult);
        }

        public override int GetHashCode()
        {
            // IsSelectedFromUI is part of the hash and can change, so an instance used as a
            // dictionary key or set member cannot be found after that flag flips.
            return base.GetHashCode()*397 ^ _isSelectedFromUI.GetHashCode();
        }
    }

    public class TicketStateResult
    {
        public TestStates State { get; set; }

        public List<QuestionStateResult> QuestionsState { get; set; }

        public TimeSpan SpentTime { get; set; }

        public TimeSpan DefaultTime { get; set; }

        public int CurrentQuestionIndex { get; set; }

        public string TicketNumber { get; set; }

        public int CorrectCount { get; set; }

        public int MistakeCount { get; set; }

        public bool IsTimeIsUp
        {
            // A zero DefaultTime never reports time up. With DefaultTime 20 minutes, SpentTime 20
            // minutes gives true and 19 minutes gives false.
            get { return SpentTime >= DefaultTime && DefaultTime != TimeSpan.Zero; }
        }
    }
}
