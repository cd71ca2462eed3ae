using System.Linq;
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

        /// <summary>
        /// Sets the correct answer and the order the answers are shown in (answer ids in
        /// QuestionState.SortOrder), shuffled when asked. The cached answers list is shared, so it is
        /// copied, never reordered.
        /// </summary>
        private void PrepareAnswers(bool randomize)
        {
            var answers = Question.answers.OrderBy(a => a.SortOrder).ToList();
            if (randomize)
            {
                answers.Shuffle();
            }
            CorrectAnswer = answers.FirstOrDefault(a => a.IsTrue);
            QuestionState.SortOrder = answers.Select(a => a.id).ToArray();
            QuestionState.CorrectAnswerID = CorrectAnswer?.id ?? 0;
            QuestionState.CorrectAnswerIndex = answers.IndexOf(CorrectAnswer);
        }

        /// <summary>
        /// A copy of the question with its answers in the prepared order, for the screens.
        /// </summary>
        internal QuestionComm GetOrderedQuestion()
        {
            var copy = new QuestionComm { id = Question.id, text = Question.text, fileName = Question.fileName, groupId = Question.groupId, Comment = Question.Comment, Category = Question.Category };
            copy.answers.AddRange(QuestionState.SortOrder.Select(id => Question.answers.First(a => a.id == id)));
            copy.PddItems.AddRange(Question.PddItems);
            return copy;
        }
    }
}
