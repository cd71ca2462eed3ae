/*
 * Builds the results screen shown after a test run and lets the student start whatever follows it.
 * Load reads the finished run from the mediator and picks one of three modes: chapter training
 * (standalone only), plain training, or exam. Each mode fills the bound properties, the message
 * text and the retest flag. The F1 and Return keys, the ShowResults command and the two chapter
 * commands then use the fields Load stored to do one of four things: start a retest of mistaken
 * questions, restart or leave chapter practice, reset chapter statistics, or open the detailed
 * results view. Load must run before any of these, because they depend on the fields it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;
using CommunicationsClasses.Others;
using CustomWpfControls.Message;
using CustomWpfControls.Classes;
using TestingComponent.Properties;

namespace TestingComponent.Controllers
{
    public class ShowResultsController : BaseControllerViewModel
    {
        /// <summary>
        /// The run being shown, taken from the mediator on each Load and read again by the retest
        /// builder.
        /// </summary>
        private StudentTestInformation test;
        /// <summary>
        /// The last ticket in the run that is marked both Started and Finished; Load throws if
        /// there is none.
        /// </summary>
        private TicketState resultTicket;
        /// <summary>
        /// Результаты тестирования
        /// </summary>
        public string ExamResults
        {
            get { return _examResults; }
            set { _examResults = value; OnPropertyChanged("ExamResults"); }
        }
        public ICommand ShowResults { get; set; }

        /// <summary>
        /// Можно ли посмотреть результаты тестирования
        /// </summary>
        public bool IsResultsAvailable
        {
            get { return _isResultsAvailable; }
            set { _isResultsAvailable = value; OnPropertyChanged("IsResultsAvailable"); }
        }

        /// <summary>
        /// Сдано ли тестирование
        /// </summary>
        public bool? IsPassed
        {
            get { return _isPassed; }
            set { _isPassed = value; OnPropertyChanged("IsPassed"); }
        }

        /// <summary>
        /// Отображать ли сообщение
        /// </summary>
        public bool ShowMessage
        {
            get { return _showMessage; }
            set { _showMessage = value; OnPropertyChanged("ShowMessage"); }
        }

        /// <summary>
        /// Сообщение для отображения в результатах
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        /// <summary>
        /// Количсетво ошибок
        /// </summary>
        public int Mistakes
        {
            get { return _mistakes; }
            set { _mistakes = value; OnPropertyChanged("Mistakes"); }
        }

        /// <summary>
        /// Это тренажер вопросов внутри глав
        /// </summary>
        public bool IsChapterTraining
        {
            get { return _isChapterTraining; }
            set { _isChapterTraining = value; OnPropertyChanged("IsChapterTraining"); }
        }

        /// <summary>
        /// Количество вопросов всего, для текущего билета
        /// </summary>
        public int AllQuestions
        {
            get { return _allQuestions; }
            set { _allQuestions = value; OnPropertyChanged("AllQuestions"); }
        }

        /// <summary>
        /// Видно ли изображение в результатах
        /// </summary>
        public bool IsImageVisible
        {
            get { return _isImageVisible; }
            set { _isImageVisible = value; OnPropertyChanged("IsImageVisible"); }
        }

        /// <summary>
        /// Можно ли послать тему еще раз на тестирование
        /// </summary>
        public bool IsRetestAvailable
        {
            get { return _isRetestAvailable; }
            set { _isRetestAvailable = value; OnPropertyChanged("IsRetestAvailable"); }
        }

        /// <summary>
        /// Текст кнопки повторного тестирования
        /// </summary>
        public string RetestText
        {
            get { return _retestText; }
            set { _retestText = value; OnPropertyChanged("RetestText"); }
        }

        /// <summary>
        /// Результаты прохождения главы
        /// </summary>
        public ChapterTrainingResult ChapterTrainingRes
        {
            get { return _chapterTrainingRes; }
            set { _chapterTrainingRes = value; OnPropertyChanged("ChapterTrainingRes"); }
        }

        public ICommand StartTrainingCommand { get; set; }

        public ICommand ResetStatisticCommand { get; set; }

        /// <summary>
        /// Wires the three commands and creates the chapter result object once, so later Loads only
        /// overwrite its fields.
        /// </summary>
        public ShowResultsController()
        {
            ShowResults = new RelayCommand(ShowResultsImp);
            ChapterTrainingRes = new ChapterTrainingResult();
            StartTrainingCommand = new RelayCommand(StartTrainingCommandImp);
            ResetStatisticCommand = new RelayCommand(ResetStatisticCommandImp);
        }

        /// <summary>
        /// Set only in chapter-training mode; StartTrainingCommandImp and ShowResultsImp treat null
        /// as not being in that mode.
        /// </summary>
        private TestingTypeComm chapterTraining;
        /// <summary>
        /// The chapter looked up during chapter training; ResetStatisticCommandImp does nothing
        /// while it is null.
        /// </summary>
        private TestingTypeComm currentChapter;
        /// <summary>
        /// Not cleared by Load, so it survives between visits to this screen and stops the same
        /// result ticket from beeping twice.
        /// </summary>
        private TicketState lastResultTicket;
        private bool _isResultsAvailable;
        private bool? _isPassed;
        private bool _showMessage;
        private string _message;
        private int _mistakes;
        private int _allQuestions;
        private bool _isImageVisible;
        private string _examResults;
        private bool _isRetestAvailable;
        private string _retestText;
        private bool _isChapterTraining;
        private ChapterTrainingResult _chapterTrainingRes;

        public override void Load()
        {
            test = Mediator.NewTestState;
            var theme = test.Theme;

            resultTicket = null;
            // Keeps overwriting on each match, so the last Started-and-Finished ticket wins.
            foreach (var ticket in test.TicketsState)
            {
                if (ticket.State.Has(TestStates.Started) && ticket.State.Has(TestStates.Finished))
                {
                    resultTicket = ticket;
                }
            }
            // Resets the state from any earlier Load, because this controller instance is reused.
            ExamResults = null;
            currentChapter = null;
            chapterTraining = null;

            IsRetestAvailable = false;
            IsChapterTraining = false;

            if (resultTicket == null)
            {
                throw new ArgumentNullException(Resources.ShowResultsController_Load_None_of_StudentTestingInformation_has_passed_tests);
            }

            IsPassed = test.State.Has(TestStates.Passed);
            // The beep sounds only for a non-training theme and only once per result ticket: 5000
            // Hz for 500 ms on a pass, 1000 Hz for 500 ms on a failure.
            if ((!Equals(lastResultTicket, resultTicket)) && !(test.Theme.IsTraining))
            {
                if (IsPassed != null)
                {
                    lastResultTicket = resultTicket;
                    if (IsPassed.Value)
                    {
                        Console.Beep(5000, 500);
                    }
                    else
                    {
                        Console.Beep(1000, 500);
                    }
                }
            }
            // Both counts cover all tickets. Mistakes counts questions flagged Mistaken, and
            // AllQuestions counts questions with at least one student answer.
            Mistakes =
               test.TicketsState.SelectMany(q => q.QuestionsState).Where(q => q.State.Has(QuestionStates.Mistaken)).Count();
            AllQuestions = test.TicketsState.SelectMany(q => q.QuestionsState).Where(q => !q.StudentAnswerIDs.IsNullOrEmpty()).Count();

            // Chapter-training mode needs both this exact theme id and standalone mode; every
            // other theme goes to the training or exam branch.
            if (theme.id == 134 && GlobalSettings.IsStandAlone)
            {
                chapterTraining = theme;
                IsChapterTraining = true;
                int questionFailed = 0;
                int countQuestions = 0;
                try
                {
                    // Takes the first external theme as the chapter id. If the chapter or the
                    // progress data is missing, the exception is logged, and the fields set before
                    // the failure stay as they are. IsRetestAvailable then stays false.
                    var studentProgressInfoComm = CommunicationCtrl.GetStudentProgress();
                    currentChapter = CommunicationCtrl.GetThemesForStudents().First(n => n.id == theme.ExternalThemes.First().id);
                    ChapterTrainingRes.ChapterName = currentChapter.themeName;
                    ChapterTrainingRes.ChapterDescription = currentChapter.themeTag;
                    var chapterQuestionIds = studentProgressInfoComm.GetQuestionIds(currentChapter.UnderlyingObject.Id, StudentSettings.CurrentCategoryId);
                    var questionToResultsMap = studentProgressInfoComm.QuestionToResultsMap;
                    // Counts only the chapter questions that have a stored result. Example: ids 1,
                    // 2 and 3, where 1 passed, 3 failed and 2 has no entry, give countQuestions 2
                    // and questionFailed 1.
                    foreach (var questionId in chapterQuestionIds)

                    {
                        if (questionToResultsMap.ContainsKey(questionId))

                        {
                            countQuestions++;
                            if (!questionToResultsMap[questionId].IsPassed)
                            {
                                questionFailed++;
                            }
                        }
                    }
                    // The first two values describe this run, and the AllCount values describe the
                    // whole chapter history.
                    ChapterTrainingRes.CountQuestions = AllQuestions;
                    ChapterTrainingRes.CountErrors = Mistakes;
                    ChapterTrainingRes.AllCountQuestions = countQuestions;
                    ChapterTrainingRes.AllCountErrors = questionFailed;
                    // A missing progress value counts as 0, and the chapter counts as finished
                    // only at exactly 100 percent.
                    ChapterTrainingRes.PassedPercentage = studentProgressInfoComm.GetProgress(currentChapter.UnderlyingObject.Id, StudentSettings.CurrentCategoryId, (int)LessonTypes.ChapterTraining) ?? 0;
                    ChapterTrainingRes.IsFinished = (ChapterTrainingRes.PassedPercentage == 100);
                    Message = (!ChapterTrainingRes.IsFinished) ? string.Format(Resources.ShowResultsController_Load_Lerning_is__not__finished_for_chapter__TheAreResultsAreNotAwailable, currentChapter.themeName) : Resources.ShowResultsController_Load_ChaperLearnCongratulations;
                    IsRetestAvailable = true;
                }
                catch (Exception e)
                {
                    Log.WriteException(e);
                }
            }
            else if (theme.IsTraining)
            {
                // IsPassed is set to null so the screen shows neither a pass nor a fail, and a
                // text summary is shown instead of the results view.
                IsImageVisible = false;
                IsResultsAvailable = false;
                IsPassed = null;
                var resultTextBuilder = new StringBuilder();
                ShowMessage = true;
                resultTextBuilder.AppendLine(string.Format(Resources.ShowResultsController_Load_Your_are_answered_on__0__questions, AllQuestions));
                // The value shown on this line is the number of questions answered right.
                resultTextBuilder.AppendLine(string.Format(Resources.ShowResultsController_Load_Your_are_answered_on__0__questions_rigth, AllQuestions - Mistakes));
                Message = resultTextBuilder.ToString();
                // A retest is offered only when there was at least one mistake. Example: 10
                // answered with 3 mistakes gives lines for 10 and 7, and a retest is available.
                IsRetestAvailable = Mistakes > 0;
            }
            else
            {
                // Exam mode shows the pass or fail image, and F1 opens the detailed results.
                IsImageVisible = true;
                Message = test.State.Has(TestStates.Passed) ? Resources.ShowResultsController_Load_You_are_passed_the_test_rigth : Resources.ShowResultsController_Load_You_are_not_passed_the_test;
                IsResultsAvailable = true;
                ShowMessage = false;
                var score = CustomWpfControls.TestingResult.GetScore(test.TicketsState);
                // The mark line appears only for a passed test that also has a non-empty score.
                if (test.State.Has(TestStates.Passed) && !(String.IsNullOrEmpty(score)))
                {
                    ExamResults = Resources.ShowResultsController_Load_Your_mark + score;
                }
            }
            // Applies in every mode, and is appended after whatever message the branch set.
            if (resultTicket.IsTimeIsUp)
            {
                Message += Resources.ShowResultsController_Load_Time_is_up;
            }
            if (IsRetestAvailable)
            {
                // A theme that is already a retest gets extra wording on the button. Any other
                // theme uses the bare retest label.
                if (theme.themeName.Contains(TestingTypeComm.RetestStr))
                {
                    RetestText = TestingTypeComm.RetestStr + Resources.ShowResultsController_Load_Start_repeat_test_of_rigth_answered_questions;
                }
                else
                {
                    RetestText = TestingTypeComm.RetestStr;
                }
            }

            // Sets the data context before base.Load, so the view binds to the values filled in
            // above.
            View.DataContext = this;

            base.Load();

            HeaderController.SetTestingModeText(ThemeNameConverter.GetThemeName(theme,test,CommunicationCtrl));
            if (IsResultsAvailable)
            {
                StatusBarViewModel.SetText(Resources.ShowResultsController_Load_To_view_the_results_press_F1);
            }
            StatusBarViewModel.SetGlobalText(Resources.ShowResultsController_Load_Global_Text_Sush);
        }

        /// <summary>
        /// Builds a training theme from the questions marked Mistaken in the current run and starts
        /// it. If there are none, it returns without starting anything.
        /// </summary>
        private void startTestingThisTheme(object obj)
        {
            var theme = new TestingTypeComm();
            theme.ExternalThemes = test.Theme.ExternalThemes;
            theme.id = test.Theme.id;
            var attempt = 1;
            string testName = test.Theme.themeName;
            // Works out the attempt number from the theme name. A name without the retest marker
            // gives 1. A marker with no "(N<digits>)" gives 2. A name containing "(N3)" gives 4.
            // Only the first match is used.
            if (testName.Contains(TestingTypeComm.RetestStr))
            {
                attempt = 2;
                var attemptMatch = new Regex(@"\(N\d+\)").Match(testName);
                if (!string.IsNullOrEmpty(attemptMatch.Value))
                {
                    attempt = int.Parse(attemptMatch.Value.Replace("(N", "").Replace(")", "")) + 1;
                }
            }
            theme.themeName = TestingTypeComm.RetestStr;
            if (attempt > 1)
            {
                theme.themeName = theme.themeName + string.Format(Resources.ShowResultsController_startTestingThisTheme__Attempt___0_, attempt);
            }
            // Puts everything in one ticket of 500 questions with a 500-error limit; the real
            // question set is the QuestionsToRetest list filled below.
            theme.ticketsCount = 1;
            theme.questionsPerTicketCount = 500;
            theme.maxErrorCount = 500;
            theme.maxErrorPerTicketCount = 500;
            theme.forStudent = true;
            theme.QuestionsToRetest = new List<int>();
            theme.containOnlyChapters = true;
            theme.IsTraining = true;
            // Replaces the true set just above with the value from the current theme.
            theme.containOnlyChapters = test.Theme.containOnlyChapters;
            foreach (var ticket in test.TicketsState)

            {
                foreach (var question in ticket.QuestionsState)
                {
                    if (question.State.Has(QuestionStates.Mistaken))
                    {
                        theme.QuestionsToRetest.Add(question.ID);
                    }
                }
            }
            if (theme.QuestionsToRetest.Count == 0)
            {
                return;
            }
            theme.asOneTicket = true;
            theme.NotShowStartNewTicket = true;
            theme.Category.Add(StudentSettings.CurrentCategoryId);
            CommunicationCtrl.StartTestPractice(theme);
        }

        /// <summary>
        /// Does nothing outside chapter training. A finished chapter goes back to practice
        /// selection, and an unfinished one restarts the same chapter training.
        /// </summary>
        private void StartTrainingCommandImp(object obj)
        {
            if (chapterTraining == null)
            {
                return;
            }
            if (ChapterTrainingRes.IsFinished)
            {
                Mediator.RaiseSwitchToState(MainFormStates.InitializingPractice);
                return;
            }
            CommunicationCtrl.StartTestPractice(chapterTraining);
        }

        /// <summary>
        /// Runs only after a chapter was loaded and the student confirms with Yes. It then resets
        /// that chapter's statistics for the current category and returns to practice selection.
        /// </summary>
        private void ResetStatisticCommandImp(object obj)
        {
            if (currentChapter == null)
            {
                return;
            }

            if (TestApplication.AskConfirmation(Resources.ShowResultsController_ResetStatisticCommandImp_Reset_statistic,null) != DialogResults.Yes)
            {
                return;
            }

            CommunicationCtrl.ResetTestStatistic(StudentSettings.CurrentCategoryId, currentChapter.UnderlyingObject.Id,false);

            Mediator.RaiseSwitchToState(MainFormStates.InitializingPractice);
        }

        /// <summary>
        /// Clears the status bar and header text that Load set, so the next screen does not show
        /// them.
        /// </summary>
        public override void Unload()
        {
            StatusBarViewModel.SetText("");
            HeaderController.SetTestingModeText("");
            base.Unload();
        }

        public override void Loaded()
        {
        }

        /// <summary>
        /// F1 works only when detailed results are available, and Return only when a retest is
        /// offered. Both go through ShowResultsImp, and the base handler still runs afterwards.
        /// </summary>
        public override void OnKeyPressed(KeyEventArgs e)
        {
            if (e.Key == Key.F1 && IsResultsAvailable)

            {
                e.Handled = true;
                ShowResultsImp();
            }

            if (e.Key == Key.Return && IsRetestAvailable)
            {
                e.Handled = true;
                ShowResultsImp();
            }
            base.OnKeyPressed(e);
        }

        /// <summary>
        /// Chooses the action in priority order: chapter training first, then a retest of mistaken
        /// questions, then the detailed results view.
        /// </summary>
        public void ShowResultsImp()
        {
            if (chapterTraining != null)
            {
                StartTrainingCommandImp(null);
                return;
            }

            if (IsRetestAvailable)
            {
                startTestingThisTheme(null);
            }
            else
            {
                Mediator.RaiseSwitchToState(MainFormStates.LookingThroughResults);
            }
        }
    }
}
