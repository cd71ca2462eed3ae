/*
 * View model holding one HTML string, raising change notification for HtmlText through
 * BaseModel.RaisePropertyChanged.
 */
namespace CustomWpfControls.Html
{
    public class BrowserModelView : BaseModel
    {
        private string _htmlText;

        public string HtmlText
        {
            get { return _htmlText; }
            set
            {
                _htmlText = value;
                RaisePropertyChanged("HtmlText");
            }
        }
    }
}
