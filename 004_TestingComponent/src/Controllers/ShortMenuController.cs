/*
 * Drives a short test menu: the constructor builds the fixed internal-exam and all-themes entries
 * and plugs this controller's handlers into the menu model's delegates and events. When the
 * controller is initialised, it fills the category list and selects a start category taken from
 * the application settings. The keyboard handler lets digits pick the ticket count, lets Page Up
 * and Page Down cycle categories, and passes every other key to the menu model.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using CustomWpfControls.Message;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using TestingComponent.Models;
using CustomWpfControls.Html;

namespace TestingComponent.Controllers
{
	partial class ShortMenuController: BaseControllerViewModel
	{
		private int selectedTicketsCount;
		private string lastUsedIp;

		private const string InternalExamName = "Внутренний экзамен";
		private const string RepeatExamName = "Повторный экзамен";

		public ShortMenuModel MenuItems;

        private ThemeWithStatistic allThemesEntry;
        private int internalExamId;
        private ThemeWithStatistic repeatExam;
        private ThemeWithStatistic internalExam;
        private List<TestingTypeComm> availableModeTypes;

		public ShortMenuController()
		{
		    // The IP is read once, here at construction.
		    lastUsedIp = StudentSettings.CurrentIP;

			allThemesEntry = new ThemeWithStatistic( new TestingTypeComm { themeName = Theme.AllThemeNames, themeTag = Theme.AllThemesTag });

		    internalExamId = 415;

			internalExam = new ThemeWithStatistic(new TestingTypeComm { id = -97281, themeName = InternalExamName});

			MenuItems = new ShortMenuModel();

			MenuItems.GetItems = GetChildren;

			MenuItems.UserSelectedItem = LoadTicket;

			MenuItems.TicketCount.UserSelectedItem = LoadTicket;

			MenuItems.AvailableCategories.SelectedItemChanged += CategoryChanged;

            MenuItems.TicketCount.SelectItem(3); //по умолчанию три билета
            MenuItems.ClearStatisticsCommand = new RelayCommand(Query_CanResetStatistics);
		}

        protected override void OnInitController(BaseController source)
        {
            base.OnInitController(source);
            try
            {
                // Only categories whose id appears in Category.AvailableCategories are kept; any
                // exception in this block skips the steps after it and only logs a warning.
                MenuItems.AvailableCategories.AddRange(CommunicationCtrl.GetDirectories().Get<Category>().Where(x => CommunicationsClasses.Contracts.Category.AvailableCategories.Contains(x.id)));

                // int.Parse throws if the setting is missing or not a number, so no category gets
                // selected in that case.
                var startCategory = int.Parse(ConfigurationManager.AppSettings[StudentSettings.CategoryIdKey]);

                // First throws when no loaded category has the configured id; the categories
                // already added stay in the list.
                MenuItems.AvailableCategories.SelectedItem = MenuItems.AvailableCategories.First(x => x.id == startCategory);
            }
            catch (Exception)
            {
                Log.WriteWarning(StudentSettings.SettingsSourceProblemWarningText);
            }
            
		}

		public override void Load()
		{
		    base.Load();
		    ReloadMenu();
        }

		public override void OnKeyPressed(System.Windows.Input.KeyEventArgs e)
		{
			// Digit keys only count while the ticket-count selector is shown.
			if (MenuItems.TicketCountVisible && e.Key >= Key.D1 && e.Key <= Key.D9)
			{
				// The digit keys are consecutive in the Key enum, so D3 minus D0 gives 3.
				MenuItems.TicketCount.SelectItem(e.Key - Key.D0);
			}
			else if (e.Key == Key.Next || e.Key == Key.Prior)
			{
				var allCategories = MenuItems.AvailableCategories;
				var index = allCategories.IndexOf(allCategories.SelectedItem);
				// Page Up (Prior) moves back and Page Down (Next) moves forward, wrapping at both
				// ends: with 4 categories, Next from index 3 goes to 0. With none, nothing is chosen.
				index += e.Key == Key.Prior ? -1 : 1;
				if (index < 0) index = allCategories.Count - 1;
				if (index >= allCategories.Count) index = 0;
				if (allCategories.Count > 0) allCategories.SelectedItem = allCategories[index];
			}
			else
			{
				MenuItems.ProcessKeyPressed(e);
				// Once the model's handling leaves no children, the ticket-count selector is
				// hidden as well.
				if (MenuItems.Children == null) MenuItems.TicketCountVisible = false;
			}
		}
	}
}
