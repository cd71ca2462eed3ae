namespace CustomWpfControls.Classes
{
    /// <summary>
    /// An option that can be checked.
    /// </summary>
    public class CheckItem : BaseModel
    {
        private bool _isChecked;

        public string Text { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
