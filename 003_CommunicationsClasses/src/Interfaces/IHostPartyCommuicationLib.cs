namespace CommunicationsClasses.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.ServiceModel;

    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;

    /// <summary>
    /// Inherits GetFileList and GetFile from IFileLoader.
    /// </summary>
    [NetDataContract]
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IStudentHost : IFileLoader
    {
        /// <summary>
        /// The returned Guid is the key the client uses for later calls.
        /// </summary>
        [OperationContract]
        // регистрация клиента и получение от него ключа для связи
        Guid RegClient(PcNameComm pcName);

        // выбор вопроса по порядку: определения билета и номера вопроса
        [OperationContract]
        StudentTestState GetQuestionForStudent(StudentTestId descr, int ticketIndex, int questionIndex);

        [OperationContract]
        AnsweredQuestionDescriptionComm GetQuestionWithCorrectAnswerByID(int id);

        // принятие ответа на вопрос
        [OperationContract]
        StudentTestState SetAnswer(StudentTestId descr, AnswerComm ac);

        // Метод используется для получения картинки из вопроса
        [OperationContract]
        Stream GetImageStreamByName(string name);

        // узнать какое-либо состояние
        [OperationContract]
        StudentTestState GetTestStatus(PcNameComm pc);

        /// <summary>
        /// The ticket is chosen by index, the same index GetQuestionForStudent takes.
        /// </summary>
        [OperationContract]
        void StartNewTicket(StudentTestId descr, int ticketIndex);

        [OperationContract]
        void StartTestPractice(StudentTestId st, TestingTypeComm theme, PcNameComm pc);

        [OperationContract]
        List<TestingTypeComm> GetThemesForStudents();
        [OperationContract]
        List<TestingTypeComm> GetMenuItemsForStudents(int category);
        [OperationContract]
        List<SubjectComm> GetSubjects();

        [OperationContract]
        List<CatTicketComm> GetTickets();

        [OperationContract]
        void StopTest(StudentTestId st);

        [OperationContract]
        void UnRegClient(PcNameComm pc);
    }

    /// <summary>
    /// No SessionMode is given, so WCF uses its default, Allowed.
    /// </summary>
    [NetDataContract]
    [ServiceContract]
    public interface ITeacherHost : IFileLoader
    {
        [OperationContract]
        void Ping(PcNameComm pc);

        [OperationContract]
        LoginStatus LoginTeacher(TeacherComm teach, string password, PcNameComm teacherPc);

        /// <summary>
        /// Получить список доступных для учителя групп и компьютеров
        /// </summary>
        /// <returns>Информация о возможностях учителя и его имени в базе данных</returns>
        [OperationContract]
        TeacherSessionInfo GetTeacherInfo(TeacherComm teacher);

        [OperationContract]
        void StartTest(StudentTestId st, TestingTypeComm theme, PcNameComm pc);

        /// <summary>
        /// Завершить групповой тест.
        /// </summary>
        /// <param name="descr">Групповой тест</param>
        [OperationContract]
        GroupSessionInfo StopGroupTest(TestDescriptionComm descr);

        /// <summary>
        /// WCF does not publish default parameter values in metadata. Clients generated from it
        /// must pass noStat explicitly; only callers that share this interface get false by
        /// default.
        /// </summary>
        [OperationContract]
        void EndClientTest(StudentTestId descr, bool noStat = false);

        [OperationContract]
        GroupSessionInfo StartGroupTest(TeacherComm teacher, GroupComm group);

        [OperationContract]
        List<TeacherComm> GetTeachers();

        /// <summary>
        /// Получить состояние тестирования учащегося.
        /// </summary>
        /// <param name="st">Групповой тест студента</param>
        [OperationContract]
        StudentTestState GetStudentTestStatus(StudentTestId st);

        //выборка данных для истории
        [OperationContract]
        StudentHistoryComm GetStudentHistory(int studentId, int? themeId);

        /// <summary>
        /// The same operation is also declared on IStudentHost; each service implements its own
        /// copy.
        /// </summary>
        [OperationContract]
        AnsweredQuestionDescriptionComm GetQuestionWithCorrectAnswerByID(int id);

        /// <summary>
        /// A Stream return value becomes the whole reply body, so large images need a binding with
        /// streamed transfer.
        /// </summary>
        [OperationContract]
        Stream GetImageStreamByName(string name);

        /// <summary>
        /// Executes txt with named arguments taken from args and returns the rows as a DataTable.
        /// useCadets defaults to true only for callers that share this interface.
        /// </summary>
        [OperationContract]
        DataTable Run(string txt, System.Collections.Generic.Dictionary<string, object> args, bool useCadets = true);

        [OperationContract]
        void ShutdownAll(PcNameComm teacherPc);

        [OperationContract]
        Directories GetDirectories();

        [OperationContract]
        AllThemesAndQuestions GetThemesAndQuestions();
    }
}
