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
        ClientController archiverService;
        StudentCommunicationController ticketService;
        TestStateRelay localStateUpdater;
        public event EventHandler NetworkConnectionChanged;

        public ClientCommunicationController()
        {
            archiverService = new ClientController();
            ticketService = StudentCommunicationController.Instance;

            // The lambda re-raises the archiver's connection event with its own sender and args,
            // so listeners subscribe here rather than to the inner controller.
            archiverService.NetworkConnectionChanged += new EventHandler((o, e) =>
            {
                if (NetworkConnectionChanged != null)
                    NetworkConnectionChanged(o, e);
            });
            // These static delegates are bound to this instance's ticket controller; a second
            // instance would overwrite them for every CurrentQuestion user.
            CustomWpfControls.Classes.CurrentQuestion.GetQuestionFromServer
                = ticketService.GetQuestionFromServer;
            CustomWpfControls.Classes.CurrentQuestion.GetImageStreamByName
                = ticketService.GetImageStreamByName;
        }


        public bool Connected
        {
            get
            {
                // Without a configured server this reports false without asking the archiver
                // controller.
                if (!TestingComponent.Classes.StudentSettings.HasServer)
                    return false;
                return archiverService.Connected;
            }
        }


        /// <summary>
        /// Both controllers share one relay, so it can record the last state from each and pick
        /// what reaches the interface.
        /// </summary>
        public void InitStateUpdater(TestingComponent.Controllers.IStateUpdater testProvider)
        {
            localStateUpdater = new TestStateRelay(testProvider);
            archiverService.InitStateUpdater(localStateUpdater);
            ticketService.InitStateUpdater(localStateUpdater);
        }


        public void Unload()
        {
            archiverService.Unload();
            ticketService.Unload();
        }


        public StudentTestState GetQuestionForStudent(int testprocessid, int numquestion)
        {
            return ticketService.GetQuestionForStudent(testprocessid, numquestion);
        }
        /// <summary>
        /// Routed through GetActiveController, unlike GetQuestionForStudent, which always uses the
        /// ticket controller.
        /// </summary>
        public void SetAnswer(AnswerComm ans)
        {
            GetActiveController().SetAnswer(ans);
        }


        public AnsweredQuestionDescriptionComm GetQuestionFromServer(int id)
        {
            return ticketService.GetQuestionFromServer(id);
        }
        public Stream GetImageStreamByName(string filename)
        {
            return ticketService.GetImageStreamByName(filename);
        }


        public void StartNewTicket(int ticketid)
        {
            GetActiveController().StartNewTicket(ticketid);
        }
        public void StartTestPractice(TestingTypeComm theme)
        {
            ticketService.StartTestPractice(theme);
        }
        public void ResetTestStatistic(int itemNumber, int? subjId, bool beforeCalendar)
        {
            ticketService.ResetTestStatistic(itemNumber, subjId, beforeCalendar);
        }
        public List<TestingTypeComm> GetThemesForStudents()
        {
            return GetActiveController().GetThemesForStudents();
        }
        public List<TestingTypeComm> GetMenuItemsForStudents()
        {
            return ticketService.GetMenuItemsForStudents();
        }
        public List<SubjectComm> GetSubjects()
        {
            return ticketService.GetSubjects();
        }
        public List<CatTicketComm> GetTickets()
        {
            return ticketService.GetTickets();
        }


        public void StopTestPractice()
        {
            ticketService.StopTestPractice();
        }


        /// <summary>
        /// Intentionally empty; state arrives through the relay pushed to the controllers.
        /// </summary>
        public void UpdateState()
        {
        }
        public List<TestingTypeComm> GetChildrenThemesForTheme(int parentId)
        {
            return ticketService.GetChildrenThemesForTheme(parentId);
        }
        public StudentProgressInfoComm GetStudentProgress()
        {
            return ticketService.GetStudentProgress();
        }
        public StudentHistoryComm GetStudentHistory()
        {
            return ticketService.GetStudentHistory();
        }


        public UserLayout LoadLayout()
        {
            return ticketService.LoadLayout();
        }
        public void SaveLayout(UserLayout userLayout)
        {
            ticketService.SaveLayout(userLayout);
        }
        /// <summary>
        /// Goes to the local data (QuestionDataCache), not through either held
        /// controller.
        /// </summary>
        public Directories GetDirectories()
        {
            return QuestionCaching.QuestionDataCache.GetInstance().GetDirectories();
        }
        public SerializableDictionary<string, long> GetFileList(string folderpath)
        {
            return archiverService.GetFileList(folderpath);
        }
        public Stream GetFile(string fileName, string fopder)
        {
            return archiverService.GetFile(fileName, fopder);
        }
    }
}
