using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using Questions;
using StudentTesting;
using TicketSessions;
using Xunit;

namespace Program.Tests.Engine
{
    public class EngineTests
    {
        internal static QuestionComm Question(int id, int group)
        {
            var question = new QuestionComm { id = id, groupId = group, text = "q" + id };
            for (int k = 1; k <= 3; k++)
            {
                question.answers.Add(new AnswerComm { id = id * 10 + k, QuestionId = id, SortOrder = k, IsTrue = k == 2, Text = "a" + k });
            }
            return question;
        }

        private static TicketSession Ticket(int maxWrong, TimeSpan time, params int[] ids)
        {
            return new TicketSession("1", ids.Select(id => new QuestionItem(Question(id, id), true)).ToList(), time, maxWrong);
        }

        private static TestSession Start(TestingTypeComm type, TicketSession ticket)
        {
            var session = new TestSession(type, new StudentTestId { Student = new StudentComm { id = -1 }, testID = GlobalSettings.PracticeGroupTest });
            session.AddTicket(ticket);
            session.BeginTickets();
            return session;
        }

        private static void Answer(TestSession session, bool right)
        {
            int id = session.TestInformation.GetCurrentTicketState().CurrentQuestion.id;
            session.SetAnswer(new AnswerComm { id = id * 10 + (right ? 2 : 3) });
        }

        private static int Current(TestSession session) => session.TestInformation.GetCurrentTicketState().CurrentQuestionIndex;

        [Fact]
        public void Practice_AnswersNavigatesAndFinishes()
        {
            var session = Start(new TestingTypeComm { IsTraining = true, maxErrorCount = 5 }, Ticket(5, TimeSpan.Zero, 1, 2, 3, 4));
            var ticket = session.TestInformation.GetCurrentTicketState();
            Assert.True(session.TestInformation.State.HasFlag(TestStates.Started | TestStates.Practice));
            Assert.Equal(new[] { 1, 2, 3, 4 }, ticket.QuestionsState.Select(q => q.ID));
            Assert.Equal(QuestionStates.Current, ticket.QuestionsState[0].State);

            Answer(session, true);
            Assert.Equal(1, session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion).TestInformation.GetCurrentTicketState().CurrentQuestionIndex);
            Answer(session, false);
            session.GetQuestionForStudent(GlobalSettings.NextQuestion);
            session.GetQuestionForStudent(GlobalSettings.NextQuestion);
            Assert.Equal(3, Current(session));
            session.GetQuestionForStudent(GlobalSettings.PrevUnansweredQuestion);
            Assert.Equal(2, Current(session));
            session.GetQuestionForStudent(GlobalSettings.PrevQuestion);
            Assert.Equal(1, Current(session));
            Assert.Equal(QuestionStates.Mistaken | QuestionStates.Current, ticket.QuestionsState[1].State);
            Assert.Equal(QuestionStates.Correct, ticket.QuestionsState[0].State);
            Assert.Equal(QuestionStates.Mistaken, session.TestInformation.AllQuestionsState[2]);
            Assert.False(session.TestInformation.State.HasFlag(TestStates.Finished));

            session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
            Answer(session, true);
            session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
            Assert.Equal(3, Current(session));
            Answer(session, true);

            var state = session.TestInformation.State;
            Assert.True(state.HasFlag(TestStates.Finished | TestStates.LookingThroughResults | TestStates.Passed));
            Assert.Equal(TestStates.Started | TestStates.Finished | TestStates.Passed, ticket.State);
            Assert.Equal(7.5m, ticket.Score);
            Assert.Equal(ticket.Score, session.TestInformation.Clone().GetCurrentTicketState().Score);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ErrorLimit_FailsTicketUnlessContinueOnError(bool continueOnError)
        {
            var session = Start(new TestingTypeComm { maxErrorCount = 10, continueOnError = continueOnError },
                new TicketSession("1", new[] { 1, 2, 3, 4 }.Select(id => new QuestionItem(Question(id, id), false)).ToList(), TimeSpan.Zero, 1) { ContinueOnError = continueOnError });
            session.StartNewTicket(GlobalSettings.CurrentTicket);
            Answer(session, false);
            session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
            Answer(session, false);
            var ticket = session.TestInformation.GetCurrentTicketState();
            Assert.Equal(!continueOnError, session.TestInformation.State.HasFlag(TestStates.Finished));
            if (continueOnError)
            {
                session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
                Answer(session, true);
                session.GetQuestionForStudent(GlobalSettings.NextUnansweredQuestion);
                Answer(session, true);
            }
            Assert.Equal(TestStates.Started | TestStates.Finished | TestStates.Failed, ticket.State);
            Assert.True(session.TestInformation.State.HasFlag(TestStates.Finished | TestStates.Failed));
        }

        [Fact]
        public void StoppedTest_EndsTheRunningTicketFailedWithItsResults()
        {
            var session = Start(new TestingTypeComm { IsTraining = true, maxErrorCount = 5 }, Ticket(5, TimeSpan.Zero, 1, 2, 3));
            Answer(session, true);
            session.SetStarted(false);
            Assert.Equal(TestStates.Started | TestStates.Finished | TestStates.Failed, session.TestInformation.GetCurrentTicketState().State);
            Assert.Equal(TestStates.Practice | TestStates.Finished | TestStates.LookingThroughResults | TestStates.Failed, session.TestInformation.State);
        }

        [Fact]
        public void TimedTicket_EndsAndRaisesUpdate()
        {
            var session = Start(new TestingTypeComm { maxErrorCount = 5 }, Ticket(5, TimeSpan.FromMilliseconds(200), 1, 2));
            Assert.True(session.TestInformation.State.HasFlag(TestStates.WaitingForTicketStart));
            var raised = new ManualResetEventSlim();
            session.update += raised.Set;
            session.StartNewTicket(0);
            Assert.True(raised.Wait(5000));
            var ticket = session.TestInformation.GetCurrentTicketState();
            Assert.True(ticket.IsTimeIsUp);
            Assert.NotEqual(DateTime.MinValue, ticket.EndTime);
            Assert.True(session.TestInformation.State.HasFlag(TestStates.Finished | TestStates.Failed));
        }

        [Fact]
        public void RandomisedAnswers_LeaveSharedListAlone()
        {
            var question = Question(5, 1);
            var orders = new HashSet<string>();
            for (int i = 0; i < 40; i++)
            {
                var item = new QuestionItem(question, true);
                Assert.Equal(52, item.CorrectAnswer.id);
                Assert.Equal(52, item.QuestionState.SortOrder[item.QuestionState.CorrectAnswerIndex]);
                Assert.Equal(item.QuestionState.SortOrder, item.GetOrderedQuestion().answers.Select(a => a.id));
                orders.Add(string.Join(",", item.QuestionState.SortOrder));
            }
            Assert.Equal(new[] { 51, 52, 53 }, question.answers.Select(a => a.id));
            Assert.True(orders.Count > 1);
            Assert.Equal(new[] { 51, 52, 53 }, new QuestionItem(question, false).QuestionState.SortOrder);
        }
    }
}
