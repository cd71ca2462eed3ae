/*
 * Gives the student main window its map from each form state to the controller and view to show,
 * and builds the map on first read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CustomWpfControls.Classes;
using TestingComponent.Classes;
using TestingComponent.Controllers;

namespace MainForm
{
    internal partial class StudentMainFormController : MainFormController
    {
        /// <summary>
        /// Stays null until StateToControlerAndViewMap is first read.
        /// </summary>
        Dictionary<MainFormStates, Tuple<BaseController, Control>> DependenceStateToControlerAndView;

        public StudentMainFormController(IMainWindow mainWindow, StatusBarViewModel statusBar, HeaderBarController headerBarController, ICommunicationController connector)
            : base(mainWindow, statusBar, headerBarController, connector)
        {
        }

        protected  override Dictionary<MainFormStates, Tuple<BaseController, Control>> StateToControlerAndViewMap
        {
            get
            {
                // If the initializer leaves the field null, every read calls it again.
                if (DependenceStateToControlerAndView == null)
                {
                    InitDependenceStateToControlerAndView();
                }
                return DependenceStateToControlerAndView;
            }
        }

    }
}
