namespace IPDD
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The history container with history navigations.
	/// </summary>
	public class History
	{
		private readonly List<Item> items = new List<Item>();

		/// <summary>
		/// A value of -1 means no entry is current, which holds while the list is empty.
		/// </summary>
		private int numberCurrent = -1;

		/// <summary>
		/// Additional data of the history.
		/// </summary>
		public int ExtraData;

		/// <summary>
		/// Gets or sets a number of the current position in the history.
		/// </summary>
		private int NumberCurrent
		{
			get
			{
				return numberCurrent;
			}

			set
			{
				if (numberCurrent != value)
				{
					// The value is clamped to the list bounds. On an empty list it becomes -1,
					// since Count - 1 is -1. The change event is skipped only when the requested
					// value equals the stored one, so a request that clamps back to the same index
					// still raises the event.
					numberCurrent = (value < 0) ? 0 : ((items.Count <= value) ? (items.Count - 1) : value);
					OnChangeItemCurrent();
				}
			}
		}

		/// <summary>
		/// Gets an object of the current item in the history.
		/// </summary>
		public Item ItemCurrent => NumberCurrent > -1 && NumberCurrent < items.Count ? items[NumberCurrent] : null;

		/// <summary>
		/// This flag is not read anywhere in this class.
		/// </summary>
		public bool IsLooping = true;

		/// <summary>
		/// The history item.
		/// </summary>
		public class Item
		{
			/// <summary>
			/// A title of the history item.
			/// </summary>
			public string Title;

			/// <summary>
			/// A URL of the history item.
			/// </summary>
			public string Url;

			/// <summary>
			/// A resolved URL of the history item.
			/// </summary>
			public string ResolvedUrl;

			/// <summary>
			/// A horizontall offset of the scroll of the history item.
			/// </summary>
			public int ScrollX;

			/// <summary>
			/// A vertical offset of the scroll of the history item.
			/// </summary>
			public int ScrollY;

			/// <summary>
			/// Creates a new instance of the history item.
			/// </summary>
			public Item()
			{
				// No code.
			}

			/// <summary>
			/// Creates a new instance of the history item.
			/// </summary>
			/// <param name="title">A title of the history item.</param>
			/// <param name="url">A URL of the history item.</param>
			/// <param name="resolvedUrl">A resolved URL of the history item.</param>
			public Item(string title, string url, string resolvedUrl)
			{
				Title = title;
				Url = url;
				ResolvedUrl = resolvedUrl;
				ScrollX = 0;
				ScrollY = 0;
			}

			/// <summary>
			/// The method sets an scroll offset of the history item.
			/// </summary>
			/// <param name="offsetX">A horizontal offset.</param>
			/// <param name="offsetY">A vertical offset.</param>
			public void SetScrollValue(int offsetX, int offsetY)
			{
				ScrollX = offsetX;
				ScrollY = offsetY;
				// Setting the scroll offsets also resets the resolved address back to the plain
				// address.
				ResolvedUrl = Url;
			}

			/// <summary>
			/// The method compares to two objects for equality.
			/// </summary>
			/// <param name="item1">Object 1.</param>
			/// <param name="item2">Object 2.</param>
			/// <returns>Boolean value.</returns>
			public static bool operator ==(Item item1, Item item2)
			{
				if (ReferenceEquals(item1, item2))
				{
					return true;
				}

				if (ReferenceEquals(item1, null))
				{
					return false;
				}

				if (ReferenceEquals(null, item2))
				{
					return false;
				}

				// Two items are equal under == when all five fields match, even if they are
				// different instances.
				if (item1.Title == item2.Title && item1.Url == item2.Url && item1.ResolvedUrl == item2.ResolvedUrl && item1.ScrollX == item2.ScrollX && item1.ScrollY == item2.ScrollY)
				{
					return true;
				}

				return false;
			}

			/// <summary>
			/// The method compares to two objects for inequality.
			/// </summary>
			/// <param name="item1">Object 1.</param>
			/// <param name="item2">Object 2.</param>
			/// <returns>Boolean value.</returns>
			public static bool operator !=(Item item1, Item item2)
			{
				return !(item1 == item2);
			}

			/// <summary>
			/// The method returns the HashCode for this instance.
			/// </summary>
			/// <returns>Integer hash code.</returns>
			public override int GetHashCode()
			{
				// The hash code is reference-based, so it does not follow the value comparison
				// made by ==.
				return base.GetHashCode();
			}

			/// <summary>
			/// The method indicates whether this instance and a specified object are equal.
			/// </summary>
			/// <param name="obj">Another object to compare to.</param>
			/// <returns>Boolean value.</returns>
			public override bool Equals(object obj)
			{
				// Equals uses reference identity, so it can return false where == returns true.
				return base.Equals(obj);
			}
		}

		/// <summary>
		/// The method creates a new item in the history.
		/// </summary>
		/// <param name="item">An added item in the history.</param>
		public void AddItem(Item item)
		{
			// The forward entries after the current one are removed; the current entry stays.
			// For example, with 3 entries and current 1, index 2 is removed and the new item
			// takes its place, leaving 3 entries.
			int firstRemoveNumber = NumberCurrent + 1;
			items.RemoveRange(firstRemoveNumber, items.Count - firstRemoveNumber);
			items.Add(item);
			// This raises ChangeItemCurrent before ChangeItems. Listeners to the current item
			// therefore see the new list before the list-change notification arrives.
			NumberCurrent = (items.Count - 1);
			OnChangeItems();
		}

		/// <summary>
		/// The method execures back navigation in the history.
		/// </summary>
		public void GoBack()
		{
			GoBack(1);
		}

		/// <summary>
		/// The method execures back navigation in the history.
		/// </summary>
		/// <param name="quantity">A quantity of steps for back navigation.</param>
		public void GoBack(int quantity)
		{
			// When the step would reach 0 or go below it, the position stops at 0. For example,
			// current 3 with quantity 5 gives 0.
			if (0 < NumberCurrent - quantity)
			{
				NumberCurrent -= quantity;
			}
			else
			{
				NumberCurrent = 0;
			}
		}

		/// <summary>
		/// The method executes forward navigation in the history.
		/// </summary>
		public void GoForward()
		{
			GoForward(1);
		}

		/// <summary>
		/// The method executes forward navigation in the history.
		/// </summary>
		/// <param name="quantity">A quantity of steps for forward navigation.</param>
		public void GoForward(int quantity)
		{
			// When the step would reach the last index or go past it, the position stops at Count
			// - 1. For example, 4 entries, current 1 and quantity 5 give 3.
			if (NumberCurrent + quantity < items.Count - 1)
			{
				NumberCurrent += quantity;
			}
			else
			{
				NumberCurrent = items.Count - 1;
			}
		}

		/// <summary>
		/// Event change items.
		/// </summary>
		public event ItemsEventHandler ChangeItems;

		/// <summary>
		/// The method raises the ChangeItems event.
		/// </summary>
		private void OnChangeItems()
		{
			if (ChangeItems != null)
			{
				// Listeners receive the history's own list rather than a copy.
				ChangeItems(this, new ItemsEventArgs(items));
			}
		}

		/// <summary>
		/// The items event handler class.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		public delegate void ItemsEventHandler(object sender, ItemsEventArgs e);

		/// <summary>
		/// Encapsulates data for changed items.
		/// </summary>
		public class ItemsEventArgs : EventArgs
		{
			/// <summary>
			/// List changed items.
			/// </summary>
			public readonly List<Item> items;

			/// <summary>
			/// Creates a new instance "ItemsEventArgs" class.
			/// </summary>
			/// <param name="items">List changed items.</param>
			public ItemsEventArgs(List<Item> items)
			{
				this.items = items;
			}
		}

		/// <summary>
		/// Event change current item.
		/// </summary>
		public event ItemEventHandler ChangeItemCurrent;

		/// <summary>
		/// The method raises the ChangeItemCurrent event.
		/// </summary>
		private void OnChangeItemCurrent()
		{
			if (ChangeItemCurrent != null)
			{
				// The item is null when the position is -1, which happens on an empty history.
				ChangeItemCurrent(this, new ItemEventArgs(ItemCurrent, NumberCurrent));
			}
		}

		/// <summary>
		/// The item event handler class.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		public delegate void ItemEventHandler(object sender, ItemEventArgs e);

		/// <summary>
		/// Encapsulates data for changed current item.
		/// </summary>
		public class ItemEventArgs : EventArgs
		{
			/// <summary>
			/// Gets an item.
			/// </summary>
			public Item Item { get; private set; }

			/// <summary>
			/// Gets an item number.
			/// </summary>
			public int ItemNumber { get; private set; }

			/// <summary>
			/// Creates a new instance "ItemEventArgs" class.
			/// </summary>
			/// <param name="item">The item.</param>
			/// <param name="number">The item number.</param>
			public ItemEventArgs(Item item, int number)
			{
				Item = item;
				ItemNumber = number;
			}
		}
	}
}
