/*
 * Drives the main window as a state machine: each MainFormStates value maps to a controller and
 * view pair that is created once, initialized on first use and reused on later switches.
 * Test-state updates from the server pass through OnUpdateTestState, and switch requests from
 * other controllers pass through OnSwitchToState. Both end in SwitchToState, which unloads the
 * current controller, loads and draws the new one, sets the window background and announces the
 * change on the shared CommandMediator. A failed switch is logged and retried once by falling back
 * to InitializingPractice.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;
using CustomWpfControls.Classes;
using CustomWpfControls;
using TestingComponent.Views;
using System.Windows.Threading;
using TestingComponent.Controllers;
using TestingComponent.Models;
using CommunicationsClasses.Others;
using TestingComponent.Properties;

namespace TestingComponent.Controllers
{
    public class MainFormController : BaseController
    {
        #region Поля
        /// <summary>
        /// Built lazily by the StateToControlerAndViewMap property; several states share one tuple,
        /// so they share one controller and view instance.
        /// </summary>
        Dictionary<MainFormStates, System.Tuple<BaseController, Control>> stateToControlerAndViewMap;
        /// <summary>
        /// Serializes SwitchToState; the retry inside the catch block re-enters the lock on the
        /// same thread, which the Monitor-based lock allows.
        /// </summary>
        private readonly object thisLock = new object();
        private IMainWindow window;
        private BaseController currentController;
        /// <summary>
        /// Last state that completed a switch; it is passed to the mediator as the previous state
        /// on the next successful switch.
        /// </summary>
        private MainFormStates prevState;
        /// <summary>
        /// Set only while the fallback switch runs, so a failure inside that fallback cannot
        /// recurse again.
        /// </summary>
        private bool repeatTry;

        public const string TestControlsLoadedTag = "TestControlsLoaded";
        /// <summary>
        /// Background brush key for each state; StartStopPractice has no entry, so a switch to it
        /// throws at the background lookup and ends in the catch block of SwitchToState.
        /// </summary>
        Dictionary<MainFormStates, string> stateBackgrounds = new Dictionary<MainFormStates, string>()
        {
            {MainFormStates.InitializingPractice, Consts.MenuBackgroundBrush},
            {MainFormStates.ThemeTrainingDetails, Consts.MenuBackgroundBrush},
            {MainFormStates.ComputerIsFree, Consts.MenuBackgroundBrush},
            {MainFormStates.FinishedAndPassed, Consts.TestingBackgroundBrush},
            {MainFormStates.FinishedAndUnpassed, Consts.TestingBackgroundBrush},
            {MainFormStates.FinishedForcibly, Consts.ResultsBackgroundBrush},
            {MainFormStates.LookingThroughResults, Consts.TestingBackgroundBrush},
            {MainFormStates.ServerIsUnavailable, Consts.MenuBackgroundBrush},
            {MainFormStates.StartNewTicket, Consts.TestingBackgroundBrush},
            {MainFormStates.Synopsis, Consts.TestingBackgroundBrush},
            {MainFormStates.Testing, Consts.TestingBackgroundBrush},
            {MainFormStates.Unknown, Consts.TestingBackgroundBrush},
        };
        #endregion

        /// <summary>
        /// The order matters: the mediator must exist and have this controller registered before
        /// the header and the first switch use it. The initial switch runs before the communication
        /// controller receives the mediator.
        /// </summary>
        public MainFormController(IMainWindow view, StatusBarViewModel statusViewModel,
                                HeaderBarController headerCntr, ICommunicationController communication)
            :base()
        {
            window = view;
            View = (Control) view;
            Mediator = new CommandMediator();
            Dispatcher = Dispatcher.CurrentDispatcher;
            Mediator.RegListener(this);
            CommunicationCtrl = communication;
            StatusBarViewModel = statusViewModel;
            HeaderController = headerCntr;
            HeaderController.InitController(this);

            // Because StartStopPractice has no background entry, this ends in the fallback switch
            // to InitializingPractice, after the StartStopPractice controller has already been
            // loaded and drawn.
            SwitchToState(MainFormStates.StartStopPractice);
            CommunicationCtrl.InitStateUpdater(Mediator);
            IsActive = true;
        }

        /// <summary>
        /// Получает состояние тестирования от сервера и инициирует смену состояния
        /// формы в соответствии с полученным состоянием.
        /// Так же получает работоспособность сервера
        /// </summary>
        /// <param name="state"></param>
        public override void OnUpdateTestState(StudentTestState state)
        {
            Log.WriteMethodInfo(state);
            // A null state or an unmatched flag combination leaves the current state unchanged.
            if (state != null)
            {
                // Network checks take precedence; without NetworkStatus they are skipped and only
                // TestInformation decides.
                if (state.NetworkStatus != null)
                {

                    // обрабатываем случай,когда сервер недоступен 
                    if (state.NetworkStatus.NetworkState.Has(NetworkTestStates.Disconnected))
                    {
                        SwitchToState(MainFormStates.ServerIsUnavailable);
                        Log.WriteMethodSuccessfulInfo();
                        return;
                    }
                    // работа сервера в норме
                    else if (state.NetworkStatus.NetworkState.Has(NetworkTestStates.Connected))
                    {

                        // Connected but with no test information, the computer is treated as free.
                        if (state.TestInformation == null)
                        {
                            SwitchToState(MainFormStates.ComputerIsFree);
                            Log.WriteMethodSuccessfulInfo();
                            return;
                        }
                        else if (state.TestInformation.State.Has(TestStates.EndedForcibly))
                        {
                            SwitchToState(MainFormStates.FinishedForcibly);
                            Log.WriteMethodSuccessfulInfo();
                            return;
                        }
                    }
                }


                // Reached when the server is connected with an active test that was not ended
                // forcibly, or when NetworkStatus is null. For example, flags Started,
                // LookingThroughResults and Passed select FinishedAndPassed, because the results
                // branch is checked first.
                if (state.TestInformation != null)
                {
                    if (state.TestInformation.State.Has(TestStates.LookingThroughResults))
                    {
                        if (state.TestInformation.State.Has(TestStates.Passed))
                        {
                            SwitchToState(MainFormStates.FinishedAndPassed);
                        }
                        else
                        {
                            SwitchToState(MainFormStates.FinishedAndUnpassed);
                        }
                    }
                    // Если произошла смена билета, то выводим соответствующее
                    // окно и закрываем диалог
                    else if (state.TestInformation.State.Has(TestStates.WaitingForTicketStart))
                    {
                        // Any open dialog is closed before the new-ticket screen replaces the
                        // current view.
                        TestApplication.CloseOpenedDialog();
                        SwitchToState(MainFormStates.StartNewTicket);
                    }
                    // когда начинаем тестирование - то отменяем состояние, когда не готов к тестированию
                    else if (state.TestInformation.State.Has(TestStates.Started) &&
                             !state.TestInformation.State.Has(TestStates.LookingThroughResults))
                    {
                        SwitchToState(MainFormStates.Testing);
                    }
                }
            }
            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// Метод,обрабатывающий нажатие клавиши 
        /// </summary>
        /// <param name="e"></param>
        public override void OnKeyPressed(KeyEventArgs e)
        {
            // Ctrl+Shift+O toggles full screen; the key is still passed to the base handler
            // afterwards.
            if (e.Key == Key.O)
            {
                if (Keyboard.Modifiers.Has(ModifierKeys.Shift) && Keyboard.Modifiers.Has(ModifierKeys.Control))
                {
                    TestApplication.SetFullscreenOnOff(!TestApplication.IsFullScreen);
                }
            }

            base.OnKeyPressed(e);
        }

        /// <summary>
        /// Вызывает смену состояний в соответствии с состоянием
        /// </summary>
        /// <param name="state"></param>
        /// <param name="args"></param>
        public override void OnSwitchToState(MainFormStates state, object args)
        {
            SwitchToState(state, args);
        }

        /// <summary>
        /// Вызывает смену состояний в соответствии с состоянием
        /// </summary>
        /// <param name="state"></param>
        /// <param name="args"></param>
        protected void SwitchToState(MainFormStates state, object args = null)
        {
            // Status texts are cleared before the lock, so they are cleared even when the switch
            // returns early.
            Log.WriteInfo("Load({0})", Enum.GetName(typeof(MainFormStates), state));
            StatusBarViewModel.SetText("");
            StatusBarViewModel.SetGlobalText("");
            lock(thisLock)
            {
                try
                {
                    var controller = getController(state);
                    // States sharing a controller return here without reloading, redrawing,
                    // changing the background or notifying the mediator. For example,
                    // FinishedAndPassed followed by FinishedAndUnpassed keeps the same results
                    // view. WaitingForUserController is the exception, so each new ticket reloads
                    // it.
                    if (controller == currentController && !(currentController is WaitingForUserController))
                    {
                        return;
                    }
                    if (currentController != null)
                    {
                        // The old controller is unloaded before the new one loads, so only one
                        // controller is active at a time.
                        currentController.Unload();
                    }

                    currentController = controller;
                    controller.Load(args);
                    window.DrawControl(controller.View);

                    changeBackground(stateBackgrounds[state]);
                    // Focus returns to the window so key presses keep reaching the controllers
                    // after the view is swapped.
                    Keyboard.Focus((IInputElement)window);

                    // Listeners receive the new state and the previous one before prevState is
                    // overwritten. The new controller's Loaded runs last, after drawing and
                    // notification.
                    Mediator.RaiseSwitchToState(state, prevState);
                    prevState = state;
                    controller.Loaded();
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                    Log.WriteInfo("непредвиденная ошибка при смене состояния");
                    // Only one fallback attempt is made; if InitializingPractice also fails, the
                    // nested call logs the error and stops.
                    if (!repeatTry)
                    {
                        repeatTry = true;
                        SwitchToState(MainFormStates.InitializingPractice);
                        repeatTry = false;
                    }
                    // The start-up switch to StartStopPractice fails on purpose, so it shows no
                    // contact-teacher message.
                    if (state != MainFormStates.StartStopPractice)
                        StatusBarViewModel.SetText(Resources.ContactTeacher);
                }
            }
            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// Метод,позволяющий получить контрллер с отображаемой формой по ключу
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private BaseController getController(MainFormStates state)
        {
            // States missing from the map throw here, and SwitchToState catches the exception.
            if (!StateToControlerAndViewMap.ContainsKey(state))
            {
                throw new ArgumentNullException(Resources.ErrorInGetController, Resources.StateNotDefined);
            }

            var controller = StateToControlerAndViewMap[state].Item1;
            // The view is attached and the controller initialized with this controller as its
            // source only on first use; later switches reuse the same instance.
            if (!controller.Initialized)
            {
                controller.View = StateToControlerAndViewMap[state].Item2;
                controller.InitController(this);
            }
            return controller;
        }

        /// <summary>
        /// Метод, выполняющий инициализацию коллекции сосстояниями и контроллерами с их представлениями
        /// </summary>
        private void initStateToControllerMap()
        {
            // Created once and shared: the subject menu by InitializingPractice and
            // FinishedForcibly, the results view by both finished states, and the warning view by
            // ComputerIsFree.
            var subjectMenuState = new Tuple<BaseController, Control>(new SubjectMenuViewModel(), new SubjectMenuView());
            var showResultsState = new Tuple<BaseController, Control>(new ShowResultsController(), new ShowResultsView());
            var warningView = new Tuple<BaseController, Control>(new DummyController(), new WarningReadyView());
            stateToControlerAndViewMap = new Dictionary<MainFormStates, Tuple<BaseController, Control>>()
            {
                {MainFormStates.InitializingPractice, subjectMenuState},

                {MainFormStates.FinishedForcibly, subjectMenuState},
                
                {MainFormStates.ServerIsUnavailable, new Tuple<BaseController, Control>(
                    new DummyController(),
                    new ServerUnavailableView() )},

                {MainFormStates.Synopsis, new Tuple<BaseController, Control>(
                    new SynopsisController(),
                    new SynopsisView() )},
                
                {MainFormStates.LookingThroughResults, new Tuple<BaseController, Control>(
                    new ViewSummaryResultController(),
                    new ViewSummaryResultView () )},


                {MainFormStates.ComputerIsFree, warningView },        
                { MainFormStates.FinishedAndPassed, showResultsState},
                { MainFormStates.FinishedAndUnpassed, showResultsState},
               
                {MainFormStates.StartNewTicket, new Tuple<BaseController, Control>(
                    new WaitingForUserController (),
                    new WaitingForUserView ())},
                
                {MainFormStates.Testing, new Tuple<BaseController, Control>(
                    new TestController (),
                    new TestView ())},

                {MainFormStates.StartStopPractice, new Tuple<BaseController, Control>(
                    new StartStopPracticeController(),
                    new StartStopPracticeView()) },

                 {MainFormStates.ThemeTrainingDetails, new Tuple<BaseController, Control>(
                    new PracticeViewModel(),
                    new ThemeTrainingDetailsView()) },
            };
        }

        /// <summary>
        /// Метод, выполняющий смену фона главного окна
        /// </summary>
        /// <param name="background"></param>
        private void changeBackground(string background)
        {
            window.SetBackground(background);
        }

        /// <summary>
        /// Выполняет действия, которые необходимо выполнить при
        /// заврешении работы контроллера
        /// </summary>
        public override void Unload()
        {
            Log.WriteMethodInfo();
            // The communication controller is released after the base unload.
            base.Unload();
            CommunicationCtrl.Unload();
            Log.WriteMethodSuccessfulInfo();
        }
        /// <summary>
        /// Свойство для создания и хранения коллекции
        /// с состояниями и контроллерами с их представлениями
        /// </summary>
        protected virtual Dictionary<MainFormStates, System.Tuple<BaseController, Control>> StateToControlerAndViewMap
        {
            get
            {
                // The map is built on first access; a subclass can override this property to
                // supply its own map.
                if (stateToControlerAndViewMap == null)
                {
                    initStateToControllerMap();
                }
                return stateToControlerAndViewMap;
            }
        }
    }
}
