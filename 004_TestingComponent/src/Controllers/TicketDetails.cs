/*
 * Holds per-ticket progress for binding: a fixed ticket number plus total and answered question
 * counts, from which a whole percentage is derived. Each count setter notifies both itself and
 * Persentage, so the shown percentage follows a change to either count.
 */
using System.Windows;
using System.Windows.Controls;
using CommunicationsClasses.Contracts;
using CustomWpfControls;

namespace TestingComponent.Controllers
{
    public class TicketDetails : BaseModel
    {
        public TicketDetails(int number)
        {
            Number = number;
        }

        #region Public Properties 
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public int Number { get; private set; }

        private int questionsCount;
        public int QuestionsCount
        {
            get
            {
                return questionsCount;
            }
            set
            {
                questionsCount = value;

                RaisePropertyChanged(() => this.QuestionsCount);
                RaisePropertyChanged(() => this.Persentage);
            }
        }

        private int answeredQuestionsCount;
        public int AnsweredQuestionsCount
        {
            get
            {
                return answeredQuestionsCount;
            }
            set
            {
                answeredQuestionsCount = value;

                RaisePropertyChanged(() => this.AnsweredQuestionsCount);
                RaisePropertyChanged(() => this.Persentage);
            }
        }
        
        public int Persentage
        {
            get
            {
                if (QuestionsCount == 0)
                    return 0;
                // Computed in double, then truncated by the cast: 7 answered of 9 gives 77.77…,
                // which becomes 77. A zero total returns 0 instead of dividing by zero.
                return (int)((double)AnsweredQuestionsCount / (double)QuestionsCount * 100);
            }
        }
        #endregion Public Properties
    }
}
