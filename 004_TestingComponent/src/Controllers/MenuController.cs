/*
 * Builds the student's practice menu from the communication controller's theme list and starts a
 * practice session for the chosen theme. InitDataContext creates a fresh MenuModel on each Load
 * and wires its selection and item callbacks back to StartPractice and GetThemeItems. A synthetic
 * synopsis theme is inserted at the top when the synopsis content is ready; choosing it switches
 * the main form to the Synopsis state instead of starting practice.
 */
using CommunicationsClasses.Contracts;
using CustomWpfControls.Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TestingComponent.Classes;
using TestingComponent.Models;
using CommunicationsClasses.Others;
using TestingComponent.Properties;
namespace TestingComponent.Controllers
{
    public class MenuController : BaseController
    {
        private MenuModel model;
        private readonly TestingTypeComm synopsisTheme;
        private int RandomNegativeNumber
        {
            get { return Randomize.Next(int.MinValue, 0); }
        }


        /// <summary>
        /// Получает список предметов для студента для отображения в меню.
        /// </summary>
        /// <returns></returns>
        public List<TestingTypeComm> GetThemes()
        {
            // Themes whose lower-cased name contains the ticket word are excluded from the menu.
            return CommunicationCtrl.GetMenuItemsForStudents().Where(a => !a.themeName.ToLower().Contains(SpecialsStrings.TicketWord)).ToList();
        }

        /// <summary>
        /// Начинает тренировку по выбранному предмету
        /// </summary>
        /// <param name="themeWithStatistic"></param>
        public void StartPractice(ThemeWithStatistic themeWithStatistic)
        {
            if (themeWithStatistic == null)
            {
                return;
            }
            
            // The synopsis entry is recognized with Equals against the theme built in the
            // constructor and only triggers a state switch.
            if (Equals(themeWithStatistic.Theme, synopsisTheme))
            {
                Mediator.RaiseSwitchToState(MainFormStates.Synopsis, null);
                return;
            }

            // The practice request is cloned from the model's currently selected item rather than
            // from the argument, so the menu's selected entry is not modified.
            var item = model.SelectedItem.Item.Theme.Clone();

            // A non-complex theme is reduced to one external theme, the one passed in, restricted
            // to the student's current category.
            if (!item.isComplex)
            {
                item.ExternalThemes = new List<ExternalThemeComm>();
                
                var theme = themeWithStatistic.Theme;
                item.ExternalThemes.Add(new ExternalThemeComm(theme.id));
                
                item.Category = new List<int>() { StudentSettings.CurrentCategoryId };
                
                if (item.containOnlyThemes)
                {
                    var maxticketNumber = theme.GetMaxTicketNumber(StudentSettings.CurrentCategoryId);
                    // For this theme id the starting ticket comes from GlobalSettings.RandomTicket
                    // instead of asking the student.
                    if (item.id == 408)
                    {
                        item.StartFromTicket = GlobalSettings.RandomTicket;
                    }
                    else
                    {
                        var source = new List<int>();
                        // Ticket numbers run from 1 to the maximum inclusive; for example, a
                        // maximum of 3 offers 1, 2 and 3.
                        for (var i = 1; i <= maxticketNumber; i++)
                        {
                            source.Add(i);
                        }
                        var win = new CustomWpfControls.ChooseNumberWindow();
                        win.SetSource(source);
                        win.SetTitle(Resources.ChooseTicketN);
                        TestApplication.ShowMessageDialog(win);
                        // A value of -1 means no ticket was chosen, so no practice is started.
                        if (win.SelectedValue == -1)
                        {
                            return;
                        }
                        item.StartFromTicket = win.SelectedValue;
                    }
                    item.QuestionGroupsCountByCategory = theme.QuestionGroupsCountByCategory;
                }
            }
            
            CommunicationCtrl.StartTestPractice(item);
        }

        public void InitDataContext()
        {
            var items = new List<ThemeWithStatistic>();
            foreach (var item in GetThemes())
            {
                // Only themes marked for students appear in the initial list, while the GetItems
                // callback returns every theme from GetThemes.
                if (item.forStudent)
                {
                    items.Add(new ThemeWithStatistic(item));
                }
            }
            model = new MenuModel(CommunicationCtrl);
            model.UserSelectedItem = StartPractice;
            model.GetItems = GetThemeItems;
            model.Load(items);
            // The synopsis entry is added at index 0 only when the downloader reports ready.
            if (CustomWpfControls.Html.PddDownloader.IsReadyToUse)
            {
                model.AddItem(new ThemeWithStatistic(synopsisTheme), 0);
            }
            View.DataContext = model;
        }

        public MenuController()
            : base()
        {
            synopsisTheme = new TestingTypeComm
            {
                themeName = Resources.WindowsRemoteDesktopTherory,
                themeTag = DisciplineNames.Synopsis
            };
        }

        private List<ThemeWithStatistic> GetThemeItems(ThemeWithStatistic theme)
        {
            return GetThemes().Select(b => new ThemeWithStatistic(b)).ToList();
        }

        public override void Load()
        {
            // The data context is rebuilt on every load, so the theme list is fetched again each
            // time the menu is shown.
            base.Load();
            StatusBarViewModel.SetText(Resources.ChooseThemeForTraining);
            InitDataContext();
        }

        protected override void OnInitController(BaseController source)
        {
            base.OnInitController(source);
        }

        public override void OnKeyPressed(KeyEventArgs e)
        {
            base.OnKeyPressed(e);
            // The model exists only after Load has run InitDataContext.
            model.ProcessKeyPressed(e);
        }
    }
}
