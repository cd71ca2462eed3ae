using System;
using TestingComponent.Classes;
using CommunicationsClasses.Contracts;
using TestingComponent.Views;
using System.Windows;
using CustomWpfControls;
using CustomWpfControls.Classes;
using CommunicationsClasses.Others;
using System.Windows.Input;

namespace TestingComponent.Controllers
{
	/// <summary>
	/// Drives the left-panel menu that either starts practice or returns to question review,
	/// depending on test state, server link and form state transitions.
	/// </summary>
	public class StartStopPracticeController : BaseControllerViewModel
	{
		private  StudentTestState _state;
		private MainFormStates _enteredState;
		private MainFormStates _previousState;
        private bool _isPracticeAvailable;
		private bool _showBackButton;
		private bool _isMenuVisible;

		private StartStopPracticeView StartStopView { get { return (StartStopPracticeView)View; } }

		public StartStopPracticeController()
		{
			IsActive = true;
		}

        protected override void OnInitController(BaseController source)
        {
            MenuCommand = new RelayCommand(RaiseMenuClicked);
            StartStopView.DataContext = this;
            IsPracticeAvailable = false;
            ShowBackButton = false;
            HeaderController.AddControlToLeftPanel(View);
        }

        public override void OnUpdateTestState(StudentTestState state)
        {
			bool finalResult = false;
			// On the main window with no test loaded, practice is allowed; a loaded test below
			// overrides this.
			if (state.Controller == ControllerType.Local && state.TestInformation == null) finalResult = true;
			if (state.Controller == ControllerType.Local) finalResult = true;

			if (state.Controller == ControllerType.Local && state.TestInformation != null)
				finalResult = state.TestInformation.State.Has(TestStates.WarningPassed);
			else if (state.TestInformation != null)
			{
				// Later branches only add permission; an ended test stays allowed only while
				// waiting for start or when its theme is training.
				if (state.TestInformation.State.Has(TestStates.WarningPassed)) finalResult = true; // Разрешаем начинать с окончательного предупреждения
				else if (state.TestInformation.State.Has(TestStates.Blocked)) finalResult = true; // Разрешаем начинать из заблокированного состояния - если наш, то будет проверка на IP-адрес
				else if (state.TestInformation.State.Has(TestStates.Finished))
				{
					if (state.TestInformation.State.Has(TestStates.WaitingForTicketStart) || state.TestInformation.Theme.IsTraining) finalResult = true;
					else finalResult = false;
				}
			}

			// This check runs last so a lost server link overrides every earlier permission.
			if (state.NetworkStatus == null || !state.NetworkStatus.NetworkState.Has(NetworkTestStates.Connected)) finalResult = false; // Запрещаем при отсутствии связи с сервером

			IsPracticeAvailable = finalResult;
			// Menu visibility is reset together with availability on every test-state update.
			IsMenuVisible = finalResult;

			_state = state;
        }

		public override void OnKeyPressed(KeyEventArgs e)
		{
			if (IsMenuVisible)
			{
				// && binds tighter than ||, so Alt is required only for Left; Escape and Back
				// alone are enough.
				if (e.Key == Key.Escape || e.Key == Key.Back || e.SystemKey == Key.Back || e.SystemKey == Key.Left && Keyboard.Modifiers.Has(ModifierKeys.Alt))
				{
					e.Handled = true;
					RaiseMenuClicked();
				}
			}

			base.OnKeyPressed(e);
		}

        /// <summary>
        /// The mediator passes the state being entered first and the state left second.
        /// </summary>
        internal override void SwitchControlersTo(MainFormStates stateToSwitch, MainFormStates prevState)
        {
			_enteredState = stateToSwitch;
			_previousState = prevState;

			// Back is offered when practice setup is entered from anything other than the
			// synopsis.
			ShowBackButton = stateToSwitch == MainFormStates.InitializingPractice && prevState != MainFormStates.Synopsis;
			if (prevState == MainFormStates.FinishedForcibly || stateToSwitch == MainFormStates.FinishedForcibly || prevState == MainFormStates.Synopsis) IsMenuVisible = false;
			// Entering the synopsis forces the menu on, so the student can leave it, even if the last
			// test-state update had disabled practice.
			if (stateToSwitch == MainFormStates.Synopsis) IsMenuVisible = IsPracticeAvailable = true;
			if (stateToSwitch == MainFormStates.ThemeTrainingDetails) ShowBackButton = IsMenuVisible = true;
        }

        /// <summary>
        /// Stays active when the work area changes: its view lives in the header, not in the work
        /// grid, so it must keep getting the mediator's events.
        /// </summary>
        public override void Unload()
        {
        }

        public ICommand MenuCommand { get; set; }

        /// <summary>
        /// Notifies MenuText and IsMenuVisible rather than itself, because the text depends on this
        /// flag.
        /// </summary>
        public bool IsPracticeAvailable { get { return _isPracticeAvailable; } set { _isPracticeAvailable = value; RaisePropertyChanged(() => MenuText); RaisePropertyChanged(() => IsMenuVisible); } }

		/// <summary>
		/// ShowBackButton takes precedence over availability when choosing the caption.
		/// </summary>
		public String MenuText { get { if (ShowBackButton) return "Вернуться к просмотру вопросов"; if (IsPracticeAvailable) return "На стартовую страницу"; return "Практика не доступна"; } }

		public bool ShowBackButton { get { return _showBackButton; } set { _showBackButton = value; RaisePropertyChanged(() => MenuText); RaisePropertyChanged(() => IsMenuVisible); } }

		public bool IsMenuVisible { get { return _isMenuVisible; } set { _isMenuVisible = value; RaisePropertyChanged(() => MenuText); RaisePropertyChanged(() => IsMenuVisible); } }

		public void RaiseMenuClicked()
		{
			if (ShowBackButton)
			{
				if (this._enteredState == MainFormStates.ThemeTrainingDetails)
				{
					Mediator.RaiseSwitchToState(MainFormStates.InitializingPractice, null);
					return;
				}

				Mediator.RaiseRestoreCurrentState();
				return;
			}

			if (IsPracticeAvailable) 
			{
				Mediator.RaiseSwitchToState(MainFormStates.InitializingPractice, null);
				return;
			}

			// Reached only when neither back nor practice applies; callers must keep the menu
			// hidden in that state.
			throw new InvalidOperationException();
		}
	}
}
