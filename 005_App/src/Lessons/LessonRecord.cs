/*
 * Turns the current row of a lesson query into a LessonComm; the reader constructor reads it at
 * once, while the empty constructor leaves Lesson null.
 */
using System.Data.Common;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;

namespace Lessons
{
    public partial class LessonRecord
    {
        public LessonComm Lesson;

        public LessonRecord()
        {
        }

        public LessonRecord(DbDataReader reader)
        {
            ReadLesson(reader);
        }

        /// <summary>
        /// Reads the current Lesson row; Theme carries only the testing type's id.
        /// </summary>
        private void ReadLesson(DbDataReader reader)
        {
            // Convert.ToInt32 and Convert.ToDateTime throw on a DBNull value, so id, Date,
            // LessonType, ThemeId and Mark must all be present in the row.
            int id = System.Convert.ToInt32(reader["id"]);
            var date = System.Convert.ToDateTime(reader["Date"]);
            // The lesson's id and date are repeated in its single result, which ties the result
            // back to this lesson.
            Lesson = new LessonComm
            {
                id = id, LessonType = System.Convert.ToInt32(reader["LessonType"]), Name = reader["Name"] as string, Date = date,
                Theme = new TestingTypeComm { id = System.Convert.ToInt32(reader["ThemeId"]) },
                LessonResults = new[] { new LessonResultComm { LessonID = id, Date = date, Mark = new MarkComm { Value = System.Convert.ToInt32(reader["Mark"]) } } }
            };
        }
    }
}
