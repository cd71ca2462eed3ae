using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using System.Data.Common;

namespace TestingTypes
{
    public class TestingTypeLoader
    {
        /// <summary>
        /// Holds no state; the constructor does nothing.
        /// </summary>
        public TestingTypeLoader()
        {
        }

        /// <summary>
        /// Builds a testing type from the current TestingType row.
        /// </summary>
        public TestingTypeComm Read(DbDataReader r)
        {
            return new TestingTypeComm
            {
                id = Int(r, "id"), themeName = r["themeName"] as string, themeTag = r["themeTag"] as string, shortName = r["shortName"] as string,
                isTheme = Int(r, "isTheme") != 0, isChapter = Int(r, "isChapter") != 0, forStudent = Int(r, "forStudent") != 0,
                containOnlyChapters = Int(r, "containOnlyChapters") != 0, containOnlyThemes = Int(r, "containOnlyThemes") != 0,
                isComplex = Int(r, "isComplex") != 0, isExam = Int(r, "isExam") != 0, ticketsCount = Int(r, "ticketsCount"),
                maxErrorCount = Int(r, "maxErrorCount"), maxErrorPerTicketCount = Int(r, "maxErrorPerTicketCount"),
                questionsPerTicketCount = Int(r, "questionsPerTicketCount"), testDuration = Int(r, "testDuration"),
                asOneTicket = Int(r, "asOneTicket") != 0, continueOnError = Int(r, "continueOnError") != 0, Level = Int(r, "Level"),
                SortOrder = Int(r, "SortOrder"), IsTraining = Int(r, "IsTraining") != 0, IgnoreQuestionGroups = Int(r, "IgnoreQuestionGroups") != 0,
                LessonType = (LessonTypes)Int(r, "LessonType"),
                UnderlyingObject = new ExternalBaseThemeId { Id = Int(r, "UnderlyingId"), Source = (ThemeTables)Int(r, "Source") }
            };
        }

        private static int Int(DbDataReader r, string column)
        {
            return r[column] is System.DBNull ? 0 : System.Convert.ToInt32(r[column]);
        }
    }
}
