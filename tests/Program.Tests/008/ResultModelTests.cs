using System;
using System.Collections.Generic;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using Xunit;

namespace Program.Tests.CustomControls
{
    public class ResultModelTests
    {
        [Theory]
        [InlineData(TestStates.Started, 0, "Тестируется")]
        [InlineData(TestStates.Started | TestStates.Finished | TestStates.Passed, 2, "Сдан – 10,0")]
        [InlineData(TestStates.Finished, 1, "Не\u00A0сдан")]
        public void TestResultMarkFollowsTheTestState(TestStates state, int mark, string text)
        {
            var info = new StudentTestInformation
            {
                State = state,
                TicketsState = new[] { PassedTicket(QuestionStates.Correct, QuestionStates.Correct) },
            };

            var result = TestingResult.CreateModel(info);

            Assert.Equal(mark, result.Mark);
            Assert.Equal(text.Replace("10,0", 10m.ToString("0.0")), result.IsPass);
            Assert.Equal(2, result.Tickets[0].QuestionsState.Count);
        }

        [Fact]
        public void TicketCountsCorrectAndMistakenQuestionsByFlag()
        {
            var history = new LessonHistory { Mark = 1, IsPass = false };
            history.Tickets.Add(PassedTicket(QuestionStates.Correct, QuestionStates.MistakenCurrent, QuestionStates.UnAnswered));

            var ticket = TestingResult.CreateModel(history).Tickets[0];

            Assert.Equal(1, ticket.CorrectCount);
            Assert.Equal(1, ticket.MistakeCount);
            Assert.Equal(-1, ticket.QuestionsState[2].StudentAnswerIndex);
        }

        [Fact]
        public void ScoreIsTheAverageOfTicketsAndBlankWhenZero()
        {
            var full = PassedTicket(QuestionStates.Correct, QuestionStates.Correct);
            var half = PassedTicket(QuestionStates.Correct, QuestionStates.Mistaken);

            Assert.Equal(7.5m.ToString("0.0"), TestingResult.GetScore(new[] { full, half }));
            Assert.Equal("", TestingResult.GetScore(new[] { PassedTicket(QuestionStates.Mistaken) }));
            Assert.Equal("", TestingResult.GetScore(new TicketState[0]));
        }

        [Fact]
        public void NextPrevModelCountsLeftQuestionsAndSendsNavigationCodes()
        {
            var codes = new List<int>();
            var vm = new NextPrevQuestionViewModel(codes.Add);
            vm.UpdateState(new List<QuestionStateComm>
            {
                new QuestionStateComm { State = QuestionStates.Correct },
                new QuestionStateComm { State = QuestionStates.MistakenCurrent },
                new QuestionStateComm { State = QuestionStates.UnAnswered },
            });

            Assert.Equal(2, vm.CurrentIndex);
            Assert.Equal(3, vm.MaxIndex);
            Assert.Equal(2, vm.LeftCount);

            vm.NextCommand.Execute(null);
            vm.PrevCommand.Execute(null);
            vm.NextUnansweredCommand.Execute(null);
            vm.PrevUnansweredCommand.Execute(null);
            Assert.Equal(new[] { -1, -2, -3, -4 }, codes);
        }

        private static TicketState PassedTicket(params QuestionStates[] states)
        {
            var ticket = new TicketState { State = TestStates.Passed, QuestionsState = new List<QuestionStateComm>() };
            foreach (var s in states)
                ticket.QuestionsState.Add(new QuestionStateComm { State = s, SortOrder = new[] { 1, 2 }, StudentAnswerIDs = new List<int>() });
            return ticket;
        }
    }
}
