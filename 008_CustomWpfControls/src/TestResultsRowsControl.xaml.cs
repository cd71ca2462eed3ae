using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using CustomWpfControls.Classes;

namespace CustomWpfControls
{
	public partial class TestResultsRowsControl : ItemsControl
	{
		/// <summary>
		/// Raised with the hovered button's data item as the only selected object.
		/// </summary>
		public event RoutedEventHandler ItemMouseEnter
		{
			add { AddHandler(ItemMouseEnterEvent, value); }
			remove { RemoveHandler(ItemMouseEnterEvent, value); }
		}

		public event RoutedEventHandler ItemMouseLeave
		{
			add { AddHandler(ItemMouseLeaveEvent, value); }
			remove { RemoveHandler(ItemMouseLeaveEvent, value); }
		}

		/// <summary>
		/// The routed events are registered with RowEventsOwner as the owner type, and their direct
		/// routing reaches only handlers on the raising control.
		/// </summary>
		public static RoutedEvent ItemMouseEnterEvent =
			EventManager.RegisterRoutedEvent("ItemMouseEnter",
			RoutingStrategy.Direct, typeof(ItemsSelectedRoutedEventArgs), typeof(RowEventsOwner));

		public static RoutedEvent ItemMouseLeaveEvent =
			EventManager.RegisterRoutedEvent("ItemMouseLeave", RoutingStrategy.Direct,
				typeof(ItemsSelectedRoutedEventArgs), typeof(RowEventsOwner));

		public TestResultsRowsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Рука мыши вошла в пределы управляющего узла
		/// </summary>
		private void Button_MouseEnter(object sender, MouseEventArgs e)
		{
			var res = new ItemsSelectedRoutedEventArgs(new List<object>()
			{
				((Button) sender).DataContext
			}, ItemMouseEnterEvent);
			RaiseEvent(res);

		}


		/// <summary>
		/// Рука мыши покинула пределы управляющего узла
		/// </summary>
		private void Button_MouseLeave(object sender, MouseEventArgs e)
		{

			var res = new ItemsSelectedRoutedEventArgs(new List<object>()
			{
				((Button) sender).DataContext
			}, ItemMouseLeaveEvent);
			RaiseEvent(res);
		}

		/// <summary>
		/// A press on the popup closes every popup in the bound tickets; marking the event handled
		/// stops it from reaching the controls below. DataContext must be an enumerable of
		/// TicketStateResult.
		/// </summary>
		private void POP_UP_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			foreach (TicketStateResult ticket in (IEnumerable<TicketStateResult>) DataContext)
			{
				foreach (QuestionStateResult quest in ticket.QuestionsState)
				{
					quest.ShowPopup = false;
				}
			}
			e.Handled = true;
		}
	}

	class RowEventsOwner : UserControl
	{
		public RowEventsOwner()
		{
		}
	}
}
