/*
 * Wraps a server object created by reflection. The constructor loads the assembly and type that
 * ServerNames gives and calls the type's parameterless constructor. Every IStudentHost and
 * IFileLoader member except Shutdown then forwards to that object. The IFileLoader members cast
 * the object at call time, so a server type without IFileLoader fails only when those members are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Interfaces;
using System.IO;
using CommunicationsClasses;
using CommunicationsClasses.Others;

namespace TestingComponent
{
    /// <summary>
    /// динамическое создание объекта сервера-координатора
    /// </summary>
    class SImplHostClass:IStudentHost, IFileLoader
    {
        /// <summary>
        /// Set only in the constructor. If any step of loading fails, construction throws, so a
        /// built instance always has this field set.
        /// </summary>
        private IStudentHost сервер;

        public SImplHostClass()
        {
            try
            {
                Assembly assembly = Assembly.Load(ServerNames.AssemblyName());
                // GetType returns null for an unknown type name, and GetConstructor returns null
                // when no public parameterless constructor exists. Either null makes the chained
                // call throw, and so does a failed cast to IStudentHost; the catch below sees all
                // of these.
                сервер = (IStudentHost)assembly.GetType(ServerNames.TypeName()).GetConstructor(new Type[] { }).Invoke(null);
            }
            catch(Exception ex)
            {
                Log.WriteException(ex);
                // throw; without an argument keeps the original stack trace, so the caller still
                // gets the failure after it is logged.
                throw;
            }
        }

        #region IStudentHost Members

        public Guid RegClient(PcNameComm pcName)
        {
            return сервер.RegClient(pcName);
        }

        public CommunicationsClasses.Contracts.StudentTestState GetQuestionForStudent(CommunicationsClasses.Contracts.StudentTestId descr, int ticketIndex, int questionIndex)
        {
            return сервер.GetQuestionForStudent(descr, ticketIndex, questionIndex);
        }

        public AnsweredQuestionDescriptionComm GetQuestionWithCorrectAnswerByID(int id)
        {
            return сервер.GetQuestionWithCorrectAnswerByID(id);
        }

        public CommunicationsClasses.Contracts.StudentTestState SetAnswer(CommunicationsClasses.Contracts.StudentTestId descr, CommunicationsClasses.Contracts.AnswerComm ac)
        {
            return сервер.SetAnswer(descr, ac);
        }

        /// <summary>
        /// отправка файла изображения по имени  
        /// </summary>
        /// <param name="name"> имя файла </param>
        /// <returns>поток отправляемых данных</returns>
        public Stream GetImageStreamByName(string name)
        {
            return сервер.GetImageStreamByName(name);
        }

        public CommunicationsClasses.Contracts.StudentTestState GetTestStatus(PcNameComm pc)
        {
            return сервер.GetTestStatus(pc);
        }

        public void StartNewTicket(CommunicationsClasses.Contracts.StudentTestId descr, int ticketIndex)
        {
            сервер.StartNewTicket(descr, ticketIndex);
        }

        /// <summary>
        /// Has an empty body and does not forward to the loaded server.
        /// </summary>
        public void Shutdown()
        {
        }

        public void StartTestPractice(CommunicationsClasses.Contracts.StudentTestId st, TestingTypeComm theme, PcNameComm pc)
        {
            сервер.StartTestPractice(st, theme, pc);
        }

        public List<TestingTypeComm> GetThemesForStudents()
        {
            return сервер.GetThemesForStudents();
        }

        public List<TestingTypeComm> GetMenuItemsForStudents(int category)
        {
            return сервер.GetMenuItemsForStudents(category);
        }

        public List<SubjectComm> GetSubjects()
        {
            return сервер.GetSubjects();
        }

        public List<CatTicketComm> GetTickets()
        {
            return сервер.GetTickets();
        }

        public void StopTest(CommunicationsClasses.Contracts.StudentTestId st)
        {
            сервер.StopTest(st);
        }

        public void UnRegClient(PcNameComm pc)
        {
            сервер.UnRegClient(pc);
        }

        #endregion

        #region IFileLoader Members

        public SerializableDictionary<string, long> GetFileList(string source)
        {
            // The cast runs on each call and throws InvalidCastException if the loaded type does
            // not implement IFileLoader.
            return ((IFileLoader)сервер).GetFileList(source);
        }

        public Stream GetFile(string source, string name)
        {
            // Uses the same call-time cast as GetFileList. The returned stream comes straight from
            // the loaded server.
            return ((IFileLoader) сервер).GetFile(source, name);
        }

        #endregion
    }
}
