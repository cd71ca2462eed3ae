/*
 * Sets up the main window's controllers and reacts to its loading and to key presses.
 * CreateControllers picks a communication controller from the stand-alone setting and passes it,
 * with the status bar and header bar, to a form controller. WindowLoaded relies on all three, so
 * it must run after CreateControllers. On load it loads the current category's material, switches
 * the form to the practice-initializing state and closes the splash screen. In client mode without
 * a server, it reads a port from the application settings and searches for the server in the
 * background.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Communication;
using CommunicationClient;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using CustomWpfControls.Html;
using MainForm;
using TestingComponent;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using TestingComponent.Views;
using WpfApp;

namespace App.Startup
{
    public partial class MainWindowBehavior : WindowBehavior
    {
        private readonly SplashScreen splashScreen;
        private StatusBarViewModel statusBar;
        private ICommunicationController communicationController;

        public MainWindowBehavior(MainWindow mainWindow, SplashScreen splash) : base(mainWindow) { splashScreen = splash; }
        public override void CreateControllers()
        {
            // Stand-alone mode uses the shared StudentCommunicationController instance; otherwise
            // a new client controller is created, and only that one is later checked for a server.
            if (!GlobalSettings.IsStandAlone) communicationController = new ClientCommunicationController(); else communicationController = StudentCommunicationController.Instance;
            // The status bar and the form controller built below share this one controller, so
            // both see the same connection.
            statusBar = new StatusBarViewModel(MainWnd.StatusBarView, communicationController);
            HeaderBarController 
                headerBar = new HeaderBarController(MainWnd.HeaderBarView, false);
            // Both branches pass the same status bar, header bar and controller; the setting only
            // changes which form controller class runs the window.
            if (GlobalSettings.IsChildrenApp)
            {
                FormController = new StudentMainFormController(MainWnd, statusBar, headerBar, communicationController);
            }
            else
            {
                FormController = new MainFormController(MainWnd, statusBar, headerBar, communicationController);
            }
        }
        public override void WindowLoaded()
        {
            Category category = communicationController.GetDirectories().Get<Category>()
                .FirstOrDefault(item => item.id == StudentSettings.CurrentCategoryId);
            // When no category matches the current category id, the rules and the conspect are
            // loaded later, once a category is picked.
            if (category != null)
                PddDownloader.Load(category.ConspectPath, category.PddPath);
            FormController.Mediator.RaiseSwitchToState(MainFormStates.InitializingPractice, null);
            // A zero TimeSpan closes the splash screen at once, after the main form has switched
            // to the practice-initializing state.
            splashScreen.Close(new TimeSpan(0));
            // A stand-alone controller skips the server check and port lookup entirely.
            if (communicationController is ClientCommunicationController)
            {
                if (!((ClientCommunicationController)communicationController).HasServer())
                {
                    int port;
                    statusBar.SetText(StringTable.GetSegment698x32());
                    // A missing or non-integer port setting shows a message and ends the process
                    // with exit code 1, so the search below never starts without a valid port.
                    if (!int.TryParse(ConfigurationManager.AppSettings[StringTable.GetSegment118x32()], out port))
                    {
                        TestApplication.ShowMessageBox(StringTable.GetSegment624x74(), StringTable.GetSegment1090x96());
                        Environment.Exit(1);
                    }
                    // The lookup runs on a pool thread so the UI thread is not blocked; FindServer
                    // receives the parsed value captured by the lambda.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(
                        (object state) =>
                        {
                            FindServer(port);
                        }
                    ));
                }
            }
            // The base behavior's load handling runs only after the splash screen is closed and
            // any server search has been queued.
            base.WindowLoaded();
        }
        public override void KeyUp(KeyEventArgs args)
        {
            // In WPF, a key pressed with Alt is reported through SystemKey rather than Key, which
            // is why this check differs from the Ctrl+F1 one below.
            if (args.SystemKey == Key.F1 && Keyboard.Modifiers.Has(System.Windows.Input.ModifierKeys.Alt))
            {
                // Marking the event handled stops it from reaching other handlers; only
                // combinations that match none of these checks reach the base KeyUp.
                args.Handled = true;
                UserService.ShowAbout();
            }
            else
            {
                if (args.Key == Key.F1 && Keyboard.Modifiers.Has(System.Windows.Input.ModifierKeys.Control))
                {
                    args.Handled = true;
                    UserService.ShowUpdate();
                }
                else
                if (args.Key == Key.S && Keyboard.Modifiers.Has(System.Windows.Input.ModifierKeys.Alt) && Keyboard.Modifiers.Has(System.Windows.Input.ModifierKeys.Control))
                {
                    // Ctrl+Alt+S opens the same About dialog as Alt+F1.
                    args.Handled = true;
                    UserService.ShowAbout();
                }
                else
                    base.KeyUp(args);
            }
        }
    }
}
