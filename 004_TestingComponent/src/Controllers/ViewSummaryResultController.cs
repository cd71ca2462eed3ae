/*
 * Shows a summary of Mediator.CurrentTestState. Load wraps the state in a TestingResult, counts
 * correct and mistaken questions over all tickets, takes the first ticket's time, binds itself as
 * the view's DataContext and sets a status hint; Unload undoes the hint and the binding. Escape or
 * ReturnBackCommand asks the Mediator to restore the current state. Other keys go to the
 * testResult control of whichever of two view types is loaded.
 */
using System;
using System.Linq;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using System.Windows.Controls;
using System.Windows.Input;
using CustomWpfControls;
using CustomWpfControls.Classes;
using TestingComponent.Views;

namespace TestingComponent.Controllers
{
    public class ViewSummaryResultController : BaseControllerViewModel
    {
        
        public ICommand ReturnBackCommand { get; set; }

        TestingResult _state;
        public TestingResult State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }

        private int _correctAnswerCount;
        /// <summary>
        /// кол-во правильных ответов
        /// </summary>
        public int CorrectAnswerCount
        {
            get
            {
                return _correctAnswerCount;
            }
            set
            {
                _correctAnswerCount = value;
                RaisePropertyChanged("CorrectAnswerCount");
            }
        }

        private int _mistakenAnswerCount;
        /// <summary>
        /// кол-во ошибок
        /// </summary>
        public int MistakenAnswerCount
        {
            get
            {
                return _mistakenAnswerCount;
            }
            set
            {
                _mistakenAnswerCount = value;
                RaisePropertyChanged("MistakenAnswerCount");
            }
        }

        private string _elapsedTime;
        /// <summary>
        /// затраченное время
        /// </summary>
        public string ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }
            set
            {
                _elapsedTime = value;
                RaisePropertyChanged("ElapsedTime");
            }
        }
        
        public override void Load()
        {
            base.Load();
            // Created before View.DataContext is assigned, so the command is already in place when
            // bindings first read it. It shares ReturnBack with the Escape key.
            ReturnBackCommand = new RelayCommand(ReturnBack);
            var state = Mediator.CurrentTestState;
            State=TestingResult.CreateModel(state);
            // Only the first ticket's SpentTime is shown. This needs TicketsState to hold at least
            // one ticket, or the indexing throws.
            ElapsedTime = state.TicketsState[0].SpentTime.ToString();
            // Both counts flatten the questions of every ticket, not only the first. A question
            // whose state Has neither flag falls in neither total: 10 questions with 7 Correct and
            // 2 Mistaken give 7 and 2, and one is left out.
            MistakenAnswerCount = state.TicketsState.SelectMany(t => t.QuestionsState).Count(q => q.State.Has(QuestionStates.Mistaken));
            CorrectAnswerCount = state.TicketsState.SelectMany(t => t.QuestionsState).Count(q => q.State.Has(QuestionStates.Correct));
            // Assigned after every property is filled, so the first binding pass sees the final
            // values.
            View.DataContext = this;
            StatusBarViewModel.SetText(TextResource.ViewSummaryResultManual);
        }

        public override void Unload()
        {
            // Clears the hint and the binding before base.Unload, so the view no longer holds this
            // controller. GC.Collect then forces a full collection each time the summary closes.
            StatusBarViewModel.SetText("");
            View.DataContext = null;
            GC.Collect();
            base.Unload();
        }

        public override void OnKeyPressed(KeyEventArgs e) //нажата клавиша
        {
            //обрабатываем нажатие Escape на вью до того как передавать в котнроллы вопроса или выбора ответа
            if (e.Key == Key.Escape)
            {
                // Marked handled and returned early, so the testResult control never receives
                // Escape.
                e.Handled = true;
                ReturnBack();
                return;
            }
            // Each type check runs on its own. A View of neither type ignores the key.
            if (View is ViewSummaryResultView)
                ((ViewSummaryResultView)View).testResult.KeyPress(
                    e.Key);
            if (View is ChildrenViewSummaryResultView)
                ((ChildrenViewSummaryResultView)View).testResult.KeyPress(
                    e.Key);
        }
        public void ReturnBack()
        {
            Mediator.RaiseRestoreCurrentState();
        }
    }
}
