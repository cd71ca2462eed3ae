/*
 * Keeps the children test control disabled while it loads, then enables it after a short delay. On
 * Loaded it disables itself, logs the buttons-update tag and starts the timer. The first tick
 * enables the control, logs the controls-loaded tag and stops the timer, so each load gives one
 * delayed enable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using TestingComponent.Controllers;
using TestingComponent.Models;

namespace TestingComponent.Views
{
    public partial class ChildrenTestView : UserControl
    {
        /// <summary>
        /// A WinForms timer raises Tick through the UI message loop, so the handler may set
        /// IsEnabled directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public ChildrenTestView()
        {
            InitializeComponent();
            IsEnabled = false;
            timer.Tick += timer_Tick;
            // This is the 250 ms wait between Loaded and re-enabling the control.
            timer.Interval = 250;
            Loaded += ChildrenTestView_Loaded;
        }

        private void ChildrenTestView_Loaded(object sender, RoutedEventArgs e)
        {
            //Disable this until all controls are loaded
            IsEnabled = false;
            Log.WriteInfo(QuestionsStatusView.ButtonsUpdateTag);
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            IsEnabled = true;
            Log.WriteInfo(MainFormController.TestControlsLoadedTag);
            // Stopping here makes the tick fire once; the next Loaded starts it again.
            timer.Stop();
        }
    }
}
