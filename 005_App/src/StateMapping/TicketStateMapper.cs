using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using Data;
using Lessons;

namespace TestEngine.StateMapping
{
    /// <summary>
    /// Maps finished tickets to rows of the results database and back: attempts, progress, history
    /// and resets. The questions database supplies the chapter and theme maps.
    /// </summary>
    public class TicketStateMapper
    {
        private readonly IDatabaseReader database;

        public TicketStateMapper(IDatabaseReader database)
        {
            this.database = database;
            using (var stream = typeof(TicketStateMapper).Assembly.GetManifestResourceStream("TestEngine.Sql.ResultsSchema.sql"))
            {
                foreach (string statement in new StreamReader(stream).ReadToEnd().Split(';').Where(s => s.Contains("(")))
                {
                    Write(statement, null);
                }
            }
        }

        private void Write(string sql, Dictionary<string, object> parameters)
        {
            database.ExecuteResultsQuery(sql, parameters).Dispose();
        }

        private int LastId(string table)
        {
            using (var reader = database.ExecuteResultsQuery("SELECT MAX(id) FROM " + table, null))
            {
                reader.Read();
                return Convert.ToInt32(reader[0]);
            }
        }

        /// <summary>
        /// Stores one lesson with its finished tickets, their question states and one attempt per
        /// answered question. A fixed ticket's lesson belongs to the ticket's theme.
        /// </summary>
        public void SaveLesson(int studentId, TestingTypeComm theme, List<TicketState> tickets)
        {
            var now = DateTime.Now;
            bool passed = tickets.All(t => t.State.HasFlag(TestStates.Passed));
            Write("INSERT INTO Lesson (StudentId, LessonType, Name, Date, ThemeId, Mark, IsPass) VALUES (@s, @type, @name, @date, @theme, @mark, @pass)",
                new Dictionary<string, object> { { "@s", studentId }, { "@type", (int)theme.LessonType }, { "@name", theme.themeName }, { "@date", now },
                    { "@theme", theme.Ticket != null && theme.ExternalThemes?.Count > 0 ? theme.ExternalThemes[0].id : theme.id }, { "@mark", (int)Math.Round(tickets.Average(t => t.Score)) }, { "@pass", passed ? 1 : 0 } });
            int lessonId = LastId("Lesson");
            foreach (var ticket in tickets)
            {
                Write("INSERT INTO TicketResult (LessonId, TicketNumber, State, SpentTicks, DefaultTicks, StartTime, EndTime) VALUES (@l, @n, @state, @spent, @default, @start, @end)",
                    new Dictionary<string, object> { { "@l", lessonId }, { "@n", ticket.TicketNumber }, { "@state", (int)ticket.State }, { "@spent", ticket.SpentTime.Ticks },
                        { "@default", ticket.DefaultTime.Ticks }, { "@start", ticket.StartTime }, { "@end", ticket.EndTime } });
                int ticketId = LastId("TicketResult");
                foreach (var question in ticket.QuestionsState)
                {
                    var state = question.State & ~QuestionStates.Current;
                    Write("INSERT INTO QuestionResult (TicketResultId, QuestionIndex, QuestionId, GroupId, State, AnswerId, CorrectAnswerId) VALUES (@t, @i, @q, @g, @state, @a, @c)",
                        new Dictionary<string, object> { { "@t", ticketId }, { "@i", question.Index }, { "@q", question.ID }, { "@g", question.GroupId }, { "@state", (int)state },
                            { "@a", question.StudentAnswerIDs.Count > 0 ? question.StudentAnswerIDs.Last() : 0 }, { "@c", question.CorrectAnswerID } });
                    if (state != QuestionStates.UnAnswered)
                    {
                        Write("INSERT INTO QuestionAttempt (StudentId, QuestionId, QuestionGroupId, Category, LessonTypeId, Date, IsPassed) VALUES (@s, @q, @g, @c, @type, @date, @pass)",
                            new Dictionary<string, object> { { "@s", studentId }, { "@q", question.ID }, { "@g", question.GroupId }, { "@c", theme.Category.FirstOrDefault() },
                                { "@type", (int)theme.LessonType }, { "@date", now }, { "@pass", state == QuestionStates.Correct ? 1 : 0 } });
                    }
                }
            }
        }

