/*
 * WCF client proxy for the student host, in which every method forwards one call to the ClientBase
 * channel. The three calls that read or change a test process's state (GetQuestionForStudent,
 * SetAnswer and GetTestStatus) are serialized on stateLock. So only one of them runs at a time per
 * proxy, while the other calls go to the channel directly and can overlap. The parameterless
 * constructor relies on ClientBase's default, which takes the endpoint for IStudentHost from the
 * application configuration.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Interfaces;
using System.IO;


namespace StudentHostClient
{

    internal class StudentHostProxy : ClientBase<IStudentHost>, IStudentHost, IFileLoader
    {
        /// <summary>
        /// Per-proxy lock; it does not order calls made through different proxy instances.
        /// </summary>
        object stateLock = new object();

        public StudentHostProxy()
        {
        }


        /// <summary>
        /// The host returns a Guid for the registered PC name; UnRegClient below takes the same PC
        /// name back.
        /// </summary>
        public Guid RegClient(PcNameComm pcName)
        {
            return Channel.RegClient(pcName);
        }

        public StudentTestState GetQuestionForStudent(StudentTestId testprocessid, int ticketIndex, int questionIndex)
        {
            lock (stateLock)
            {
                // The lock is held for the whole remote round trip, so a slow host delays
                // SetAnswer and GetTestStatus on this proxy too.
                return Channel.GetQuestionForStudent(testprocessid, ticketIndex, questionIndex);
            }
        }
        public AnsweredQuestionDescriptionComm GetQuestionWithCorrectAnswerByID(int id)
        {
            return Channel.GetQuestionWithCorrectAnswerByID(id);
        }
        public StudentTestState SetAnswer(StudentTestId testprocessid, AnswerComm answer)
        {
            lock (stateLock)
            {
                return Channel.SetAnswer(testprocessid, answer);
            }
        }
        /// <summary>
        /// Not locked; the stream comes straight from the channel.
        /// </summary>
        public Stream GetImageStreamByName(string filename)
        {
            return Channel.GetImageStreamByName(filename);
        }
        public StudentTestState GetTestStatus(PcNameComm pcName)
        {
            lock (stateLock)
            {
                return Channel.GetTestStatus(pcName);
            }
        }
        /// <summary>
        /// Starting a ticket or practice and StopTest go through without stateLock, so they can run
        /// alongside a locked state call.
        /// </summary>
        public void StartNewTicket(StudentTestId testprocessid, int ticketid)
        {
            Channel.StartNewTicket(testprocessid, ticketid);
        }
        public void StartTestPractice(StudentTestId testprocessid, TestingTypeComm theme, PcNameComm pcname)
        {
            Channel.StartTestPractice(testprocessid, theme, pcname);
        }

        public List<TestingTypeComm> GetThemesForStudents()
        {
            return Channel.GetThemesForStudents();
        }

        public List<TestingTypeComm> GetMenuItemsForStudents(int category)
        {
            return Channel.GetMenuItemsForStudents(category);
        }

        public List<SubjectComm> GetSubjects()
        {
            return Channel.GetSubjects();
        }

        public List<CatTicketComm> GetTickets()
        {
            return Channel.GetTickets();
        }

        public void StopTest(StudentTestId testprocessid)
        {
            Channel.StopTest(testprocessid);
        }

        public void UnRegClient(PcNameComm pcName)
        {
            Channel.UnRegClient(pcName);
        }


        /// <summary>
        /// IStudentHost includes IFileLoader, so the file calls go through the same channel.
        /// </summary>
        public SerializableDictionary<string, long> GetFileList(string folderpath)
        {
            return Channel.GetFileList(folderpath);
        }
        public Stream GetFile(string directoryName, string fileName)
        {
            return Channel.GetFile(directoryName, fileName);
        }
    }
}
