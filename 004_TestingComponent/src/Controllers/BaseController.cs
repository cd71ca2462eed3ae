/*
 * Base for screen controllers that share one mediator, status bar, communication controller and
 * header. InitController copies these from a controller that is already set up and registers the
 * new one with the mediator. Load and Unload toggle IsActive, and the mediator delivers broadcasts
 * only to active controllers, so a controller must be initialized and loaded before key, state or
 * mode events reach it. The virtual On… methods are empty hooks for subclasses.
 * BaseControllerViewModel adds property-change notification for controllers that act as their own
 * view model.
 */
namespace TestingComponent.Controllers
{
using CommunicationsClasses.Others;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;
using System.Collections.Concurrent;

    public class BaseController : IBaseController
    {
        public Control View
        {
            get;
            set;
        }

        public bool IsActive
        {
            get;
            protected set;
        }

        public bool Initialized;
        protected StatusBarViewModel StatusBarViewModel;
        protected Dispatcher Dispatcher;

        protected HeaderBarController HeaderController;
        public CommandMediator Mediator;
        public ICommunicationController CommunicationCtrl;

        public BaseController()
            : this(null)
        {
        }



        public BaseController(UserControl view)
        {
            // Captures the dispatcher of the constructing thread, so a controller built on the UI
            // thread holds the UI dispatcher.
            Dispatcher = Dispatcher.CurrentDispatcher;
            Initialized = false;
            View = view;
        }


        public void InitController(BaseController source)
        {
            // A second call throws rather than registering the same controller with the mediator
            // twice.
            if (Initialized)
            {
                throw new InvalidOperationException(BaseControllerRes.BaseController_InitController_This_controller_was_already_initialized);
            }
            else
            {

                this.Mediator = source.Mediator;
                this.StatusBarViewModel = source.StatusBarViewModel;
                this.CommunicationCtrl = source.CommunicationCtrl;
                this.HeaderController = source.HeaderController;
                // Registration comes before the OnInitController hook, so the subclass sees the
                // copied services already in place; Initialized is set only after the hook
                // returns.
                Mediator.RegListener(this);
                OnInitController(source);

                Initialized = true;
            }
        }

        public virtual void Load(object args)
        {
            // The argument is dropped, but overrides of Load() still run because the call is
            // virtual.
            Load();
        }


        public virtual void Load()
        {
            // Becoming active is what makes the mediator include this controller in its
            // broadcasts.
            IsActive = true;
            StatusBarViewModel.SetText("");


        }

        public virtual void Unload()
        {
            IsActive = false;
        }

        public virtual void Loaded()
        {
        }

        protected virtual void OnInitController(BaseController source)
        {
        }

        public virtual void ReleaseController()
        {
            IsActive = false;
            // Deactivates and unregisters, so no later broadcast reaches this controller.
            this.Mediator.RemoveListener(this);
        }

        public virtual void OnKeyPressed(KeyEventArgs e)
        {
        }

        public virtual void OnUpdateTestState(StudentTestState state)
        {
        }

        /// <summary>
        /// Переключение контроллера в состояние
        /// </summary>
        /// <param name="state">Состояние</param>        
        public virtual void OnSwitchToState(MainFormStates state, object args)
        {
        }

        public virtual void OnStopPractice()
        {
        }

        internal virtual void SwitchControlersTo(MainFormStates stateToSwitch, MainFormStates prevState)
        {
        }
    }

    public class BaseControllerViewModel : BaseController,
    INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps an unsubscribe between the null check and the call
            // from invoking null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged(string propertyName) { OnPropertyChanged(propertyName); }

        protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
        {
            // Expects a member-access lambda such as () => Header, whose member name becomes the
            // property name; any other lambda body fails the cast.
            OnPropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }
    }
}
