/*
 * Drives the top header bar. It builds a timer model as the view's data context and forwards
 * header text, testing-mode text, the time display and timer start or stop calls to it. Extra
 * controls go to the view's left panel. Unlike other controllers, it marks itself active at
 * construction without a Load call.
 */
namespace TestingComponent.Controllers {
    using System;
    using System.Windows.Controls;
    using CommunicationsClasses.Others;
    using TestingComponent.Views;
    using HeaderBarViewModel = TestingComponent.BeginTestPractice.Models.TimerModel;

    public class HeaderBarController : BaseController {
        private readonly HeaderBarViewModel _model;
        private readonly HeaderBarView _view;

        public HeaderBarController(HeaderBarView view, bool showCompName = true) {
            _view = view;
            View = _view;
            _model = new HeaderBarViewModel();
            _view.DataContext = _model;

            if (showCompName) {
                // Fills in the computer name only when requested; otherwise PcName keeps the
                // model's initial value.
                _model.PcName = PCDescriptionHelper.GetPcName().Name;
            }
            // Active from the start, so mediator broadcasts reach it without a Load call.
            IsActive = true;
        }

        public void AddControlToLeftPanel(Control control) {
            _view.AddControlToLeftPanel(control);
        }

        public void SetHeader(string header) {
            _model.Header = header;
        }

        public void SetTestingModeText(string text) {
            _model.TestingModeText = text;
        }

        public void SetTime(TimeSpan time) {
            _model.Time = time;
        }

        /// <summary>
        /// Включить секундомер
        /// </summary>
        public void StartTimer(TimeSpan startTime, bool isIncremental = true) {
            _model.StartTimer(startTime, isIncremental);
        }

        /// <summary>
        /// Остановить секундомер
        /// </summary>
        public void StopTimer() {
            _model.StopTimer();
        }

        /// <summary>
        /// Показать/спрятать время
        /// </summary>
        public void ShowHideTime(bool show) {
            _model.IsTimeVisible = show;
        }
    }
}
