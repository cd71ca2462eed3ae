/*
 * Drives the student's test screen as a WPF view model: it binds itself to the view, turns
 * keyboard and button input into answer choices, navigation and answer submission, and mirrors the
 * test state into the header, timer and status bar. Test state enters through Load (from
 * Mediator), OnUpdateTestState and LoadQuestion (from CommunicationCtrl), and all paths end in
 * UpdateQuestionGroupState and UpdateTestState, which rebuild the question panels and the current
 * question. The calls must come in order: OnInitController sets the commands and DataContext, Load
 * takes the test snapshot, Loaded fetches a first question if none is shown, and Unload clears the
 * snapshot and restores windowed mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using CustomWpfControls;
using CustomWpfControls.Classes;
using CustomWpfControls.Message;
using System.Linq;
using CommunicationsClasses.Others;
using System.ComponentModel;
using System.Threading;
using TestingComponent.Classes;
using TestingComponent.Models;

namespace TestingComponent.Controllers
{
	/// <summary>
	/// Most public members are bound from the view, so every setter raises PropertyChanged, and
	/// derived texts are re-raised when their inputs change.
	/// </summary>
	public class TestController : BaseControllerViewModel
	{
		#region Fields

		/// <summary>
		/// Starts at -1 so the first state processed is applied unless its UpdateId is also -1;
		/// UpdateQuestionGroupState skips any state whose UpdateId equals the last one applied.
		/// </summary>
		private int lastUpdateId = -1;
		private Models.QuestionNumberViewModel questionsState = new Models.QuestionNumberViewModel();
		private CurrentQuestion questionData = new CurrentQuestion();
		private NextPrevQuestionViewModel chaptersTest;
		private bool canChooseAnswer = true;
		private bool showCorrectAnswer;
		private bool showResultMessage;
		private bool trainingMode;
		private bool canScroll;
		private bool trainingCanBeComplited;
		private bool isGroupedQuestionVisible;
		private bool isQuestionNumberVisible;
		private bool isChoosingAnswer;
		/// <summary>
		/// Guards UpdateQuestionGroupState, so the check and update of lastUpdateId and the panel
		/// rebuild happen as one step.
		/// </summary>
		private object lock_object = new object();
		/// <summary>
		/// Set in Load from Mediator, cleared in Unload and re-read in
		/// TestController_UpdateTestState when null; LoadQuestion reads its CurrentTicketIndex.
		/// </summary>
		private StudentTestInformation studentTestInformation;

		#endregion //Fields

		#region Constructor

		public TestController()
		{
			// Init grouped questions			
			this.GroupedQuestionsVm = new GroupedQuestionsViewModel(index => LoadQuestion(index, false));
			this.QuestionsInGroup = new SelectableModel<QuestionInGroupState>();
			// Group rows are numbered from 1 in UpdateQuestionGroupState, so subtracting 1 gives
			// the zero-based question index.
			this.QuestionsInGroup.UserSelectedItem += item => LoadQuestion(item.Index - 1, false);
			this.EndTestCommand = new RelayCommand(End_Test_Button_Click);
		}

		#endregion //Constructor

		#region Properties

		public GroupedQuestionsViewModel GroupedQuestionsVm { get; set; }

		public bool IsGroupedQuestionVisible
		{
			get { return isGroupedQuestionVisible; }
			set
			{
				isGroupedQuestionVisible = value;
				OnPropertyChanged("IsGroupedQuestionVisible");
			}
		}

		public bool TrainingCanBeComplited
		{
			get { return trainingCanBeComplited; }
			set
			{
				trainingCanBeComplited = value;
				OnPropertyChanged("TrainingCanBeComplited");
				// EndTrainingTooltip is computed from this flag, so the binding must be told to
				// re-read it as well.
				OnPropertyChanged("EndTrainingTooltip");
			}
		}

		public string EndTrainingTooltip { get { return "Завершить обучение" + (TrainingCanBeComplited ? ". Оценка по темам больше опускаться не будет." : ""); } }

		public bool IsQuestionNumberVisible
		{
			get { return isQuestionNumberVisible; }
			set
			{
				isQuestionNumberVisible = value;
				OnPropertyChanged("IsQuestionNumberVisible");
			}
		}

		public System.Windows.Input.ICommand AcceptCommand { get; set; }

		public System.Windows.Input.ICommand ShowImageCommand { get; set; }

		public System.Windows.Input.ICommand EndTestCommand { get; set; }

		public NextPrevQuestionViewModel ChaptersTest
		{
			get { return chaptersTest; }
			set { chaptersTest = value; OnPropertyChanged("ChaptersTest"); }
		}

		public Models.QuestionNumberViewModel	QuestionsState
		{
			get { return questionsState; }
			set { questionsState = value; OnPropertyChanged("QuestionsState"); }
		}

		public CurrentQuestion Question
		{
			get { return questionData; }
			set { questionData = value; OnPropertyChanged("Question"); }
		}		

		public bool ShowCorrectAnswer
		{
			get { return showCorrectAnswer; }
			set { showCorrectAnswer = value; OnPropertyChanged("ShowCorrectAnswer"); }
		}

		public bool ShowResultMessage
		{
			get { return showResultMessage; }
			set { showResultMessage = value; OnPropertyChanged("ShowResultMessage"); }
		}

		public bool TrainingMode
		{
			get { return trainingMode; }
			set { trainingMode = value; OnPropertyChanged("TrainingMode"); }
		}

		public bool CanChooseAnswer
		{
			get { return canChooseAnswer; }
			set { canChooseAnswer = value; OnPropertyChanged("CanChooseAnswer"); }
		}

		public bool IsChoosingAnswer
		{
			get { return isChoosingAnswer; }
			// AcceptButtonText depends on this flag, so it is re-raised here.
			set { isChoosingAnswer = value; OnPropertyChanged("IsChoosingAnswer"); OnPropertyChanged("AcceptButtonText"); }
		}

		/// <summary>
		/// Picks one of three labels: the answer label while choosing, the repeat label in training
		/// mode when the shown selection differs from the correct answer, and the continue label
		/// otherwise.
		/// </summary>
		public string AcceptButtonText
		{
			get
			{
				if (IsChoosingAnswer)
				{
					return "Ответить";
				}
				// Object.Equals treats two nulls as equal, so with no selection and no known
				// correct answer the continue label is used.
				if (TrainingMode && Question != null && !Object.Equals(Question.SelectedItem, Question.CorrectAnswer))
				{
					return "Повторить";
				}
				return "Продолжить";
			}
		}

		public bool CanScroll
		{
			get { return canScroll; }
			set { canScroll = value; OnPropertyChanged("CanScroll"); }
		}

		public SelectableModel<QuestionInGroupState> QuestionsInGroup { get; set; }

		#endregion // Proeprties

		#region Methods

		/// <summary>
		/// Runs once the view exists; assigning DataContext last lets the view bind to commands
		/// that are already set.
		/// </summary>
		protected override void OnInitController(BaseController source)
		{
			AcceptCommand = new RelayCommand(Accept_Button_Click);
			ShowImageCommand = new RelayCommand(ShowImageButton_Click);
			QuestionsState.UserSelectedItem = (QuestionButtonState item) => OnQuestionButtonClick(item);
			View.DataContext = this; // set datacontext to testView			
		}

		public override void OnUpdateTestState(StudentTestState state)
		{
			// Updates that arrive while the controller is inactive are dropped.
			if (!IsActive)
				return;

			TestController_UpdateTestState(state.TestInformation);
		}

		public override void OnKeyPressed(System.Windows.Input.KeyEventArgs e)
		{
			// Key.D1 through Key.D9 are consecutive enum values, so subtracting D1 maps keys 1..9
			// to answer indices 0..8; for example, D3 gives index 2.
			if (e.Key >= System.Windows.Input.Key.D1 && e.Key <= System.Windows.Input.Key.D9)
			{
				e.Handled = true;
				var index = ((int)e.Key - (int)System.Windows.Input.Key.D1);
				if (IsIndexInRange(index))
					OnAnswerUserClick(index);
			}
			else if (e.Key >= System.Windows.Input.Key.NumPad1 && e.Key <= System.Windows.Input.Key.NumPad9)
			{
				e.Handled = true;
				// Same mapping for the numeric keypad; NumPad3 gives index 2.
				var index = ((int)e.Key - (int)System.Windows.Input.Key.NumPad1);
				if (IsIndexInRange(index))
					OnAnswerUserClick(index);
			}
			else if (e.Key == System.Windows.Input.Key.Enter)
			{
				e.Handled = true;
				Accept_Button_Click();
			}
			else if (e.Key == System.Windows.Input.Key.Right)
			{
				e.Handled = true;
				// Ctrl+arrow jumps between unanswered questions, a plain arrow moves to the
				// neighbouring question.
				if (Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Control))
				{
					LoadQuestion(GlobalSettings.NextUnansweredQuestion);
				}
				else
				{
					LoadQuestion(GlobalSettings.NextQuestion);
				}
			}
			else if (e.Key == System.Windows.Input.Key.Left)
			{
				e.Handled = true;
				if (Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Control))
				{
					LoadQuestion(GlobalSettings.PrevUnansweredQuestion);
				}
				else
				{
					LoadQuestion(GlobalSettings.PrevQuestion);
				}
			}
			else if (e.Key == System.Windows.Input.Key.Back)
			{
				e.Handled = true;
				// Clears the chosen answer; SelectedItem_PropertyChanged then refreshes the status
				// bar if the question reports the change.
				Question.SelectedItem = null;
			}
			else if (e.Key == System.Windows.Input.Key.F1)
			{
				e.Handled = true;
				// F1 opens the rule references first and F2 the comment first;
				// ShowPddOrComment_Click does nothing outside training mode.
				ShowPddOrComment_Click(true);
			}
			else if (e.Key == System.Windows.Input.Key.F2)
			{
				e.Handled = true;
				ShowPddOrComment_Click(false);
			}
			else if (e.Key == System.Windows.Input.Key.F3 || e.Key == System.Windows.Input.Key.F11)
			{
				// The image window opens only when the question has an image; this branch leaves
				// e.Handled unchanged.
				if (Question.QuestionImage != null)
				{
					ShowImageButton_Click();
				}
			}
			else if (e.Key == System.Windows.Input.Key.F4 && Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Control))
			{
				// Ctrl+F4 ends the test only after the user confirms in End_Test_Button_Click.
				End_Test_Button_Click(null);
			}
		}

		public override void Load()
		{
			studentTestInformation = Mediator.NewTestState;
			// Fullscreen is used unless the test state is a downloaded one, and always when
			// ForceUseFullScreen is set.
			if (!studentTestInformation.State.Has(TestStates.DownLoaded) || GlobalSettings.ForceUseFullScreen)
			{
				TestApplication.SetFullscreenOnOff(true);
			}
			// The question buttons are cleared so that the state applied next rebuilds them from
			// scratch.
			this.QuestionsState.Clear();

			TestController_UpdateTestState(studentTestInformation);
			// Exams hide both the correct answer and the result message; other themes show both.
			ShowCorrectAnswer = !studentTestInformation.Theme.isExam;
			ShowResultMessage = !studentTestInformation.Theme.isExam;
			TrainingMode = studentTestInformation.Theme.IsTraining;

			if (studentTestInformation.State.Has(TestStates.DownLoaded))
			{
				HeaderController.SetHeader(String.Empty);
			}
			else
			{
				HeaderController.SetHeader(studentTestInformation.StudentTestId.Student.ToString());
			}
			HeaderController.ShowHideTime(true);

			// UpdateHeader is called again after base.Load; it writes to the status bar only while
			// IsActive.
			base.Load();

			UpdateHeader();
		}

		public override void Loaded()
		{
			base.Loaded();
			// A question already shown is kept; otherwise the next unanswered one is fetched with
			// doUpdate so the result is applied here.
			if (Question == null)
			{
				LoadQuestion(GlobalSettings.NextUnansweredQuestion, true);
			}
		}

		public override void Unload()
		{
			base.Unload();
			// Leaves fullscreen and drops the snapshot, so the next Load reads Mediator again.
			if (TestApplication.IsFullScreen)
			{
				TestApplication.SetFullscreenOnOff(false);
			}
			studentTestInformation = null;
			HeaderController.ShowHideTime(false);
			HeaderController.SetTestingModeText(String.Empty);
		}

		/// <summary>
		/// Sends the answer only while choosing with a selection; in every other case, including
		/// choosing with nothing selected, it moves on to the next unanswered question.
		/// </summary>
		private void Accept_Button_Click()
		{
			if (IsChoosingAnswer && Question.SelectedItem != null)
			{
				SendAnswer();
				return;
			}
			LoadQuestion(GlobalSettings.NextUnansweredQuestion);
		}

		private void OnShowQuestion_Click(int index = -1)
		{
			LoadQuestion(index);
		}

		/// <summary>
		/// Asks CommunicationCtrl for the question at questionIndex in the current ticket; the
		/// returned state is applied in this method only when doUpdate is true.
		/// </summary>
		public void LoadQuestion(int questionIndex = GlobalSettings.NextUnansweredQuestion, bool doUpdate = false)
		{
			if (!IsActive)
				return;

			var newTestState = CommunicationCtrl.GetQuestionForStudent(studentTestInformation.CurrentTicketIndex, questionIndex);

			if (doUpdate)
			{
				// Nothing is applied when the test has failed or finished, or when the ticket has
				// no current question.
				if (newTestState.TestInformation.State.Has(TestStates.Failed) ||
					newTestState.TestInformation.State.Has(TestStates.Finished))
					return;

				if (newTestState.TestInformation.GetCurrentTicketState().CurrentQuestion == null)
					return;

				UpdateQuestionGroupState(newTestState.TestInformation);
				UpdateTestState(newTestState.TestInformation);

				// After the new state is applied, the question is reset to an unanswered choice:
				// selection and correct answer are both cleared.
				CanChooseAnswer = true;
				IsChoosingAnswer = true;
				Question.CorrectAnswer = null;
				Question.SelectedItem = null;
			}
		}

		void UpdateTestState(StudentTestInformation newState)
		{
			// Builds a fresh question model from the current ticket's question; it may be null,
			// and Question is then set to null.
			var currentQuestion = CurrentQuestion.LoadFrom(newState.GetCurrentTicketState().CurrentQuestion);

			if (currentQuestion != null)
			{
				if (Question != null)
				{
					//Если пришли на отвеченный вопрос, то обновляем все, кроме, ID, 
					//иначе, перезапишется состояние ответов на Неотвеченные
					if (Question.ID == newState.GetCurrentTicketState().CurrentQuestion.id)
					{
						currentQuestion = this.Question;
						currentQuestion.SelectedItem = null;
					}
					else
					{
						// When switching to another question, the old model's handler is detached
						// so it no longer updates the header.
						Question.PropertyChanged -= SelectedItem_PropertyChanged;
					}
				}
				// Detached first, so a question shown again keeps a single handler.
				currentQuestion.PropertyChanged -= SelectedItem_PropertyChanged;
				currentQuestion.PropertyChanged += SelectedItem_PropertyChanged;

				// When the current question already has student answers, the last one becomes the
				// selection; for example, answer IDs [5, 7] select the answer whose id is 7, and
				// IsCorrect compares it with the correct answer.
				var curState = newState.GetCurrentTicketState().QuestionsState.FirstOrDefault(qs => qs.State.Has(QuestionStates.Current));
				if (!curState.StudentAnswerIDs.IsNullOrEmpty())
				{
					currentQuestion.CorrectAnswer = currentQuestion.FirstOrDefault(answer => answer.id == curState.CorrectAnswerID);
					currentQuestion.SelectedItem = currentQuestion.FirstOrDefault(answer => answer.id == curState.StudentAnswerIDs.Last());
					currentQuestion.IsCorrect = Object.Equals(currentQuestion.CorrectAnswer, currentQuestion.SelectedItem);
				}
			}
			Question = currentQuestion;
		}

		public void SendAnswer()
		{
			if (!IsActive)
				return;

			// Accept_Button_Click checks for a selection first; a direct call without one throws
			// here.
			if (Question.SelectedItem == null)
				throw new ArgumentNullException("Ответ", "Answer is null.");

			// Sends the selected answer, then refreshes the status bar.
			CommunicationCtrl.SetAnswer(Question.SelectedItem);
			UpdateHeader();
		}

		void End_Test_Button_Click(object sender)
		{
			// The test is stopped only when the user answers Yes to the confirmation.
			if (TestApplication.AskConfirmation(GlobalSettings.ShouldCompleteTesting, null) == DialogResults.Yes)
			{
				CommunicationCtrl.StopTestPractice();
			}
		}

		void TestController_UpdateTestState(StudentTestInformation state)
		{
			if (studentTestInformation == null)
			{
				studentTestInformation = Mediator.NewTestState;
			}
			// A state belonging to a different test attempt is rejected by comparing
			// StudentTestId.
			if (!studentTestInformation.StudentTestId.Equals(state.StudentTestId))
			{
				throw new ArgumentException("ID прохождения теста не совпадают.");
			}
			UpdateQuestionGroupState(state);

			// The shown question's index follows the ticket only for a non-downloaded test and
			// only when a question is already shown.
			if (!studentTestInformation.State.Has(TestStates.DownLoaded) && this.Question != null)
			{
				Question.QuestionIndex = state.GetCurrentTicketState().CurrentQuestionIndex;
			}

			if (!state.Theme.IsTraining)
			{
				// Fills a ticket text template, looked up under the theme's TestTickets node, with
				// the theme and the ticket number.
				HeaderController.SetTestingModeText(String.Format(GlobalSettings.LearningProgsData.TryFindChildByUid(studentTestInformation.Theme.id)["TestTickets"].Value("TicketText", false), state.Theme, state.GetCurrentTicketState().TicketNumber));
			}
			else
			{
				HeaderController.SetTestingModeText(ThemeNameConverter.GetThemeName(state.Theme, state, CommunicationCtrl));
			}

			UpdateTestState(state);

			// Both choice flags copy the current question's CanChooseAnswer; with no current
			// question they keep their previous values.
			var currentQuestion = state.GetCurrentTicketState().QuestionsState.FirstOrDefault(qs => qs.State.Has(QuestionStates.Current));

			if (currentQuestion != null)
			{
				IsChoosingAnswer = currentQuestion.CanChooseAnswer;
				CanChooseAnswer = currentQuestion.CanChooseAnswer;
			}

			UpdateHeader();

			var ticketState = state.GetCurrentTicketState();
			if (state.Theme.IsTraining)
			{
				// Training counts up from the time already spent; other tests count down the
				// remainder, e.g. a default of 20 minutes with 5 spent starts at 15.
				HeaderController.StartTimer(ticketState.SpentTime, true);
			}
			else
			{
				//если не обучение
				HeaderController.StartTimer(ticketState.DefaultTime - ticketState.SpentTime, false);
				//если время вышло
				if (ticketState.EndTime != DateTime.MinValue)
				{
					// A non-default EndTime means the ticket time has run out, so the timer
					// started just above is stopped.
					HeaderController.StopTimer();
				}
			}
		}

		/// <summary>
		/// Update grouped questions
		/// </summary>
		/// <param name="state"></param>
		void UpdateQuestionGroupState(StudentTestInformation state)
		{
			object thisLock = lock_object;
			bool lockTaken = false;
			try
			{
				// Monitor.Enter with lockTaken, released in finally, works like a lock block; the
				// early return below still releases the lock.
				Monitor.Enter(thisLock, ref lockTaken);
				if (lastUpdateId == state.UpdateId) return;
				var vals = state.GetCurrentTicketState().QuestionsState;
				// если текущий регламент называется "Главы"
				// Не обычный тест |---| и это обучение |---|
				if (state.Theme.containOnlyChapters && state.Theme.IsTraining)
				{
					ChaptersTest = new NextPrevQuestionViewModel(index => OnShowQuestion_Click(index));
					ChaptersTest.UpdateState(vals);
					this.QuestionsInGroup.Clear();

					// если тест вообще существует
					if (state.Theme.id == 134 &&
						state.GetCurrentTicketState() != null &&
						state.GetCurrentTicketState().CurrentQuestion != null
						)
					{
						var currentTicket = state.GetCurrentTicketState();
						int index = 1;
						foreach (var question in state.QuestionsInGroup)
						{
							// Rows are numbered from 1, and the row for the current question is
							// marked selected.
							var row = new QuestionInGroupState(index++, question.Key, question.Value);
							QuestionsInGroup.Add(row);
							if (row.IsCurrent == true) QuestionsInGroup.Last().IsSelected = true;
						}

						// leftCount counts questions in the ticket that are unanswered or current
						// and that are still good or unanswered overall. When it reaches 0,
						// training can be completed.
						int leftCount = 0;
						index = 0;
						// вообще должно быть достаточно
						for (; index < currentTicket.QuestionsState.Count; index++)
						{
							// For example, a ticket with states [UnAnswered, Current, Correct]
							// counts only the first two, and each counts only if its overall state
							// is Correct or UnAnswered; if neither does, leftCount is 0 and
							// training can be completed.
							if (currentTicket.QuestionsState[index].State == QuestionStates.UnAnswered ||
								currentTicket.QuestionsState[index].State == QuestionStates.Current)
							{
								var cor = currentTicket.QuestionsState[index];
								if (state.AllQuestionsState[cor.ID] == QuestionStates.Correct || state.AllQuestionsState[cor.ID] == QuestionStates.UnAnswered)
									leftCount++;
							}
						}

						ChaptersTest.LeftCount = leftCount;
						TrainingCanBeComplited = (ChaptersTest.LeftCount == 0);
					}

					IsGroupedQuestionVisible = false;
					IsQuestionNumberVisible = false;
				}
				else
				{
					// Ordinary themes drop the chapter navigation and show numbered question
					// buttons.
					IsGroupedQuestionVisible = false;
					ChaptersTest = null;
					IsQuestionNumberVisible = true;
				}

				// Scrolling is enabled only for chapter-only themes that are presented as one
				// ticket.
				this.CanScroll = state.Theme.asOneTicket && state.Theme.containOnlyChapters;

				this.QuestionsState.LoadFrom(state);
				// The UpdateId is stored only after the whole update succeeds, so a state that
				// threw part way is processed again next time.
				lastUpdateId = state.UpdateId;
			}
			finally
			{
				if (lockTaken) Monitor.Exit(thisLock);
			}
		}

		private void SelectedItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only selection changes refresh the status bar; other question property changes are
			// ignored.
			if (e.PropertyName == "SelectedItem") UpdateHeader();
		}

		/// <summary>
		/// Builds a prompt and a hint text from the current question and mode; with no question
		/// nothing changes.
		/// </summary>
		void UpdateHeader()
		{
			if (Question == null) return;
			string testingModeText;
			String globalHintText;

			if (IsChoosingAnswer)
			{
				if (Question.SelectedItem == null)
				{
					testingModeText = String.Format("Выберите один из {0} вариантов ответа", Question.Count);
					var selectedButton = QuestionsState.FirstOrDefault(qs => qs.IsSelected);
					// The hint suffix is added only when the selected question button's item is
					// not marked wrong.
					if (selectedButton != null && !selectedButton.Item.IsWrong)
					{
						testingModeText += " (следует найти верный)";
					}
				}
				else
				{
					testingModeText = String.Format("Ответ на один из {0}", Question.Count);
				}
			}
			else
			{
				testingModeText = String.Empty;
				// After answering in training mode, a selection that differs from the correct
				// answer produces the repeat prompt.
				if (TrainingMode && Question != null && !Object.Equals(Question.SelectedItem, Question.CorrectAnswer))
				{
					testingModeText += "Пожалуйста, повторите вопрос" + " ";
				}
				else
				{
					testingModeText += "Вопрос 1";
				}
			}
			globalHintText = String.Empty;

			// Hint lines are collected one by one, each preceded by a newline separator from
			// GetSeparator once the text is non-empty.
			if (TrainingMode && !GlobalSettings.IsChildrenApp)
			{
				globalHintText += GetSeparator(globalHintText) + "ДА ~ Это обучение, как решать задачи. (Если ты не согласен, то можешь пройти контрольную проверку)\n";
				globalHintText += GetSeparator(globalHintText) + "ДА ~ Помни, обучение можно свернуть и продолжить, когда захочешь.\n";
			}
			if (Question.QuestionImage != null)
			{
				globalHintText += GetSeparator(globalHintText) + "СТРАНИЦА 1.22 ~ Повторяй правила ПДД. Используй описания и рисунки, расположенные в конце билетов, чтобы запомнить математические задачи на движение.\n";
			}
			
			globalHintText += GetSeparator(globalHintText) + "IsUrootT";
			// The texts are built even when inactive but written to the status bar only while
			// active.
			if (IsActive)
			{
				StatusBarViewModel.SetText(testingModeText);
				StatusBarViewModel.SetGlobalText(globalHintText);
			}
		}

		string GetSeparator(string text)
		{
			// Only an empty text gets no separator, so the first hint line has no leading newline.
			if (text != String.Empty) return "\n";
			return String.Empty;
		}

		void OnQuestionButtonClick(QuestionButtonState item)
		{
			// Only unanswered questions can be opened from their button; other clicks just refresh
			// the button panel.
			if (item.BaseObject.State == QuestionStates.UnAnswered)
				LoadQuestion(item.BaseObject.Index);
			else
				QuestionsState.UpdateState();
		}

		bool IsIndexInRange(int index)
		{
			// Valid answer indices run from 0 to Count - 1; a key beyond the answer count is
			// ignored.
			return index >= 0 && index < Question.Count;
		}

		void OnAnswerUserClick(int index)
		{
			if (!CanChooseAnswer)
				return;
			// Choosing the answer that is already selected clears it, so the same key toggles the
			// choice.
			if (Question.SelectedIndex == index)
				Question.SelectedItem = null;
			else
				Question.SelectedIndex = index;
		}

		void ShowPddOrComment_Click(bool pddFirst)
		{
			// Errors while opening the references are logged and not rethrown, so key handling
			// continues.
			try
			{
				if (TrainingMode)
					TestApplication.ShowPddOrComment((Question.PddItems.Select(qs => qs.UrlName)).ToList(), Question.Comment, pddFirst);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
			}
		}

		void ShowImageButton_Click()
		{
			var startTime = DateTime.Now;
			// The window type depends on IsChildrenApp; F11 and F3 also close it, the same keys
			// that open it.
			MessageWindowBase messageWnd = GlobalSettings.IsChildrenApp ? (MessageWindowBase)new CustomWpfControls.Children.MessageWindow() : new MessageWindow();
			messageWnd.SetAdditionalEscapeKeys(System.Windows.Input.Key.F11);
			messageWnd.SetAdditionalEscapeKeys(System.Windows.Input.Key.F3);
			Image img;
			messageWnd.SetChild(img = new Image()
			{
				Source = Question.QuestionImage,
				Height = 768,
				Width = 1024,
			});

			img.MouseUp += (sender, args) => // close the window when the image is clicked
			{
				// Clicks within one second of opening are ignored, so the window is not closed
				// right away.
				if (DateTime.Now - startTime < new TimeSpan(0, 0, 1))
				{
					return;
				}
				UIHelpers.TryFindParent<MessageWindowBase>(img).NeedClose();
			};

			TestApplication.ShowMessageDialog(messageWnd);
		}

		#endregion
	}
}
