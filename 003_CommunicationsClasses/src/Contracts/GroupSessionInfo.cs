/*
 * Gathers everything about one group's session in a single transferable object: group, test,
 * teacher, students, planned and held lessons, available tests and current results. It has no
 * logic of its own.
 */
using System;
using System.Collections.Generic;
using CommunicationsClasses.Others;

namespace CommunicationsClasses.Contracts
{
    [NetDataContract]
    public class GroupSessionInfo
    {
        public GroupComm Group { get; set; }
        public TestDescriptionComm TestId { get; set; }
        public TeacherComm Teacher { get; set; }
        public List<StudentComm> Students { get; set; }
        public LessonComm[] PlannedLessons { get; set; }
        public List<TestingTypeComm> AvailableTests { get; set; }
        public List<StudentTestState> StudentsCurrentResults { get; set; }
        public List<LessonComm> Lessons { get; set; }
        /// <summary>
        /// Each tuple pairs one student with that student's lessons.
        /// </summary>
        public List<Tuple<StudentComm, List<LessonComm>>> StudentToResultsMap { get; set; }
    }
}
