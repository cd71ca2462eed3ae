/*
 * Runs the desktop app as a single instance, with first and later launches handled separately. On
 * first launch it checks the activation code on disk, sets up protection, shows a splash and tries
 * to build a License. If that constructor throws, it runs the protection work on its own thread,
 * waits for its signal and quits. Otherwise it creates the shared local controller and the WPF
 * application, loads resources, builds the main window with the splash and runs it. Later launches
 * only bring that stored window forward.
 */
using System;
using System.Windows;
using System.Threading;
using Microsoft.VisualBasic.ApplicationServices;
using CommunicationsClasses.Others;
using nsProtection;
using nsOther;
using TestingComponent;
using Protection;
using Communication;
using App.Startup;
using WpfApp;


namespace ApplicationStartup
{
    internal class StartupApplication : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Set only after startup succeeds; OnStartupNextInstance reads it to bring the running
        /// window forward.
        /// </summary>
        MainWindow main;
        
        
        public StartupApplication()
        {
            // A second launch then raises OnStartupNextInstance in this running process instead of
            // calling OnStartup again.
            this.IsSingleInstance = true;
        }


        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            ActCode.CheckCodOnDisk(Other.GetFolderPathCurUser());

            nsProtection.Protection.CreateProtection();
            SplashScreen splash = new SplashScreen(GlobalSettings.IsChildrenApp
                ? CommunicationsClasses.Contracts.TestingSystemResourc.StartFileApp
                : CommunicationsClasses.Contracts.TestingSystemResourc.StartFile);
            // With false the splash does not close itself; it is handed to MainWindowBehavior
            // below together with the window.
            splash.Show(false);
            try
            {
                // The object is not used; only whether its constructor throws decides between the
                // two paths.
                License license = new License();
            }
            catch (Exception)
            {
                // OnStartup blocks on autoEvent until WorkMethod signals, then returns false, so
                // the application base never goes on to run a main form.
                Thread thr = new Thread(nsProtection.Protection.WorkMethod);
                thr.SetApartmentState(ApartmentState.STA);
                thr.Start();
                nsProtection.Protection.autoEvent.WaitOne();
                return false;
            }

            // Must come before anything builds a ClientCommunicationController, whose constructor
            // reads this Instance.
            StudentCommunicationController.Instance = new StudentCommunicationController();
            MainApplication app = new MainApplication();
            app.InitializeComponent();

            new ResourceLoader().Load();

            MainWindowBehavior windowBehavior = new MainWindowBehavior(new MainWindow(), splash);
            main = windowBehavior.MainWnd;
            // Blocks until the WPF application exits, so the false returned afterwards only ends
            // the VB startup without a second message loop.
            app.Run(main);
            return false;
        }



        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            try
            {
                // If a second launch arrives before main is assigned, the resulting exception is
                // caught and written to the application log below.
                main.Activate();
                main.Focus();
                base.OnStartupNextInstance(e);
            }
            catch (Exception ex)
            {
                this.Log.WriteException(ex);
            }
        }
    }
}
