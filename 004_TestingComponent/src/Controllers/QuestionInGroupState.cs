/*
 * Holds the bindable view state of one question in a ticket, built from a QuestionStates flag
 * value. Each setter calls RaisePropertyChanged with its own property name, even when the value is
 * unchanged.
 */
using CustomWpfControls;
using CommunicationsClasses.Contracts;

namespace TestingComponent.Controllers
{
    public class QuestionInGroupState : BaseModel
    {
        int _index;
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                RaisePropertyChanged("Index");
            }
        }
        int _questionId;
        public int QuestionId
        {
            get
            {
                return _questionId;
            }
            set
            {
                _questionId = value;
                RaisePropertyChanged("QuestionId");
            }
        }
        bool? _isCurrent;
        public bool? IsCurrent
        {
            get
            {
                return _isCurrent;
            }
            set
            {
                _isCurrent = value;
                RaisePropertyChanged("IsCurrent");
            }
        }
        bool? _isCorrect;
        public bool? IsCorrect
        {
            get
            {
                return _isCorrect;
            }
            set
            {
                _isCorrect = value;
                RaisePropertyChanged("IsCorrect");
            }
        }
        
        /// <summary>
        /// IsCurrent is true when the Current bit is set and false otherwise, so the constructor
        /// never leaves it null.
        /// </summary>
        public QuestionInGroupState(int index, int questionId, QuestionStates state)
        {
            Index = index;
            QuestionId = questionId;
            IsCurrent = ((state & QuestionStates.Current) != 0);
            // IsCorrect has three outcomes. Correct wins if both Correct and Mistaken bits are
            // set, Mistaken alone gives false, and neither bit gives null.
            IsCorrect = (state & QuestionStates.Correct) != 0 ? true :
                        (state & QuestionStates.Mistaken) != 0 ? false : (bool?)null;
        }
    }
}
