/*
 * Maps the current row of a testing-type query onto a TestingTypeComm. Numeric and flag columns go
 * through Int, which reads a database null as 0, so a missing flag is false and a missing count is
 * zero; any nonzero value counts as true. Text columns use "as string", which yields null for a
 * database null.
 */
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using System.Data.Common;

namespace TestingTypes
{
    public class TestingTypeLoader
    {
        public TestingTypeLoader()
        {
        }

        /// <summary>
        /// Builds a testing type from the current TestingType row.
        /// </summary>
        public TestingTypeComm Read(DbDataReader reader)
        {
            // LessonType and Source are plain casts of the stored integer, so a number with no
            // matching name still becomes an enum value instead of causing an error.
            return new TestingTypeComm
            {
                id = Int(reader, "id"), themeName = reader["themeName"] as string, themeTag = reader["themeTag"] as string, shortName = reader["shortName"] as string,
                isTheme = Int(reader, "isTheme") != 0, isChapter = Int(reader, "isChapter") != 0, forStudent = Int(reader, "forStudent") != 0,
                containOnlyChapters = Int(reader, "containOnlyChapters") != 0, containOnlyThemes = Int(reader, "containOnlyThemes") != 0,
                isComplex = Int(reader, "isComplex") != 0, isExam = Int(reader, "isExam") != 0, ticketsCount = Int(reader, "ticketsCount"),
                maxErrorCount = Int(reader, "maxErrorCount"), maxErrorPerTicketCount = Int(reader, "maxErrorPerTicketCount"),
                questionsPerTicketCount = Int(reader, "questionsPerTicketCount"), testDuration = Int(reader, "testDuration"),
                asOneTicket = Int(reader, "asOneTicket") != 0, continueOnError = Int(reader, "continueOnError") != 0, Level = Int(reader, "Level"),
                SortOrder = Int(reader, "SortOrder"), IsTraining = Int(reader, "IsTraining") != 0, IgnoreQuestionGroups = Int(reader, "IgnoreQuestionGroups") != 0,
                LessonType = (LessonTypes)Int(reader, "LessonType"),
                UnderlyingObject = new ExternalBaseThemeId { Id = Int(reader, "UnderlyingId"), Source = (ThemeTables)Int(reader, "Source") }
            };
        }

        private static int Int(DbDataReader reader, string column)
        {
            // For example, a null ticketsCount becomes 0, and CreateTickets then works out the
            // number of tickets from the questions instead.
            return reader[column] is System.DBNull ? 0 : System.Convert.ToInt32(reader[column]);
        }
    }
}
