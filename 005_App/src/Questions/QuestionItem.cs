using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;

namespace Questions
{
    public partial class QuestionItem
    {
        private QuestionComm question;

        private QuestionStateComm questionState;

        private AnswerComm correctAnswer;

        public QuestionItem(QuestionComm question, bool randomizeAnswersOrder)
        {
            Question = question;
            QuestionState = new QuestionStateComm();
            // A null question throws here, after Question has been assigned.
            QuestionState.ID = question.id;
            QuestionState.GroupId = question.groupId;
            // The state is created and given the question's id and group before PrepareAnswers
            // runs.
            PrepareAnswers(randomizeAnswersOrder);
        }

        public QuestionComm Question
        {
            get
            {
                return question;
            }
            private set
            {
                question = value;
            }
        }

        public QuestionStateComm QuestionState
        {
            get
            {
                return questionState;
            }
            private set
            {
                questionState = value;
            }
        }

        public AnswerComm CorrectAnswer
        {
            get
            {
                return correctAnswer;
            }
            // Only code inside QuestionItem can set this; the constructor never assigns it
            // directly.
            private set
            {
                correctAnswer = value;
            }
        }
    }
}
