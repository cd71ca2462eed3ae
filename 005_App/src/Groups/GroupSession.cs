/*
 * Holds one teacher's session with a group, identified by an integer id, and works out which
 * testing types students may take. The constructor starts with empty collections and a lookup
 * built over the question data cache. GetTestingTypes filters the cache's testing types to those
 * marked forStudent and resolves each by id through that lookup, keeping the resulting list for
 * later calls.
 */
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using QuestionCaching;
using Services;
using StudentTesting;
using Testing;
using System.Collections.Generic;
using System.Linq;

namespace Groups
{
    public class GroupSession
    {
        private int sessionId;

        private TeacherComm teacher;

        private GroupComm group;

        private readonly List<TestSession> sessions;

        private List<StudentComm> students;

        private List<StudentTestId> studentTests;

        private Dictionary<StudentComm, List<LessonComm>> lessonsByStudent;

        private LessonComm[] plannedLessons;

        private ITestingTypeLookup testingTypeLookup;

        private List<TestingTypeComm> testingTypes;

        private bool enabled;

        public int id
        {
            get
            {
                return sessionId;
            }
            private set
            {
                sessionId = value;
            }
        }

        public TeacherComm Teacher
        {
            get
            {
                return teacher;
            }
            private set
            {
                teacher = value;
            }
        }

        public GroupComm Group
        {
            get
            {
                return group;
            }
            private set
            {
                group = value;
            }
        }

        public GroupSession(int id, TeacherComm teacher, GroupComm group)
        {
            enabled = true;
            this.id = id;
            Teacher = teacher;
            Group = group;
            sessions = new List<TestSession>();
            students = new List<StudentComm>();
            studentTests = new List<StudentTestId>();
            lessonsByStudent = new Dictionary<StudentComm, List<LessonComm>>();
            // SessionHost forwards every GetTestingType call to the cache it is given here.
            testingTypeLookup = new SessionHost(QuestionDataCache.GetInstance());
        }

        /// <summary>
        /// The testing types open to students, read once.
        /// </summary>
        public List<TestingTypeComm> GetTestingTypes()
        {
            // The ?? assignment fills testingTypes on the first call only, so later calls return
            // that same list and do not see later changes in the cache. An empty result is still a
            // non-null list and is kept.
            return testingTypes ?? (testingTypes = QuestionDataCache.GetInstance().GetTestingTypes()
                .Where(t => t.forStudent).Select(t => testingTypeLookup.GetTestingType(t.id)).ToList());
        }
    }
}
