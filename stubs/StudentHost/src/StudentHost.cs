// Stands in for the teacher's classroom server: the IStudentHost service that the networked
// student program (002's ClientController through StudentHostProxy) talks to over WCF.
// It keeps only what it is told: the registered PCs and the test each PC was told to run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Interfaces;
using CommunicationsClasses.Others;

namespace StudentHost
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class StudentHost : IStudentHost
    {
        readonly object sync = new object();
        readonly Dictionary<PcNameComm, Guid> clients = new Dictionary<PcNameComm, Guid>();
        readonly Dictionary<PcNameComm, StudentTestInformation> tests = new Dictionary<PcNameComm, StudentTestInformation>();

        public Guid RegClient(PcNameComm pcName)
        {
            lock (sync)
            {
                Guid id;
                if (!clients.TryGetValue(pcName, out id))
                    clients[pcName] = id = Guid.NewGuid();
                Console.WriteLine("registered {0} {1}", pcName.Name, pcName.Mac);
                return id;
            }
        }

        public void UnRegClient(PcNameComm pc)
        {
            lock (sync)
            {
                clients.Remove(pc);
                tests.Remove(pc);
                Console.WriteLine("unregistered {0} {1}", pc.Name, pc.Mac);
            }
        }

        public StudentTestState GetTestStatus(PcNameComm pc)
        {
            lock (sync)
            {
                StudentTestInformation test;
                tests.TryGetValue(pc, out test);
                return State(pc, test);
            }
        }

        public void StartTestPractice(StudentTestId st, TestingTypeComm theme, PcNameComm pc)
        {
            lock (sync)
            {
                tests[pc] = new StudentTestInformation { StudentTestId = st, Theme = theme, State = TestStates.Started | TestStates.Practice };
                Console.WriteLine("{0}: practice started, theme {1}", pc.Mac, theme.id);
            }
        }

        public void StartNewTicket(StudentTestId descr, int ticketIndex)
        {
            lock (sync)
            {
                var test = Find(descr).Value;
                test.CurrentTicketIndex = ticketIndex;
                test.State |= TestStates.Started;
            }
        }

        public StudentTestState SetAnswer(StudentTestId descr, AnswerComm ac)
        {
            lock (sync)
            {
                var entry = Find(descr);
                entry.Value.AllQuestionsState[ac.QuestionId] = ac.IsTrue ? QuestionStates.Correct : QuestionStates.Mistaken;
                return State(entry.Key, entry.Value);
            }
        }

        public void StopTest(StudentTestId st)
        {
            lock (sync)
            {
                var test = Find(st).Value;
                test.State = (test.State & ~TestStates.Started) | TestStates.Finished;
            }
        }

        // The teacher's server also serves the question bank; this stand-in holds none.
        public StudentTestState GetQuestionForStudent(StudentTestId descr, int ticketIndex, int questionIndex)
        {
            throw new NotSupportedException();
        }

        public AnsweredQuestionDescriptionComm GetQuestionWithCorrectAnswerByID(int id)
        {
            throw new NotSupportedException();
        }

        public Stream GetImageStreamByName(string name)
        {
            throw new NotSupportedException();
        }

        public List<TestingTypeComm> GetThemesForStudents()
        {
            return new List<TestingTypeComm>();
        }

        public List<TestingTypeComm> GetMenuItemsForStudents(int category)
        {
            return new List<TestingTypeComm>();
        }

        public List<SubjectComm> GetSubjects()
        {
            return new List<SubjectComm>();
        }

        public List<CatTicketComm> GetTickets()
        {
            return new List<CatTicketComm>();
        }

        public SerializableDictionary<string, long> GetFileList(string source)
        {
            throw new NotSupportedException();
        }

        public Stream GetFile(string source, string name)
        {
            throw new NotSupportedException();
        }

        KeyValuePair<PcNameComm, StudentTestInformation> Find(StudentTestId id)
        {
            var entry = tests.FirstOrDefault(t => Equals(t.Value.StudentTestId, id));
            if (entry.Value == null)
                throw new InvalidOperationException("No test " + id.testID + " is running");
            return entry;
        }

        static StudentTestState State(PcNameComm pc, StudentTestInformation test)
        {
            var status = new ClientNetworkStatus { PcName = pc, NetworkState = NetworkTestStates.Connected, LastContactTime = DateTime.Now };
            return new StudentTestState { TestInformation = test, NetworkStatus = status };
        }
    }
}
