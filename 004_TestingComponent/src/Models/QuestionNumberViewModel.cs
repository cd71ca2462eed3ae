/*
 * Builds the numbered question buttons from the states in the current ticket. Picking a question
 * whose state is Correct or Mistaken rebuilds every button from the stored ticket; any other
 * question is passed on to the base selection handling.
 */
using CommunicationsClasses.Contracts;
using CustomWpfControls.Classes;
using CommunicationsClasses.Others;

namespace TestingComponent.Models
{
    /// <summary>
    /// Модель кнопок вопросов
    /// </summary>
    public class QuestionNumberViewModel : SelectableModel<QuestionButtonState>
    {
        private StudentTestInformation testInformation;
        /// <summary>
        /// Загружает список кнопок из списка состояний заданных в билете
        /// </summary>
        /// <param name="testInfo">Информация о билете</param>
        public void LoadFrom(StudentTestInformation testInfo)
        {
            // The ticket is kept so that UpdateState can rebuild the buttons without an argument,
            // which means LoadFrom must run before UpdateState.
            this.testInformation = testInfo;
            // Existing buttons are cleared first so that a reload does not add duplicates.
            this.Clear();
            QuestionButtonState buttonState = null;
            for (int i = 0; i < testInfo.GetCurrentTicketState().QuestionsState.Count; i++)
            {
                QuestionStateComm state = testInfo.GetCurrentTicketState().QuestionsState[i];
                buttonState = new QuestionButtonState();
                buttonState.IsCorrect = state.State == QuestionStates.Correct;
                buttonState.IsWrong = state.State == QuestionStates.Mistaken;
                // In an exam, a correct or wrong question is marked answered; in practice, wrong
                // and current questions are marked current.
                if (testInfo.Theme.isExam)
                {
                    buttonState.IsAnswered = (state.State == QuestionStates.Correct || state.State == QuestionStates.Mistaken);
                }
                else
                {
                    buttonState.IsCurrent = ((state.State == QuestionStates.Mistaken) || (state.State == QuestionStates.Current));
                }

                // Button numbers start at 1, so the state at index 2 shows "3".
                buttonState.Text = (i + 1).ToString();
                buttonState.BaseObject = state;
                base.Add(buttonState);
            }
        }

        protected override void ProcessItemSelected(object selected)
        {
            // The check is made on the BaseObject's state, the one stored at the last load, not on
            // the button's flags.
            if (Extensions.Has(((SelectableItem<QuestionButtonState>)selected).Item.BaseObject.State,
                QuestionStates.Correct)
                || Extensions.Has(((SelectableItem<QuestionButtonState>)selected).Item.BaseObject.State,
                QuestionStates.Mistaken))
            {
                this.UpdateState();
            }
            else
            {
                base.ProcessItemSelected(selected);
            }
            
        }

        public void UpdateState()
        {
            this.LoadFrom(this.testInformation);
        }
    }
}
