using System.Data.Common;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Tools;
using CommunicationsClasses.Others;
using CommunicationsClasses.WebElements;

namespace Lessons
{
    public partial class LessonRecord
    {
        public LessonComm Lesson;

        public LessonRecord()
        {
        }

        /// <summary>
        /// Fills the record through ReadLesson; the parameterless constructor leaves Lesson null.
        /// </summary>
        public LessonRecord(DbDataReader customReader)
        {
            ReadLesson(customReader);
        }
    }
}
