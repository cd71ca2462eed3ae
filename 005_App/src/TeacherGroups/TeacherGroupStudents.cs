/*
 * Loads each group of a teacher at construction, paired with that group's students from the
 * question data cache and keyed by the group object.
 */
using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using QuestionCaching;

namespace TeacherGroups
{
    // Keeps the students of every group of a teacher
    public class TeacherGroupStudents
    {
        private static int _counter;

        private TeacherComm _teacher;

        private Dictionary<GroupComm, List<StudentComm>> _groupStudents;

        private bool _isValid;

        public TeacherGroupStudents(TeacherComm teacher)
        {
            _isValid = true;
            _teacher = teacher;
            // ToDictionary throws if two returned groups compare equal as keys.
            _groupStudents = QuestionDataCache.Instance.GetTeacherGroups(_teacher.id)
                .ToDictionary(group => group,
                              group => QuestionDataCache.Instance.GetGroupStudents(group.id));
        }
    }
}
