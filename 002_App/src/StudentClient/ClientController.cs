/*
 * Acts as the student-side network controller: each query or command is forwarded to the host
 * returned by GetCurrentHost, wrapped in method-entry and success logging. After commands that
 * change the test (starting a ticket, starting or stopping practice) UpdateState re-reads the
 * status for this PC, stores the returned student test id and pushes the state to the registered
 * updater. InitStateUpdater must run before any such command, because UpdateState calls the
 * updater without a null check. Unload stops the polling timer and unregisters this PC from the
 * host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using CommunicationsClasses.Interfaces;
using TestingComponent.Windows;
using CustomWpfControls.Classes;
using System.ServiceModel;
using WpfApp;

namespace StudentClient
{
    public partial class ClientController : TestingComponent.Classes.ICommunicationController, IFileLoader
    {
        public bool Connected
        {
            get
            {
                return m_Connected;
            }
        }
        #region Get...

        /// <summary>
        /// Captures this PC's description once, since every status query and the unregister call
        /// identify the client by it, and points the shared CurrentQuestion delegates at this
        /// instance so question and image loading go through the host.
        /// </summary>
        public ClientController()
        {
            m_PcDescription = PCDescriptionHelper.GetPcName();

            CurrentQuestion.GetQuestionFromServer = GetQuestionFromServer;
            CurrentQuestion.GetImageStreamByName = GetImageStreamByName;
        }

        /// <summary>
        /// Uses the student test id last stored by UpdateState; before any update it is still null,
        /// and that is what gets sent.
        /// </summary>
        public StudentTestState GetQuestionForStudent(int ticketIndex, int questionIndex)
        {
            return GetCurrentHost().GetQuestionForStudent(m_StudentTestId, ticketIndex, questionIndex);
        }

        public void SetAnswer(AnswerComm answer)
        {
            GetCurrentHost().SetAnswer(m_StudentTestId, answer);
        }

        public AnsweredQuestionDescriptionComm GetQuestionFromServer(int id)
        {
            return GetCurrentHost().GetQuestionWithCorrectAnswerByID(id);
        }

        public System.IO.Stream GetImageStreamByName(string questionImagePath)
        {
            return this.GetCurrentHost().GetImageStreamByName(questionImagePath);
        }

        #endregion

        #region ICommunicationController

        private const int m_NumberOfPcForNormalState = 20;

        private const int m_NumberOfPcForCriticalState = 10;

        private int m_PCLimit = m_NumberOfPcForNormalState;

        private StudentTestId m_StudentTestId;

        System.Threading.Timer m_Timer;

        private readonly PcNameComm m_PcDescription;

        private int m_PCCount;

        bool m_TestStarted;

        IStateUpdater m_StateUpdater;

        /// <summary>
        /// Replaces the updater on every call, but the timer is created only once: it first fires
        /// UpdateTest after 100 ms and then every 100 ms, on a thread-pool thread.
        /// </summary>
        public void InitStateUpdater(IStateUpdater updater)
        {
            m_StateUpdater = updater;

            if (m_Timer == null)
            {
                m_Timer = new System.Threading.Timer(UpdateTest, null, 100, 100);
            }
        }

        public void StartNewTicket(int idTicket)
        {
            Log.WriteMethodInfo(idTicket);

            GetCurrentHost().StartNewTicket(m_StudentTestId, idTicket);
            UpdateState();

            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// The practice id is built locally with fixed test and group ids and a student id drawn
        /// from Randomize.Next(int.MinValue, 0); it is not kept in m_StudentTestId, which is
        /// refreshed from the host's status by UpdateState afterwards.
        /// </summary>
        public void StartTestPractice(TestingTypeComm selectedMenuItem)
        {
            Log.WriteMethodInfo(selectedMenuItem);

            var currentHost = this.GetCurrentHost();

            var testId = new StudentTestId() 
            {
                testID = -5000,
                Student = new StudentComm() 
                {
                    name = StringTable.GetSegment960x20(),
                    id = Randomize.Next(int.MinValue, 0),
                    groupID = -5000,
                }
            };
            currentHost.StartTestPractice(testId, selectedMenuItem, m_PcDescription);
            UpdateState();

            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// Not available through the network client; calling it always throws
        /// NotSupportedException, as do GetChildrenThemesForTheme, GetStudentProgress and
        /// GetStudentHistory.
        /// </summary>
        public void ResetTestStatistic(int category, int? chapterId, bool resetAll)
        {
            throw new NotSupportedException();
        }

        public List<TestingTypeComm> GetThemesForStudents()
        {
            Log.WriteMethodInfo();
            var result = GetCurrentHost().GetThemesForStudents();
            Log.WriteMethodSuccessfulInfo(result);

            return result;
        }

        public List<TestingTypeComm> GetMenuItemsForStudents()
        {
            Log.WriteMethodInfo();
            var result = GetCurrentHost().GetMenuItemsForStudents(StudentSettings.CurrentCategoryId);
            Log.WriteMethodSuccessfulInfo(result);

            return result;
        }

        public List<SubjectComm> GetSubjects()
        {
            Log.WriteMethodInfo();
            var result = GetCurrentHost().GetSubjects();
            Log.WriteMethodSuccessfulInfo(result);
            return result;
        }

        public List<CatTicketComm> GetTickets()
        {
            Log.WriteMethodInfo();
            var result = GetCurrentHost().GetTickets();
            Log.WriteMethodSuccessfulInfo(result);
            return result;
        }

        public void StopTestPractice()
        {
            Log.WriteMethodInfo();

            GetCurrentHost().StopTest(m_StudentTestId);
            UpdateState();

            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// When the host reports no TestInformation, m_StudentTestId is cleared to null, so later
        /// answer and question calls send null until a test starts again. The full state is logged
        /// at warning level after the updater has been notified.
        /// </summary>
        public void UpdateState()
        {
            var state = GetCurrentHost().GetTestStatus(m_PcDescription);
            var testInformation = state.TestInformation;

            var studentTestId = testInformation != null ? testInformation.StudentTestId : null;
            m_StudentTestId = studentTestId;

            m_StateUpdater.RaiseUpdateTestState(state, ControllerType.Network);
            Log.WriteWarning(state.ToString());
        }

        public List<TestingTypeComm> GetChildrenThemesForTheme(int themeId)
        {
            throw new NotSupportedException();
        }

        public StudentProgressInfoComm GetStudentProgress()
        {
            throw new NotSupportedException();
        }

        #endregion

		#region FileClients

        public SerializableDictionary<string, long> GetFileList(string directoryName)
        {
            Log.WriteMethodInfo();
            SerializableDictionary<string, long> result;

            result = GetCurrentHost().GetFileList(directoryName);

            Log.WriteMethodSuccessfulInfo(result);
            return result;
        }

        public System.IO.Stream GetFile(string directoryName, string fileName)
        {
            Log.WriteMethodInfo();
            System.IO.Stream result;

            result = GetCurrentHost().GetFile(directoryName, fileName);

            Log.WriteMethodSuccessfulInfo(result);
            return result;
        }

        bool m_Connected;

        public event EventHandler NetworkConnectionChanged;

        #endregion

        public StudentHistoryComm GetStudentHistory()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Layouts live only in memory for the lifetime of this controller; until SaveLayout is
        /// called this returns the empty UserLayout created with the field.
        /// </summary>
        public UserLayout LoadLayout()
        {
            return userLayout;
        }

        UserLayout userLayout = new UserLayout();

        public void SaveLayout(UserLayout layout)
        {
            this.userLayout = layout;
        }

        public Directories GetDirectories()
        {
            return FileSystemHelper.GetDirectories();
        }

        /// <summary>
        /// The timer is disposed but the field stays set, so a later InitStateUpdater will not
        /// create a new one. Unregistering is skipped when no host is available.
        /// </summary>
        public void Unload()
        {
            if (m_Timer != null)
            {
                m_Timer.Dispose();
            }

            IStudentHost studentHost = this.GetCurrentHost();
            if (studentHost != null)
            {
                studentHost.UnRegClient(m_PcDescription);
            }
        }
    }
}
