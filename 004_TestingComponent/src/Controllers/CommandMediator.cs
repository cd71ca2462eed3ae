/*
 * Relays key presses, test-state updates and mode switches to every registered controller that is
 * currently active, running the calls on the dispatcher of the thread that created the mediator.
 * Listener lists are snapshotted under a lock, so controllers may register or unregister inside a
 * callback. Test-state updates are checked against the last state received, and the last broadcast
 * state is kept separately as NewTestState. Key presses and state restoration walk listeners
 * newest first, while mode switches go in registration order.
 */
namespace TestingComponent.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;
    using TestingComponent.Classes;


    /// <summary>
    /// Обработчик команд для логического уровня, занимающийся управлением всех слушателей
    /// </summary>
    public class CommandMediator : IStateUpdater
    {

        #region Properties

        public StudentTestInformation CurrentTestState
        {
            // Hands out the result of Clone on the held information, or null when either the state
            // or its information is missing.
            get { return _currentState == null ? null : _currentState.TestInformation == null ? null : _currentState.TestInformation.Clone(); }
        }

        public StudentTestInformation NewTestState
        {
            get { return _newState == null ? null : _newState.TestInformation == null ? null : _newState.TestInformation.Clone(); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Serializes RaiseUpdateTestState so the compare-and-store of _currentState cannot
        /// interleave between threads.
        /// </summary>
        private object _stateSetLockObj = new object();

        private StudentTestState _currentState;
        private StudentTestState _newState;

        /// <summary>
        /// Коллекция слушателей
        /// </summary>
        private List<BaseController> _listeners = new List<BaseController>();

        private Dispatcher dispatcher;

        #endregion

        #region Constructors

        public CommandMediator()
        {
            // Listener callbacks are marshalled to the dispatcher of the constructing thread.
            dispatcher = Dispatcher.CurrentDispatcher;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Регистрация слушателя команд
        /// </summary>
        public void RegListener(BaseController controller)
        {
            lock (_listeners) _listeners.Add(controller);
        }

        /// <summary>
        /// Снятие подписки с рассылки команд
        /// </summary>
        public void RemoveListener(BaseController controller)
        {
            lock (_listeners) _listeners.Remove(controller);
        }

        /// <summary>
        /// Сигнализировать о том, что нажата клавиша
        /// </summary>
        public void RaiseKeyPressed(KeyEventArgs e)
        {
            Log.WriteInfo("{0} key was pressed", e.Key);
            // Newest first gives the most recently registered active controller the first chance
            // at the key; once one sets Handled, later controllers are skipped.
            Listeners_DoActionNewestFirst(cntr =>
            {
                Log.WriteInfo("Trying to handle key event in {0}", cntr.GetType().Name);
                if (!e.Handled)
                {
                    cntr.OnKeyPressed(e);
                    if (e.Handled)
                    {
                        Log.WriteInfo("Key event was handled in {0}", cntr.GetType().Name);
                    }
                }

            });
        }

        /// <summary>
        /// Сигнализировать об обновлении состояния (активации)
        /// </summary>
        /// <param name="state"></param>
        public void RaiseUpdateTestState(StudentTestState state, ControllerType controller)
        {
            Log.WriteMethodInfo(state);

            lock (_stateSetLockObj)
            {

                try
                {
                    // A state is broadcast when it is the first non-null one, or when Equals says
                    // it differs from the current one; an Equals-equal state sent again is not
                    // rebroadcast.
                    if (_currentState == null)
                    {
                        if (state != null)
                        {
                            SendNewStateToListeners(state);
                        }
                    }
                    else
                    {
                        if (!_currentState.Equals(state))
                        {
                            SendNewStateToListeners(state);
                        }
                    }
                    // The stored state is replaced even when nothing was broadcast, including with
                    // null.
                    _currentState = state;
                }
                catch (Exception ex)
                {
                    // Exceptions from comparison or dispatch are logged here rather than passed to
                    // the caller.
                    Log.WriteException(ex);
                }
            }


            Log.WriteMethodSuccessfulInfo();
        }


        private void SendNewStateToListeners(StudentTestState state)
        {
            Log.WriteMethodInfo(state);

            // Records the state being broadcast before any listener runs, so NewTestState reflects
            // it during the handlers.
            _newState = state;

            BaseController[] active;
            lock (_listeners) active = _listeners.Where(a => a.IsActive).ToArray();
            foreach (BaseController cntr in active)
            {
                // Rechecked because an earlier handler may have deactivated this controller since
                // the snapshot was taken.
                if (cntr.IsActive)
                {
                    BaseController cntr1 = cntr;
                    if (dispatcher.Thread != Thread.CurrentThread)
                    {
                        // Off the dispatcher thread the update is queued asynchronously, so this
                        // method and the lock in RaiseUpdateTestState may be released before the
                        // handlers run.
                        dispatcher.BeginInvoke(DispatcherPriority.Send, new ThreadStart(() =>
                        cntr1.OnUpdateTestState(state)));
                    }
                    else
                    {
                        cntr1.OnUpdateTestState(state);
                    }
                }
            }
            Log.WriteMethodSuccessfulInfo();
        }



        /// <summary>
        /// Сигнализировать о переключении режима
        /// </summary>
        /// <param name="state"></param>
        public void RaiseSwitchToState(MainFormStates state, object args = null)
        {
            Log.WriteMethodInfo();
            Listeners_DoAction(a =>
            {
                a.OnSwitchToState(state, args);
            });
            Log.WriteMethodSuccessfulInfo();
        }

        public void RaiseRestoreCurrentState()
        {
            Log.WriteMethodInfo();
            if (_currentState != null)
            {
                Listeners_DoActionNewestFirst(UpdateControllerState);
            }
            Log.WriteMethodSuccessfulInfo();
        }

        /// <summary>
        /// Сигнализировать о переключении режима
        /// </summary>
        /// <param name="stateToSwitch"></param>
        internal void RaiseSwitchToState(MainFormStates stateToSwitch, MainFormStates prevState)
        {
            Log.WriteMethodInfo();
            Listeners_DoAction(a =>
            {
                a.SwitchControlersTo(stateToSwitch, prevState);
            });
            Log.WriteMethodSuccessfulInfo();
        }


        private void Listeners_DoAction(Action<BaseController> action)
        {
            Log.WriteMethodInfo(action);
            BaseController[] active;
            lock (_listeners) active = _listeners.Where(a => a.IsActive).ToArray();
            foreach (BaseController cntr in active)
            {
                var cntr1 = cntr;
                if (dispatcher.Thread != Thread.CurrentThread)
                {
                    // Here the call is synchronous, so each mode-switch handler completes before
                    // the next controller is reached.
                    dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    action(cntr1)));
                }
                else
                {
                    action(cntr1);
                }
            }
            Log.WriteMethodSuccessfulInfo();
        }
        private void Listeners_DoActionNewestFirst(Action<BaseController> action)
        {
            Log.WriteMethodInfo(action);
            BaseController[] toIter;
            // All listeners are snapshotted and IsActive is checked per controller at call time,
            // so a controller deactivated by an earlier callback is skipped.
            lock (_listeners) toIter = _listeners.ToArray();
            for (int i = toIter.Length - 1; i >= 0; i--)
            {
                var cntr = toIter[i];
                if (cntr.IsActive)
                {
                    // Each action finishes before the next listener is taken, which keeps the
                    // newest-first order strict.
                    dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    action(cntr)));
                }
            }
            Log.WriteMethodSuccessfulInfo();
        }

        private void UpdateControllerState(BaseController cntr)
        {
            // Replays the stored current state rather than a new one, letting
            // RaiseRestoreCurrentState refresh controllers without changing _currentState or
            // _newState.
            cntr.OnUpdateTestState(_currentState);
        }
        #endregion
    }
}
