/*
 * Gives the test screens a single controller over two sources: a network ClientController and the
 * shared local StudentCommunicationController. Most calls go straight to the local controller.
 * SetAnswer, StartNewTicket and GetThemesForStudents are sent to whichever controller
 * GetActiveController picks. File listing and file fetching always use the server controller, and
 * GetDirectories reads the local question cache. InitStateUpdater puts both controllers behind one
 * TestStateRelay, so state from either source reaches the UI through the same relay. The
 * constructor needs StudentCommunicationController.Instance already set, which StartupApplication
 * does before the window is built.
 */
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Interfaces;
using Communication;
using StateUpdating;
using StudentClient;
using System;
using System.Collections.Generic;
using System.IO;


namespace CommunicationClient
{

    public partial class ClientCommunicationController : TestingComponent.Classes.ICommunicationController, IFileLoader
    {
        /// <summary>
        /// Network side; also the only target of the file-loader calls at the end.
        /// </summary>
        ClientController serverController;
        /// <summary>
        /// Shared singleton, not owned here; Unload still unloads it.
        /// </summary>
        StudentCommunicationController localController;
        /// <summary>
        /// Null until InitStateUpdater runs.
        /// </summary>
        TestStateRelay stateRelay;
        public event EventHandler NetworkConnectionChanged;

        public ClientCommunicationController()
        {
            serverController = new ClientController();
            // Must already be non-null, because the delegates assigned below are bound to this
            // instance.
            localController = StudentCommunicationController.Instance;

            // The lambda re-raises serverController's connection event with its own sender and args,
            // so listeners subscribe here rather than to the inner controller.
            serverController.NetworkConnectionChanged += new EventHandler((o, e) =>
            {
                // The null check keeps a connection change with no subscribers from throwing.
                if (NetworkConnectionChanged != null)
                    NetworkConnectionChanged(o, e);
            });
            // These static delegates are bound to this instance's local controller; a second
            // instance would overwrite them for every CurrentQuestion user.
            CustomWpfControls.Classes.CurrentQuestion.GetQuestionFromServer
                = localController.GetQuestionFromServer;
            CustomWpfControls.Classes.CurrentQuestion.GetImageStreamByName
                = localController.GetImageStreamByName;
        }


        public bool Connected
        {
            get
            {
                // Without a configured server this reports false without asking the server
                // controller.
                if (!TestingComponent.Classes.StudentSettings.HasServer)
                    return false;
                return serverController.Connected;
            }
        }


        /// <summary>
        /// Each call builds a new relay and hands it to both controllers, replacing any relay they
        /// held before.
        /// </summary>
        public void InitStateUpdater(TestingComponent.Controllers.IStateUpdater updater)
        {
            stateRelay = new TestStateRelay(updater);
            serverController.InitStateUpdater(stateRelay);
            localController.InitStateUpdater(stateRelay);
        }


        public void Unload()
        {
            // The server controller is unloaded first, then the local one.
            serverController.Unload();
            localController.Unload();
        }


        public StudentTestState GetQuestionForStudent(int ticketIndex, int questionIndex)
        {
            return localController.GetQuestionForStudent(ticketIndex, questionIndex);
        }
        /// <summary>
        /// Routed through GetActiveController, unlike GetQuestionForStudent, which always uses the
        /// local controller.
        /// </summary>
        public void SetAnswer(AnswerComm ans)
        {
            GetActiveController().SetAnswer(ans);
        }


        public AnsweredQuestionDescriptionComm GetQuestionFromServer(int id)
        {
            return localController.GetQuestionFromServer(id);
        }
        public Stream GetImageStreamByName(string filename)
        {
            return localController.GetImageStreamByName(filename);
        }


        public void StartNewTicket(int ticketid)
        {
            // Like SetAnswer, this goes to the controller GetActiveController picks rather than
            // always to the local one.
            GetActiveController().StartNewTicket(ticketid);
        }
        public void StartTestPractice(TestingTypeComm theme)
        {
            localController.StartTestPractice(theme);
        }
        public void ResetTestStatistic(int category, int? chapterId, bool resetAll)
        {
            localController.ResetTestStatistic(category, chapterId, resetAll);
        }
        public List<TestingTypeComm> GetThemesForStudents()
        {
            // Themes come from the active controller, while child themes and menu items below
            // always come from the local one.
            return GetActiveController().GetThemesForStudents();
        }
        public List<TestingTypeComm> GetMenuItemsForStudents()
        {
            return localController.GetMenuItemsForStudents();
        }
        public List<SubjectComm> GetSubjects()
        {
            return localController.GetSubjects();
        }
        public List<CatTicketComm> GetTickets()
        {
            return localController.GetTickets();
        }


        public void StopTestPractice()
        {
            localController.StopTestPractice();
        }


        public void UpdateState()
        {
        }
        public List<TestingTypeComm> GetChildrenThemesForTheme(int parentId)
        {
            return localController.GetChildrenThemesForTheme(parentId);
        }
        public StudentProgressInfoComm GetStudentProgress()
        {
            return localController.GetStudentProgress();
        }
        public StudentHistoryComm GetStudentHistory()
        {
            return localController.GetStudentHistory();
        }


        public UserLayout LoadLayout()
        {
            return localController.LoadLayout();
        }
        public void SaveLayout(UserLayout userLayout)
        {
            localController.SaveLayout(userLayout);
        }
        /// <summary>
        /// Goes to the local data (QuestionDataCache), not through either held
        /// controller.
        /// </summary>
        public Directories GetDirectories()
        {
            return QuestionCaching.QuestionDataCache.GetInstance().GetDirectories();
        }
        /// <summary>
        /// Part of IFileLoader; it asks the server controller even when Connected is false.
        /// </summary>
        public SerializableDictionary<string, long> GetFileList(string folderpath)
        {
            return serverController.GetFileList(folderpath);
        }
        public Stream GetFile(string directoryName, string fileName)
        {
            return serverController.GetFile(directoryName, fileName);
        }
    }
}
