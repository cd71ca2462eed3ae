using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using CustomWpfControls.Classes;
using Xunit;

namespace Program.Tests.CustomControls
{
    public class SelectionModelTests
    {
        [Fact]
        public void UserPickSelectsOnlyThatItemAndReportsItsValue()
        {
            var model = new SelectableModel<int> { 1, 2, 3 };
            var reported = new List<int>();
            model.UserSelectedItem = reported.Add;
            model.ItemSelected += i => reported.Add(i * 10);

            model.SelectCommand.Execute(model[1]);

            Assert.Same(model[1], model.SelectedItem);
            Assert.Equal(new[] { false, true, false }, model.Select(i => i.IsSelected));
            Assert.Equal(new[] { 2, 20 }, reported);
        }

        [Fact]
        public void SelectItemSelectsByValueWithoutReporting()
        {
            var model = new SelectableModel<int>();
            model.AddItem(5);
            model.AddItem(7);
            model.AddItem(1, 0);
            bool reported = false;
            model.UserSelectedItem = i => reported = true;

            model.SelectItem(7);

            Assert.Equal(new[] { 1, 5, 7 }, model.Items);
            Assert.Equal(7, model.SelectedItem.Item);
            Assert.False(reported);
        }

        [Fact]
        public void FocusMovesFromTheSelectionAndStopsAtTheEnds()
        {
            var model = new SelectableModel<string> { "a", "b", "c" };
            model.SelectItem("b");

            Assert.Equal("c", model.GetNextValue());
            Assert.Equal("c", model.GetNextValue());
            Assert.Equal("b", model.GetPrevValue());
            Assert.Equal(new[] { false, true, false }, model.Select(i => i.IsFocused));
        }

        [Fact]
        public void GroupedQuestionButtonReportsQuestionIndexAndFollowsStateUpdates()
        {
            var picked = new List<int>();
            var vm = new GroupedQuestionsViewModel(picked.Add);
            vm.LoadFrom(Ticket(QuestionStates.UnAnswered, QuestionStates.UnAnswered));
            vm.LoadFrom(Ticket(QuestionStates.Correct, QuestionStates.UnAnswered));

            var groups = vm.State;
            Assert.Equal(2, groups.Count);
            Assert.Equal(QuestionStates.Correct, groups[0][0].Item.state);
            groups[1].SelectCommand.Execute(groups[1][0]);
            Assert.Equal(new[] { 11 }, picked);
        }

        private static StudentTestInformation Ticket(QuestionStates first, QuestionStates second)
        {
            return new StudentTestInformation
            {
                TicketsState = new[]
                {
                    new TicketState
                    {
                        QuestionsState = new List<QuestionStateComm>
                        {
                            new QuestionStateComm { ID = 100, Index = 10, GroupId = 1, State = first },
                            new QuestionStateComm { ID = 101, Index = 11, GroupId = 2, State = second },
                        }
                    }
                }
            };
        }
    }
}
