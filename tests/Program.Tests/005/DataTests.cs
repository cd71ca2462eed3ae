using System;
using System.Collections.Generic;
using System.Linq;
using App.Questions.Cache;
using CommunicationsClasses;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using Questions;
using RandomPicks;
using Requests;
using StudentTesting;
using TestEngine.DataAccess;
using TestEngine.StateMapping;
using ThemeData;
using TicketSessions;
using XmlStorage;
using Xunit;

namespace Program.Tests.Engine
{
    public class DataTests : IDisposable
    {
        private readonly StandInReader db = new StandInReader();

        public void Dispose() => db.Dispose();

        [Fact]
        public void Readers_LoadTestingTypesQuestionsAndTickets()
        {
            var catalog = new ThemeCatalog(db);
            var types = catalog.ThemeIdToThemeMap.Values;
            Assert.Equal(134, types.Single(t => t.IsTraining && t.containOnlyChapters).id);
            Assert.Equal(new[] { 11, 12 }, catalog.GetChildren(100).Select(t => t.id));
            Assert.Equal(new List<int> { 1 }, catalog.ThemeIdToThemeMap[200].Category);
            Assert.Equal(Enumerable.Range(1, 12), catalog.GetQuestionIds(11, new List<int> { 1 }));
            Assert.Equal(24, catalog.GetQuestionIds(200, new List<int> { 1 }).Count);
            Assert.Equal(new[] { 1 }, catalog.ReadSubjects().Single().ThemeIds);

            var cache = new QuestionCache(db);
            var question = cache.GetQuestion(1);
            Assert.Equal(new[] { 11, 12, 13 }, question.answers.Select(a => a.id));
            Assert.Equal(12, question.answers.Single(a => a.IsTrue).id);
            Assert.Equal("1.1", question.PddItems.Single().Number);
            Assert.Equal(24, cache.GetCategoryMaps()[1].Count);

            var tickets = new CatTicketReader(db).GetTickets();
            Assert.Equal(new[] { 1001, 1002 }, tickets.Select(t => t.id));
            Assert.Equal(new[] { 7, 8, 9, 10, 11, 12 }, tickets[1].QuestionIds);
        }

        [Fact]
        public void ReadCategories_MakesTheDatabasesCategoriesAvailable()
        {
            Category.AvailableCategories.Clear();
            Assert.Equal("B", new ThemeCatalog(db).ReadCategories().Single().Name);
            Assert.True(Category.IsCategoryAvailable(1));
        }

        [Theory]
        [InlineData(false, 0, 2, "1,2", 12)]
        [InlineData(true, 0, 2, "1,2", 6)]
        [InlineData(false, 2, 1, "2", 6)]
        public void CreateTickets_SplitsByGroupsFromTheChosenTicket(bool ignoreGroups, int startFromTicket, int tickets, string numbers, int groupCount)
        {
            var type = new ThemeCatalog(db).ThemeIdToThemeMap[200].Clone();
            type.ticketsCount = tickets;
            type.IgnoreQuestionGroups = ignoreGroups;
            type.StartFromTicket = startFromTicket;
            var created = RequestHandler.CreateTickets(type, Enumerable.Range(1, 24).ToList(), new QuestionCache(db), new RandomPicker());
            Assert.Equal(numbers, string.Join(",", created.Select(t => t.TicketState.TicketNumber)));
            Assert.All(created, t => Assert.Equal(6, t.Questions.Count));
            var groups = created.SelectMany(t => t.Questions.Select(q => q.Question.groupId)).Distinct().OrderBy(g => g);
            Assert.Equal(Enumerable.Range(Math.Max(startFromTicket - 1, 0) * 6 + 1, groupCount), groups);
            Assert.Equal(TimeSpan.FromMinutes(20), created[0].TicketState.DefaultTime);
        }

