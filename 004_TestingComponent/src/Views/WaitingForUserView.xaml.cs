/*
 * Code-behind for a waiting screen. The button click calls StartNewTicket, which the owner
 * assigns, and SetText and SetExamWarning fill the two text blocks.
 */
namespace TestingComponent.Views
{
    public partial class WaitingForUserView
    {
        
        public WaitingForUserView()
        {
            this.InitializeComponent();
        }
        
        public System.Action StartNewTicket;
        
        private void ButtonCorrect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StartNewTicket();
        }

        public void SetText(string str)
        {
            this.TextBlockEvaluationReason.Text = str;
        }

        public void SetExamWarning(string str)
        {
            this._textBlockExamInstructorText.Text = str;
        }
    }
}
