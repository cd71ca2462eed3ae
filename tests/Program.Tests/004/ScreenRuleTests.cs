using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using Xunit;

namespace Program.Tests.Screens
{
    public class ScreenRuleTests
    {
        static StudentTestInformation Test(bool isExam, params QuestionStates[] states)
        {
            var ticket = new TicketState { TicketNumber = "7", QuestionsState = states.Select((s, i) => new QuestionStateComm { Index = i, State = s }).ToList() };
            return new StudentTestInformation { Theme = new TestingTypeComm { isExam = isExam, themeName = "Темы" }, TicketsState = new[] { ticket } };
        }

        [Theory]
        [InlineData(QuestionStates.CorrectCurrent, true, true)]
        [InlineData(QuestionStates.Mistaken, false, false)]
        [InlineData(QuestionStates.Inactive, true, true)]
        [InlineData(QuestionStates.UnAnswered, false, null)]
        public void QuestionInGroupStateReadsTheFlags(QuestionStates state, bool isCurrent, bool? isCorrect)
        {
            var row = new QuestionInGroupState(1, 10, state);

            Assert.Equal(isCurrent, row.IsCurrent);
            Assert.Equal(isCorrect, row.IsCorrect);
        }

        [Theory]
        [InlineData(3, 2, 66)]
        [InlineData(0, 0, 0)]
        public void TicketDetailsPercentageTruncates(int questions, int answered, int percent)
        {
            var ticket = new TicketDetails(1) { QuestionsCount = questions };
            var raised = new List<string>();
            ticket.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            ticket.AnsweredQuestionsCount = answered;

            Assert.Equal(percent, ticket.Persentage);
            Assert.Equal(new[] { "AnsweredQuestionsCount", "Persentage" }, raised);
        }

        [Fact]
        public void ChapterDetailsCountsPassedAttempts()
        {
            var passed = new QuestionAnsweringAttempt { DateToAnswerMap = new Dictionary<System.DateTime, bool> { { new System.DateTime(2020, 1, 1), true } } };
            var failed = new QuestionAnsweringAttempt { DateToAnswerMap = new Dictionary<System.DateTime, bool> { { new System.DateTime(2020, 1, 1), false } } };
            var chapter = new ChapterDetails(new TestingTypeComm());
            Assert.Equal("0%", chapter.PersentageString);

            chapter.Attempts = new List<QuestionAnsweringAttempt> { passed, failed, failed };

            Assert.Equal(1, chapter.PassedCount);
            Assert.Equal("33%", chapter.PersentageString);
        }

        // The title of a test names the theme and, after the first ticket, the previous one.
        [Fact]
        public void ThemeNameOfATestNamesThePreviousTicket()
        {
            var info = Test(true);
            info.TicketsState = new[] { new TicketState { TicketNumber = "3" }, new TicketState { TicketNumber = "8" } };
            Assert.Equal("Темы", ThemeNameConverter.GetThemeName(info.Theme, info, null));

            info.CurrentTicketIndex = 1;
            Assert.Equal("Темы (предыдущий билет № 3)", ThemeNameConverter.GetThemeName(info.Theme, info, null));
        }

        [Fact]
        public void ThemeNameInTrainingShowsGroupsTicketAndRetest()
        {
            var info = Test(false);
            info.State = TestStates.Practice;
            info.Theme.containOnlyThemes = true;
            Assert.Equal("Темы. Группы вопросов. Билет 7", ThemeNameConverter.GetThemeName(info.Theme, info, null));

            info.Theme.themeName = TestingTypeComm.RetestStr + " (N2)";
            info.Theme.ExternalThemes = Enumerable.Range(1, 7).Select(i => new ExternalThemeComm(i)).ToList();
            Assert.Equal("Повтор: [retest] (N2)", ThemeNameConverter.GetThemeName(info.Theme, info, null));
        }
    }
}
