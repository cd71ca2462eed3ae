using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace CustomWpfControls.Classes
{
    /// <summary>
    /// One entry of a SelectableModel: the value with its selection and focus flags.
    /// </summary>
    public class SelectableItem<T> : BaseModel
    {
        private bool _isSelected;
        private bool _isFocused;

        public SelectableItem(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsFocused
        {
            get { return _isFocused; }
            set
            {
                _isFocused = value;
                RaisePropertyChanged("IsFocused");
            }
        }
    }

    /// <summary>
    /// Bindable list of values where the user picks one: by SelectCommand (the item as parameter)
    /// or by Enter on the focused item (arrows move the focus). A pick sets SelectedItem, then
    /// ProcessItemSelected gets the SelectableItem and by default reports its value through
    /// UserSelectedItem and ItemSelected.
    /// </summary>
    public class SelectableModel<T> : ObservableCollection<SelectableItem<T>>
    {
        protected SelectableItem<T> selectedItem;

        public GenericDelegate<T> UserSelectedItem;

        public event GenericDelegate<T> ItemSelected;

        public SelectableModel()
        {
            SelectCommand = new RelayCommand(item => SelectByUser((SelectableItem<T>)item));
        }

        public ICommand SelectCommand { get; private set; }

        public new List<T> Items
        {
            get { return this.Select(i => i.Item).ToList(); }
        }

        public SelectableItem<T> SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public void Add(T item)
        {
            Add(new SelectableItem<T>(item));
        }

        /// <summary>
        /// -1 appends; any other index inserts there (0 puts the item first).
        /// </summary>
        public void AddItem(T item, int index = -1)
        {
            if (index == -1)
                Add(item);
            else
                Insert(index, new SelectableItem<T>(item));
        }

        public void Load(IEnumerable<T> items)
        {
            Clear();
            SelectedItem = null;
            foreach (var item in items)
                Add(item);
        }

        /// <summary>
        /// Selects the first item holding value, without reporting a user choice.
        /// </summary>
        public void SelectItem(T value)
        {
            var item = this.FirstOrDefault(i => Equals(i.Item, value));
            MarkSelected(item);
            SelectedItem = item;
        }

        public void RaiseItemSelected(T item, object tag = null)
        {
            if (UserSelectedItem != null)
                UserSelectedItem(item);
            if (ItemSelected != null)
                ItemSelected(item);
        }

        public T GetNextValue()
        {
            return MoveFocus(1);
        }

        public T GetPrevValue()
        {
            return MoveFocus(-1);
        }

        /// <summary>
        /// Up and Down move the focus, Enter picks the focused item (or the selected one).
        /// </summary>
        public virtual void ProcessKeyPressed(KeyEventArgs e)
        {
            if (e.Key == Key.Up)
                GetPrevValue();
            else if (e.Key == Key.Down)
                GetNextValue();
            else if (e.Key == Key.Return)
            {
                var item = this.FirstOrDefault(i => i.IsFocused) ?? SelectedItem;
                if (item != null)
                    SelectByUser(item);
            }
        }

        protected virtual void FocusItem(SelectableItem<T> item)
        {
            foreach (var i in this)
                i.IsFocused = ReferenceEquals(i, item);
        }

        /// <summary>
        /// selected is the SelectableItem the user picked (SelectedItem already points at it).
        /// </summary>
        protected virtual void ProcessItemSelected(object selected = null)
        {
            var item = selected as SelectableItem<T>;
            if (item == null) return;
            MarkSelected(item);
            RaiseItemSelected(item.Item);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private void SelectByUser(SelectableItem<T> item)
        {
            SelectedItem = item;
            ProcessItemSelected(item);
        }

        private void MarkSelected(SelectableItem<T> item)
        {
            foreach (var i in this)
                i.IsSelected = ReferenceEquals(i, item);
        }

        private T MoveFocus(int step)
        {
            if (Count == 0)
                return default(T);
            var current = this.FirstOrDefault(i => i.IsFocused) ?? SelectedItem;
            int index = current == null ? 0 : IndexOf(current) + step;
            if (index < 0) index = 0;
            if (index >= Count) index = Count - 1;
            FocusItem(this[index]);
            return this[index].Item;
        }
    }

    /// <summary>
    /// List of values with one SelectedItem; setting it raises SelectedItemChanged.
    /// </summary>
    public class SelectableList<T> : ObservableCollection<T>
    {
        private T _selectedItem;

        public event GenericDelegate<T> SelectedItemChanged;

        public SelectableList()
        {
        }

        public SelectableList(IEnumerable<T> items) : base(items)
        {
        }

        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
                if (SelectedItemChanged != null)
                    SelectedItemChanged(value);
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
