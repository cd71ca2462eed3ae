/*
 * Holds the display state of one question button. Each setter stores its value and then raises
 * PropertyChanged with the property's name, even when the value has not changed, so any bound view
 * refreshes. BaseObject keeps the QuestionStateComm that the other flags were built from.
 */
using System.ComponentModel;
using CommunicationsClasses.Contracts;

namespace TestingComponent.Models
{
    /// <summary>
    /// Состояние отдельного вопроса
    /// </summary>
    public class QuestionButtonState : INotifyPropertyChanged
    {
        private bool isCorrect;
        private bool isWrong;
        private bool isCurrent;
        private bool isAnswered;
        private string text;
        private QuestionStateComm baseObject;
        public bool IsCorrect { get { return this.isCorrect; } set { this.isCorrect = value; this.RaisePropertyChanged("IsCorrect"); } }
        public bool IsWrong { get { return this.isWrong; } set { this.isWrong = value; this.RaisePropertyChanged("IsWrong"); } }
        public bool IsCurrent { get { return this.isCurrent; } set { this.isCurrent = value; this.RaisePropertyChanged("IsCurrent"); } }
        public bool IsAnswered { get { return this.isAnswered; } set { this.isAnswered = value; this.RaisePropertyChanged("IsAnswered"); } }
        public string Text { get { return this.text; } set { this.text = value; this.RaisePropertyChanged("Text"); } }
        public QuestionStateComm BaseObject { get { return this.baseObject; } set { this.baseObject = value; this.RaisePropertyChanged("BaseObject"); } }

        //implement custom event 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers PropertyChanged is null, and this check skips raising the event in
        /// that case.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                //raise event when properties values are changed 
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