        public StudentProgressInfoComm GetStudentProgress(int studentId, int category)
        {
            var progress = new StudentProgressInfoComm { ChapterCategoryQuestionsMap = new SerializableDictionary<int, SerializableDictionary<int, List<int>>>() };
            using (var reader = database.ExecuteResultsQuery("SELECT * FROM QuestionAttempt WHERE StudentId = @s AND Category = @c ORDER BY Date",
                new Dictionary<string, object> { { "@s", studentId }, { "@c", category } }))
            {
                while (reader.Read())
                {
                    int questionId = Convert.ToInt32(reader["QuestionId"]);
                    if (!progress.QuestionToResultsMap.ContainsKey(questionId))
                    {
                        progress.QuestionToResultsMap[questionId] = new QuestionAnsweringAttempt { QuestionId = questionId, QuestionGroupId = Convert.ToInt32(reader["QuestionGroupId"]) };
                    }
                    var attempt = progress.QuestionToResultsMap[questionId];
                    attempt.LessonTypeId = Convert.ToInt32(reader["LessonTypeId"]);
                    attempt.DateToAnswerMap[Convert.ToDateTime(reader["Date"])] = Convert.ToInt32(reader["IsPassed"]) != 0;
                }
            }
            using (var reader = database.ExecuteQuery("SELECT ThemeId, Category, QuestionId FROM ThemeQuestion WHERE Source = @source",
                new Dictionary<string, object> { { "@source", ThemeTables.Chapter.EnumValue() } }))
            {
                while (reader.Read())
                {
                    int chapter = Convert.ToInt32(reader[0]), questionCategory = Convert.ToInt32(reader[1]);
                    if (!progress.ChapterCategoryQuestionsMap.ContainsKey(chapter))
                    {
                        progress.ChapterCategoryQuestionsMap[chapter] = new SerializableDictionary<int, List<int>>();
                    }
                    if (!progress.ChapterCategoryQuestionsMap[chapter].ContainsKey(questionCategory))
                    {
                        progress.ChapterCategoryQuestionsMap[chapter][questionCategory] = new List<int>();
                    }
                    progress.ChapterCategoryQuestionsMap[chapter][questionCategory].Add(Convert.ToInt32(reader[2]));
                }
            }
            using (var reader = database.ExecuteQuery("SELECT ParentId, UnderlyingId FROM TestingType WHERE isChapter = 1 AND ParentId IS NOT NULL", null))
            {
                while (reader.Read())
                {
                    int theme = Convert.ToInt32(reader[0]);
                    if (!progress.ThemeToChapterMap.ContainsKey(theme))
                    {
                        progress.ThemeToChapterMap[theme] = new List<int>();
                    }
                    progress.ThemeToChapterMap[theme].Add(Convert.ToInt32(reader[1]));
                }
            }
            using (var reader = database.ExecuteResultsQuery("SELECT l.LessonType, t.TicketNumber, q.QuestionId FROM QuestionResult q JOIN TicketResult t ON t.id = q.TicketResultId " +
                "JOIN Lesson l ON l.id = t.LessonId WHERE l.StudentId = @s AND q.State = @correct", new Dictionary<string, object> { { "@s", studentId }, { "@correct", (int)QuestionStates.Correct } }))
            {
                while (reader.Read())
                {
                    var type = (LessonTypes)Convert.ToInt32(reader[0]);
                    if (!int.TryParse(reader[1] as string, out int number))
                    {
                        continue;
                    }
                    if (!progress.TicketToQuestionsMap.ContainsKey(type))
                    {
                        progress.TicketToQuestionsMap[type] = new Dictionary<int, List<int>>();
                    }
                    if (!progress.TicketToQuestionsMap[type].ContainsKey(number))
                    {
                        progress.TicketToQuestionsMap[type][number] = new List<int>();
                    }
                    progress.TicketToQuestionsMap[type][number].Add(Convert.ToInt32(reader[2]));
                }
            }
            return progress;
        }

