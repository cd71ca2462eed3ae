/*
 * Holds the bindable state for the short menu. The items are ThemeWithStatistic entries, with a
 * ticket-count choice from 1 to 9, a category list and a command for clearing statistics. The two
 * flag properties raise change notifications when set. Selecting an item decides whether the
 * ticket-count choice is shown.
 */
using System.Windows;
using System.Windows.Input;
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using CustomWpfControls.Message;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;
using TestingComponent.Controllers;
using TestingComponent.Models;

namespace TestingComponent.Controllers
{
	public class ShortMenuModel : MenuModelBase<ThemeWithStatistic>
	{
		bool ticketCountVisible;
		bool canResetStatistic;
		public SelectableModel<int> TicketCount { get; set; }

		public SelectableList<Category> AvailableCategories { get; private set; }

		public ICommand ClearStatisticsCommand { get; set; }

		public bool TicketCountVisible
		{
			get { return ticketCountVisible; }
			set { ticketCountVisible = value; RaisePropertyChanged("TicketCountVisible");}
		}

		public bool CanResetStatistic
		{
			get { return canResetStatistic; }
			set { canResetStatistic = value; RaisePropertyChanged("CanResetStatistic"); }
		}

		public ShortMenuModel()
		{
			TicketCount = new SelectableModel<int>();
			AvailableCategories = new SelectableList<Category>();
			// Values 1 to 9 match the digit keys the controller maps to SelectItem.
			TicketCount.AddItem(1, -1);
			TicketCount.AddItem(2, -1);
			TicketCount.AddItem(3, -1);
			TicketCount.AddItem(4, -1);
			TicketCount.AddItem(5, -1);
			TicketCount.AddItem(6, -1);
			TicketCount.AddItem(7, -1);
			TicketCount.AddItem(8, -1);
			TicketCount.AddItem(9, -1);
		}

		protected override void ProcessItemSelected(object selected)
		{
			// This runs before the base handling, so it compares against the selection as it was
			// beforehand. The count is shown only when the already selected item is picked again
			// and its theme is not chapters-only.
			TicketCountVisible = Equals(SelectedItem, selected) && !SelectedItem.Item.Theme.containOnlyChapters;
			base.ProcessItemSelected(selected);
		}
		

		public void HideChildren()
		{
			// The selector is hidden before the children are removed, so it never shows for an
			// item with no children.
			TicketCountVisible = false;
			base.RemoveChildren();
		}

		public void ClearState()
		{
			HideChildren();
		}

	}
}
