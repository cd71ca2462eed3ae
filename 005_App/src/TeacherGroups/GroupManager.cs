/*
 * Answers requests for testing types, questions, student progress and history, and resource files.
 * Group sessions are kept in a list, and lookups in it run under syncRoot; the list starts with
 * one practice session. Theme, chapter and question data come from the shared QuestionDataCache
 * instance. Progress and history come through a TicketStateMapper built on that cache. Files are
 * opened through a stream provider chosen in the constructor: a packed file when a resources path
 * is configured, otherwise AppStartup, which is also used when creating the packed source throws.
 */
namespace TeacherGroups
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using StudentTesting;

    using CommunicationsClasses;
    using CommunicationsClasses.Contracts;

    using XmlStorage;

    using Groups;

    using Configuration;

    using App.Questions.Cache;
    using QuestionCaching;
    using Resources;
    using Startup;
    using Storage;
    using TestEngine.StateMapping;

    using Log = CommunicationsClasses.Others.Log;

    public class GroupManager
    {
        #region Fields

        private readonly Dictionary<TeacherComm, TeacherGroupStudents> teacherGroups;

        private readonly List<GroupSession> groupSessions;

        /// <summary>
        /// Guards only the groupSessions lookup in GetTestingTypes(description); the other methods
        /// take no lock.
        /// </summary>
        private readonly object syncRoot;

        private IStreamProvider streamProvider;

        private TicketStateMapper ticketStateMapper;

        #endregion

        #region Constructors

        public GroupManager()
        {
            syncRoot = new object();
            groupSessions = new List<GroupSession>();
            teacherGroups = new Dictionary<TeacherComm, TeacherGroupStudents>();
            ticketStateMapper = new TicketStateMapper(QuestionDataCache.GetInstance());
            // Every manager starts with one session built with PracticeGroupTest and two null arguments.
            groupSessions.Add(new GroupSession(CommunicationsClasses.Others.GlobalSettings.PracticeGroupTest, null, null));
            // Any exception while reading the path or opening the packed source is logged as
            // verbose and then as a warning that includes the configured path. After that,
            // AppStartup takes over, so construction still succeeds.
            try
            {
                // GetResourcesFilePath is called again for the constructor argument and in the
                // catch block, so each call reads the setting anew.
                if (string.IsNullOrEmpty(ConfigHelper.GetResourcesFilePath()))
                {
                    streamProvider = new AppStartup();
                }
                else
                {
                    streamProvider = new PackedFileSource(ConfigHelper.GetResourcesFilePath());
                }
            }
            catch (Exception)
            {
                Log.WriteVerbose(StringResources.DecodeStringAt6614Len60(), new object[0]);
                Log.WriteWarning(string.Concat(StringResources.DecodeStringAt8236Len94(), ConfigHelper.GetResourcesFilePath()));
                streamProvider = new AppStartup();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The testing types of a group session (GlobalSettings.PracticeGroupTest for practice).
        /// </summary>
        public List<TestingTypeComm> GetTestingTypes(GroupTestDescriptionComm description)
        {
            lock (syncRoot)
            {
                // First throws InvalidOperationException when no session has description.testID.
                // The lock covers only the lookup, and the returned list is used outside it.
                return groupSessions.First(s => s.id == description.testID).GetTestingTypes();
            }
        }

        public List<TestingTypeComm> GetTestingTypes(GroupTestDescriptionComm description, int categoryId)
        {
            // Keeps types whose Category contains categoryId, e.g. a type with categories {1, 3}
            // passes for 3 but not for 2. Unknown test ids fail as in the overload above.
            return GetTestingTypes(description).Where(t => t.Category.Contains(categoryId)).ToList();
        }

        /// <summary>
        /// The child testing types (chapters) of the theme with the given underlying id.
        /// </summary>
        public List<TestingTypeComm> GetTestingTypes(int parentId)
        {
            // Reads straight from the cache without taking syncRoot.
            return QuestionDataCache.GetInstance().GetChildTestingTypes(parentId);
        }

        public object GetQuestion(int id)
        {
            // Builds a new QuestionItem around the cached question on every call, with false as
            // its second argument.
            return new Questions.QuestionItem(QuestionDataCache.GetInstance().GetQuestion(id), false);
        }

        public StudentProgressInfoComm GetStudentProgress(int studentId, int category)
        {
            return ticketStateMapper.GetStudentProgress(studentId, category);
        }

        /// <summary>
        /// The history with each lesson's theme taken from the testing types.
        /// </summary>
        public StudentHistoryComm GetStudentHistory(int studentId, int? themeId)
        {
            var history = ticketStateMapper.GetStudentHistory(studentId, themeId);
            // Each lesson's Theme, as filled by the mapper, is replaced with the cached testing
            // type of the same id. The history object is changed in place and then returned.
            foreach (var lesson in history.TestHistory)
            {
                lesson.Theme = QuestionDataCache.GetInstance().GetTestingType(lesson.Theme.id);
            }
            return history;
        }

        public System.IO.Stream GetFile(string name)
        {
            // Delegates to whichever provider the constructor chose; the stream is not disposed
            // here.
            return streamProvider.OpenStream(name);
        }

        #endregion
    }
}
