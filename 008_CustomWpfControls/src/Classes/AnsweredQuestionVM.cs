/*
 * A list of AnsweredAnswerVM options, plus question-level data such as text, image, PddItems and
 * comment, built for review of a question already answered. LoadFromServer gets the question
 * through the static CurrentQuestion.GetQuestionFromServer delegate and marks each answer from the
 * server's correct and client answers. It loads the image through CurrentQuestion.LoadImage, so
 * both CurrentQuestion delegates must be assigned first.
 */
using CommunicationsClasses.Contracts;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;

namespace CustomWpfControls.Classes
{
    /// <summary>
    /// Answered question VM
    /// </summary>
    public class AnsweredQuestionVM : ObservableCollection<AnsweredAnswerVM>
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int Index { get; set; }
        public BitmapImage QuestionImage { get; set; }
        public System.Collections.Generic.List<PddItem> PddItems { get; set; }
        public string Comment { get; set; }
        public bool IsCorrect { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares reference-typed members such as QuestionImage and
        /// PddItems with the original.
        /// </summary>
        public AnsweredQuestionVM Clone()
        {
            return (AnsweredQuestionVM)MemberwiseClone();
        }

        public static AnsweredQuestionVM LoadFromServer(int id)
        {
            var questionDescription = CurrentQuestion.GetQuestionFromServer(id);
            var question = new AnsweredQuestionVM()
            {
                Id = questionDescription.question.id,
                Text = questionDescription.question.text,
                PddItems = questionDescription.question.PddItems,
                Comment = questionDescription.question.Comment,
            };
            // Answers are added in server order; an answer is correct when its id matches
            // correctAnswer.id, so correctAnswer must be non-null here.
            foreach (var answer in questionDescription.question.answers)
            {
                var answerToAdd = new AnsweredAnswerVM()
                {
                    Id = answer.id,
                    Text = answer.Text,
                    IsCorrect = answer.id == questionDescription.correctAnswer.id,
                    IsChecked = questionDescription.clientAnswer != null ? answer.id == questionDescription.clientAnswer.id : false,
                };
                question.Add(answerToAdd);
            }

            // No file name leaves QuestionImage null.
            if (!string.IsNullOrEmpty(questionDescription.question.fileName))
            {
                question.QuestionImage = CurrentQuestion.LoadImage(questionDescription.question.fileName);
            }

            return question;
        }
    }
}
