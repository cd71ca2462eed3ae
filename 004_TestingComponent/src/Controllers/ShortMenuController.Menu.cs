using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using CustomWpfControls.Html;
using CustomWpfControls.Message;
using TestingComponent.Classes;
using TestingComponent.Models;

namespace TestingComponent.Controllers
{
	/// <summary>
	/// Loading and starting in the short menu: the category's themes with their progress, the
	/// internal and repeat exams, the ticket count and the statistics reset.
	/// </summary>
	public partial class ShortMenuController
	{
		/// <summary>
		/// Fills the menu for the current category: "all themes" first, then the themes, then the
		/// internal exam (when theme internalExamId exists) and the repeat exam.
		/// </summary>
		void ReloadMenu()
		{
			availableModeTypes = CommunicationCtrl.GetMenuItemsForStudents().Where(m => m.Category.Contains(StudentSettings.CurrentCategoryId)).ToList();
			var repeat = availableModeTypes.FirstOrDefault(m => m.IsRepeatExam);
			repeatExam = repeat == null ? null : new ThemeWithStatistic(repeat);

			MenuItems.ClearState();
			MenuItems.Clear();
			MenuItems.AddItem(allThemesEntry, -1);
			foreach (var theme in availableModeTypes.Where(m => m.isTheme).OrderBy(m => m.SortOrder))
				MenuItems.AddItem(new ThemeWithStatistic(theme), -1);
			if (availableModeTypes.Any(m => m.id == internalExamId))
				MenuItems.AddItem(internalExam, -1);
			if (repeatExam != null)
				MenuItems.AddItem(repeatExam, -1);

			var progress = CommunicationCtrl.GetStudentProgress();
			foreach (var item in MenuItems)
				item.Item.Progress = progress.GetProgress(item.Item.Theme.UnderlyingObject.Id, StudentSettings.CurrentCategoryId, (int)LessonTypes.ChapterTraining) ?? 0;
			MenuItems.CanResetStatistic = MenuItems.Any(i => i.Item.Progress > 0);
			View.DataContext = MenuItems;
		}

		/// <summary>The chapters of a theme in the current category; the entries without a theme of their own have none.</summary>
		List<ThemeWithStatistic> GetChildren(ThemeWithStatistic theme)
		{
			if (theme == allThemesEntry || theme == internalExam)
				return new List<ThemeWithStatistic>();
			return CommunicationCtrl.GetChildrenThemesForTheme(theme.Theme.UnderlyingObject.Id)
				.Where(m => m.Category.Contains(StudentSettings.CurrentCategoryId))
				.OrderBy(m => m.SortOrder).Select(m => new ThemeWithStatistic(m)).ToList();
		}

		/// <summary>A new category: its PDD texts are loaded and the menu is filled again.</summary>
		void CategoryChanged(Category category)
		{
			StudentSettings.CurrentCategoryId = category.id;
			PddDownloader.Load(category.ConspectPath, category.PddPath);
			ReloadMenu();
		}

		/// <summary>A theme made only of chapters starts at once; any other waits for the ticket count.</summary>
		void LoadTicket(ThemeWithStatistic theme)
		{
			if (theme.Theme.containOnlyChapters)
				LoadTicket(1);
		}

		/// <summary>
		/// Starts the selected entry with the given number of tickets: "all themes" runs the
		/// category's complex test, the internal exam runs theme internalExamId.
		/// </summary>
		void LoadTicket(int ticketsCount)
		{
			selectedTicketsCount = ticketsCount;
			var selected = MenuItems.SelectedItem == null ? allThemesEntry : MenuItems.SelectedItem.Item;
			TestingTypeComm theme;
			if (selected == allThemesEntry)
				theme = availableModeTypes.First(m => m.isComplex && m.forStudent && !m.IsHomeExam);
			else if (selected == internalExam)
				theme = availableModeTypes.First(m => m.id == internalExamId);
			else
				theme = selected.Theme;

			theme = theme.Clone();
			theme.Category = new List<int> { StudentSettings.CurrentCategoryId };
			theme.ticketsCount = selectedTicketsCount;
			CommunicationCtrl.StartTestPractice(theme);
		}

		/// <summary>Asks the student, then resets the whole category's statistics.</summary>
		void Query_CanResetStatistics()
		{
			if (TestApplication.AskConfirmation(Properties.Resources.ShowResultsController_ResetStatisticCommandImp_Reset_statistic, null) != DialogResults.Yes)
				return;
			CommunicationCtrl.ResetTestStatistic(StudentSettings.CurrentCategoryId, null, true);
			ReloadMenu();
		}
	}
}
