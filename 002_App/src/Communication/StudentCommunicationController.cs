/*
 * Adapts a test session to the ICommunicationController interface used by the student screens, and
 * reports every state as ControllerType.Local. The constructor sets up three services: a
 * GroupManager for themes, questions and files, an XmlDataStore over the shared QuestionDataCache
 * for layouts, and a TestSession whose update event calls UpdateState. Most actions log the call,
 * pass it to the session, then call UpdateState. UpdateState refreshes the ticket statistics,
 * clones the session's TestInformation and pushes it with the network status through the
 * IStateUpdater. InitStateUpdater has to run before any of these, since every push goes through
 * _stateUpdater.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using nsProtection;
using TeacherGroups;
using StudentTesting;
using XmlStorage;
using QuestionCaching;
using Questions;
namespace Communication {
    internal partial class StudentCommunicationController : ICommunicationController {
        /// <summary>
        /// The constructor sets its NetworkState to Unknown, and this same object is attached to
        /// every state pushed to the screens.
        /// </summary>
        readonly ClientNetworkStatus _status;
        StudentComm _studentInfo;
        IStateUpdater _stateUpdater;
        public static StudentCommunicationController Instance;

        public StudentCommunicationController() {
            _status = new ClientNetworkStatus();
            themeService = new GroupManager();

            _studentInfo = new StudentComm {id = -1, groupID = -5000};
            layoutService = new XmlDataStore(QuestionDataCache.GetInstance());
            testService = new TestSession(new TestingTypeComm(),
                new StudentTestId
                {
                    Student = _studentInfo,
                    testID = -5000
                });
            // Updates the session raises on its own also reach the screens, not only those that
            // follow calls made from this class.
            testService.update += UpdateState;
            _status.NetworkState = NetworkTestStates.Unknown;

            // These hooks are static, so the most recently constructed controller is the one
            // CurrentQuestion calls for images and question text.
            CurrentQuestion.GetImageStreamByName = GetImageStreamByName;
            CurrentQuestion.GetQuestionFromServer = GetQuestionFromServer;
        }

        #region ICommunicationController Members
        #region Изучение и самопроверка
        public void StartTestPractice(TestingTypeComm type) {
            Log.WriteMethodInfo(type);
            // An empty state goes out before the session starts, so the screens first receive a
            // blank state and then, from UpdateState below, the started one.
            _stateUpdater.RaiseUpdateTestState(new StudentTestState(), ControllerType.Local);
            testService.StartTestPractice(type);
            UpdateState();
            Log.WriteMethodSuccessfulInfo();
        }

        public void ResetTestStatistic(int category, int? chapterId, bool resetAll) {
            Log.WriteMethodInfo(chapterId);
            testService.ResetTestStatistic(category, chapterId, resetAll);
            // Only a chapter reset changes the state currently shown; a whole-category
            // reset sends no update.
            if (chapterId != null)
                UpdateState();
            Log.WriteMethodSuccessfulInfo();
        }

        public List<TestingTypeComm> GetThemesForStudents() {
            Log.WriteMethodInfo();
            var studentThemes =
                themeService.GetTestingTypes(new GroupTestDescriptionComm { testID = -5000});
            Log.WriteMethodSuccessfulInfo(studentThemes);
            return studentThemes;
        }

        /// <summary>
        /// Same query as GetThemesForStudents, but narrowed to StudentSettings.CurrentCategoryId.
        /// </summary>
        public List<TestingTypeComm> GetMenuItemsForStudents() {
            Log.WriteMethodInfo();
            var studentThemes =
                themeService.GetTestingTypes(new GroupTestDescriptionComm {testID = -5000},
                    StudentSettings.CurrentCategoryId);
            Log.WriteMethodSuccessfulInfo(studentThemes);
            return studentThemes;
        }

        public List<SubjectComm> GetSubjects() {
            return QuestionDataCache.GetInstance().GetSubjects();
        }
        public List<CatTicketComm> GetTickets() {
            return QuestionDataCache.GetInstance().GetTickets();
        }
        public void StopTestPractice() {
            Log.WriteMethodInfo();
            testService.SetStarted(false);
            testService.UpdateDecisionStatisticForTicket();

            // The screens get a clone, so clearing the flag below leaves the service's own
            // TestInformation unchanged.
            var testInformation = testService.TestInformation.Clone();
            // Masking keeps every other bit, so a State of Started plus another flag becomes just
            // that other flag, and a State without Started passes through as it is.
            testInformation.State = testInformation.State & ~TestStates.Started;
            var state = new StudentTestState(){TestInformation = testInformation, NetworkStatus = _status};
            _stateUpdater.RaiseUpdateTestState(state, ControllerType.Local);
            Log.WriteMethodSuccessfulInfo();
        }
        
        public void StartNewTicket(int ticketId) {
            Log.WriteMethodInfo(ticketId);
            // ChanegeCount runs before Check, both get the same ticket id, and both run before the
            // session starts the ticket.
            ProtectionSecond.ChanegeCount(ticketId);
            ProtectionSecond.Check(ticketId);
            testService.StartNewTicket(ticketId);
            UpdateState();
            Log.WriteMethodSuccessfulInfo();
        }

        #endregion Изучение и самопроверка

        #region События
        
        public bool Connected { get; private set; }

        public event EventHandler NetworkConnectionChanged;

        public void InitStateUpdater(IStateUpdater stateUpdater)
        {
            _stateUpdater = stateUpdater;
        }

        

        public void Unload() {
        }

        public StudentTestState GetQuestionForStudent(int ticketIndex, int questionIndex) {
            Log.WriteMethodInfo(ticketIndex, questionIndex);
            // ticketIndex is only written to the log, and the session picks the question by
            // questionIndex alone. The caller receives the session's own result, while UpdateState
            // separately pushes a fresh clone to the screens.
            var state = testService.GetQuestionForStudent(questionIndex);
            UpdateState();
            return state;
        }

        public void SetAnswer(AnswerComm answer) {
            Log.WriteMethodInfo(answer);
            // Same order as in StartNewTicket: count first, then check, then the session call.
            ProtectionThird.ChanegeCount();
            ProtectionThird.Check();
            // The result is only logged, so callers learn the outcome from the state that
            // UpdateState pushes.
            var result = testService.SetAnswer(answer);
            UpdateState();
            Log.WriteMethodSuccessfulInfo(result);
        }

        public AnsweredQuestionDescriptionComm GetQuestionFromServer(int questionId)
        {
            // The cast throws InvalidCastException if the group manager returns another question
            // type, and a null result throws on the property reads below.
            var questionItem = (QuestionItem)themeService.GetQuestion(questionId);
            return new AnsweredQuestionDescriptionComm
                          {
                              correctAnswer = questionItem.CorrectAnswer, 
                              question = questionItem.Question
                          };
        }

        public void UpdateState()
        {
            // Statistics are refreshed first so that the cloned TestInformation already includes
            // them.
            testService.UpdateDecisionStatisticForTicket();

            var testInformation = testService.TestInformation.Clone();
            // A null updater throws here.
            var state = new StudentTestState(){TestInformation = testInformation, NetworkStatus = _status};
            _stateUpdater.RaiseUpdateTestState(state, ControllerType.Local);
        }

        #endregion События
        #region Получение базы данных

        public List<TestingTypeComm> GetChildrenThemesForTheme(int themeId) {
            Log.WriteMethodInfo();
            // Child themes come from the same GetTestingTypes call, given only the parent theme
            // id.
            var themes = themeService.GetTestingTypes(themeId);
            Log.WriteMethodSuccessfulInfo(themes);
            return themes;
        }

        #endregion Получение базы данных
        #region Обучение
        public StudentProgressInfoComm GetStudentProgress() {
            Log.WriteMethodInfo();
            // The student id is read from the session's test id, not from _studentInfo.
            var studentProgress = themeService.GetStudentProgress(testService.GetStudentTestId().Student.id, StudentSettings.CurrentCategoryId);
            Log.WriteMethodSuccessfulInfo(studentProgress);
            return studentProgress;
        }

        public StudentHistoryComm GetStudentHistory() {
            Log.WriteMethodInfo();
            var studentHistory = themeService.GetStudentHistory(testService.GetStudentTestId().Student.id, null);
            Log.WriteMethodSuccessfulInfo(studentHistory);
            return studentHistory;
        }

        public UserLayout LoadLayout()
        {
            // Layouts are keyed by _studentInfo.id, so LoadLayout and SaveLayout read and write
            // the same entry.
            return layoutService.LoadLayout(_studentInfo.id);
        }

        public void SaveLayout(UserLayout layout)
        {
            layoutService.SaveLayout(_studentInfo.id, layout);
        }

        public Directories GetDirectories()
        {
            return QuestionDataCache.GetInstance().GetDirectories();
        }

        public Stream GetImageStreamByName(string dbRecordQuestionImage) {
            Log.WriteMethodInfo(dbRecordQuestionImage);
            // This method is also reached from CurrentQuestion, through the hook the constructor
            // sets.
            var streamResult = themeService.GetFile(dbRecordQuestionImage);
            Log.WriteMethodSuccessfulInfo(streamResult);
            return streamResult;
        }
        #endregion Обучение
        #endregion
    }
}