        [Fact]
        public void FinishedTicket_GivesProgressHistoryRetestAndResets()
        {
            var cache = new QuestionCache(db);
            var catalog = new ThemeCatalog(db);
            var type = catalog.ThemeIdToThemeMap[135].Clone();
            type.Category = new List<int> { 1 };
            type.Ticket = new CatTicketReader(db).GetTickets()[0];
            type.ExternalThemes = new List<ExternalThemeComm> { new ExternalThemeComm(1) };
            type.ticketsCount = 1;
            var session = new TestSession(type, new StudentTestId { Student = new StudentComm { id = -1 }, testID = GlobalSettings.PracticeGroupTest });
            foreach (var ticket in RequestHandler.CreateTickets(type, type.Ticket.QuestionIds, cache, new RandomPicker()))
            {
                session.AddTicket(ticket);
            }
            session.BeginTickets();
            session.StartNewTicket(GlobalSettings.RandomTicket);
            for (int i = 0; i < 6; i++)
            {
                var current = session.TestInformation.GetCurrentTicketState().CurrentQuestion;
                session.SetAnswer(current.answers.First(a => a.IsTrue == (current.id != 2)));
                session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
            }
            Assert.True(session.TestInformation.State.HasFlag(TestStates.Finished | TestStates.Passed));

            var mapper = new TicketStateMapper(db);
            mapper.SaveLesson(-1, type, session.TestInformation.TicketsState.ToList());
            var progress = mapper.GetStudentProgress(-1, 1);
            Assert.Equal(6, progress.QuestionToResultsMap.Count);
            Assert.False(progress.QuestionToResultsMap[2].IsPassed);
            Assert.Equal(42, progress.GetProgress(101, 1, (int)LessonTypes.ThemeTicket));
            Assert.Equal(21, progress.GetProgress(100, 1, (int)LessonTypes.ThemeTicket));
            Assert.Equal(new[] { 1, 3, 4, 5, 6 }, progress.TicketToQuestionsMap[LessonTypes.ThemeTicket][1].OrderBy(i => i));

            var lesson = mapper.GetStudentHistory(-1, null).TestHistory.Single();
            Assert.Equal(1, lesson.Theme.id);
            Assert.True(lesson.IsPass);
            Assert.Equal(1, int.Parse(lesson.Tickets.Single().TicketNumber));
            Assert.Equal(QuestionStates.Mistaken, lesson.Tickets[0].QuestionsState.Single(q => q.ID == 2).State);
            Assert.Empty(mapper.GetStudentHistory(-1, 134).TestHistory);

            var retest = TestingTypeComm.CreateRetestForServer(lesson.Tickets[0].QuestionsState.Where(q => q.State == QuestionStates.Mistaken).Select(q => q.ID).ToList());
            retest.asOneTicket = true;
            Assert.Equal(new[] { 2 }, RequestHandler.CreateTickets(retest, retest.QuestionsToRetest, cache, new RandomPicker()).Single().Questions.Select(q => q.Question.id));

            mapper.ResetStatistic(-1, 1, 102, false);
            Assert.Equal(6, mapper.GetStudentProgress(-1, 1).QuestionToResultsMap.Count);
            mapper.ResetStatistic(-1, 1, 101, false);
            Assert.Empty(mapper.GetStudentProgress(-1, 1).QuestionToResultsMap);
            mapper.SaveLesson(-1, type, session.TestInformation.TicketsState.ToList());
            mapper.ResetStatistic(-1, 1, null, true);
            Assert.Empty(mapper.GetStudentProgress(-1, 1).QuestionToResultsMap);
        }

        [Fact]
        public void Layouts_AreKeptPerStudent()
        {
            var store = new XmlDataStore(null);
            int student = new Random().Next(100000, 900000);
            Assert.Equal(3, store.LoadLayout(student).QuizTicketCount);
            store.SaveLayout(student, new UserLayout { QuizTicketCount = 5 });
            store.SaveLayout(student + 1, new UserLayout { QuizTicketCount = 7 });
            Assert.Equal(5, store.LoadLayout(student).QuizTicketCount);
            Assert.Equal(7, store.LoadLayout(student + 1).QuizTicketCount);
        }
    }
}