        /// <summary>
        /// Lessons of the student (of one testing type when themeId is given), newest first, with
        /// their tickets. Each lesson's Theme carries only the testing type's id.
        /// </summary>
        public StudentHistoryComm GetStudentHistory(int studentId, int? themeId)
        {
            var history = new StudentHistoryComm { StudentId = studentId };
            using (var reader = database.ExecuteResultsQuery("SELECT * FROM Lesson WHERE StudentId = @s AND (@theme IS NULL OR ThemeId = @theme) ORDER BY Date DESC, id DESC",
                new Dictionary<string, object> { { "@s", studentId }, { "@theme", themeId } }))
            {
                while (reader.Read())
                {
                    var lesson = new LessonRecord(reader).Lesson;
                    history.TestHistory.Add(new LessonHistory { id = lesson.id, Date = lesson.Date, Mark = lesson.LessonResults[0].Mark.Value,
                        IsPass = Convert.ToInt32(reader["IsPass"]) != 0, LessonTypeId = lesson.LessonType, Theme = lesson.Theme });
                }
            }
            foreach (var lesson in history.TestHistory)
            {
                var ticketIds = new List<int>();
                using (var reader = database.ExecuteResultsQuery("SELECT * FROM TicketResult WHERE LessonId = @l ORDER BY id", new Dictionary<string, object> { { "@l", lesson.id } }))
                {
                    while (reader.Read())
                    {
                        ticketIds.Add(Convert.ToInt32(reader["id"]));
                        lesson.Tickets.Add(new TicketState { TicketNumber = reader["TicketNumber"] as string, State = (TestStates)Convert.ToInt32(reader["State"]),
                            SpentTime = new TimeSpan(Convert.ToInt64(reader["SpentTicks"])), DefaultTime = new TimeSpan(Convert.ToInt64(reader["DefaultTicks"])),
                            StartTime = reader["StartTime"] is DBNull ? (DateTime?)null : Convert.ToDateTime(reader["StartTime"]),
                            EndTime = Convert.ToDateTime(reader["EndTime"]), QuestionsState = new List<QuestionStateComm>() });
                    }
                }
                for (int i = 0; i < ticketIds.Count; i++)
                {
                    using (var reader = database.ExecuteResultsQuery("SELECT * FROM QuestionResult WHERE TicketResultId = @t ORDER BY QuestionIndex", new Dictionary<string, object> { { "@t", ticketIds[i] } }))
                    {
                        while (reader.Read())
                        {
                            var state = new QuestionStateComm { Index = Convert.ToInt32(reader["QuestionIndex"]), ID = Convert.ToInt32(reader["QuestionId"]),
                                GroupId = Convert.ToInt32(reader["GroupId"]), State = (QuestionStates)Convert.ToInt32(reader["State"]), CorrectAnswerID = Convert.ToInt32(reader["CorrectAnswerId"]) };
                            if (Convert.ToInt32(reader["AnswerId"]) != 0)
                            {
                                state.StudentAnswerIDs.Add(Convert.ToInt32(reader["AnswerId"]));
                            }
                            lesson.Tickets[i].QuestionsState.Add(state);
                        }
                    }
                }
            }
            return history;
        }

        /// <summary>
        /// Deletes the student's attempts in the category: all of them, or those of one chapter's
        /// questions.
        /// </summary>
        public void ResetStatistic(int studentId, int category, int? chapterId, bool all)
        {
            if (all || chapterId == null)
            {
                Write("DELETE FROM QuestionAttempt WHERE StudentId = @s AND Category = @c", new Dictionary<string, object> { { "@s", studentId }, { "@c", category } });
                return;
            }
            var questionIds = new List<int>();
            using (var reader = database.ExecuteQuery("SELECT QuestionId FROM ThemeQuestion WHERE ThemeId = @t AND Source = @source AND Category = @c",
                new Dictionary<string, object> { { "@t", chapterId.Value }, { "@source", ThemeTables.Chapter.EnumValue() }, { "@c", category } }))
            {
                while (reader.Read())
                {
                    questionIds.Add(Convert.ToInt32(reader[0]));
                }
            }
            foreach (int questionId in questionIds)
            {
                Write("DELETE FROM QuestionAttempt WHERE StudentId = @s AND Category = @c AND QuestionId = @q",
                    new Dictionary<string, object> { { "@s", studentId }, { "@c", category }, { "@q", questionId } });
            }
        }
    }
}
