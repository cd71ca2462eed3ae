using System;
using System.Collections.Generic;
using System.Windows.Controls;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using TestingComponent.Views;

namespace MainForm
{
    internal partial class StudentMainFormController
    {
        /// <summary>
        /// The children's screens: their menu (which also leads to the synopsis), testing and results,
        /// and every other state the form switches to.
        /// </summary>
        void InitDependenceStateToControlerAndView()
        {
            var menuState = new Tuple<BaseController, Control>(new MenuController(), new MenuView());
            var showResultsState = new Tuple<BaseController, Control>(new ShowResultsController(), new ChildrenShowResultsView());
            DependenceStateToControlerAndView = new Dictionary<MainFormStates, Tuple<BaseController, Control>>()
            {
                {MainFormStates.InitializingPractice, menuState},
                {MainFormStates.FinishedForcibly, menuState},
                {MainFormStates.ServerIsUnavailable, new Tuple<BaseController, Control>(new DummyController(), new ServerUnavailableView())},
                {MainFormStates.Synopsis, new Tuple<BaseController, Control>(new SynopsisController(), new SynopsisView())},
                {MainFormStates.LookingThroughResults, new Tuple<BaseController, Control>(new ViewSummaryResultController(), new ChildrenViewSummaryResultView())},
                {MainFormStates.ComputerIsFree, new Tuple<BaseController, Control>(new DummyController(), new WarningReadyView())},
                {MainFormStates.FinishedAndPassed, showResultsState},
                {MainFormStates.FinishedAndUnpassed, showResultsState},
                {MainFormStates.StartNewTicket, new Tuple<BaseController, Control>(new WaitingForUserController(), new WaitingForUserView())},
                {MainFormStates.Testing, new Tuple<BaseController, Control>(new TestController(), new ChildrenTestView())},
                {MainFormStates.StartStopPractice, new Tuple<BaseController, Control>(new StartStopPracticeController(), new StartStopPracticeView())},
                {MainFormStates.ThemeTrainingDetails, new Tuple<BaseController, Control>(new PracticeViewModel(), new ThemeTrainingDetailsView())},
            };
        }
    }
}
