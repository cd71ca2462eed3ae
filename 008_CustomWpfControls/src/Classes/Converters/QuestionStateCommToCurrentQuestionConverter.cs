/*
 * Builds an answered-question view model from a QuestionStateComm. It loads the question by ID,
 * reorders the answers to the stored sort order, numbers them from one and checks the student's
 * first answer. Missing or incomplete state gives null.
 */
using System;
using System.Windows.Data;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using System.Linq;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(QuestionStateComm), typeof(CurrentQuestion))]
    public class QuestionStateCommToCurrentQuestionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            QuestionStateComm questionState = (QuestionStateComm)value;

            if (questionState.StudentAnswerIDs.IsNullOrEmpty() || (questionState.CorrectAnswerIndex < 0))
                return null;

            AnsweredQuestionVM question = null;
            try
            {
                question = AnsweredQuestionVM.LoadFromServer(questionState.ID);

                //sorting
                for (int i = 0; i < questionState.SortOrder.Length; i++)
                {
                    // Each pass moves the answer whose Id is SortOrder[i] to position i, e.g.
                    // SortOrder [7,3] over answers [3,7] gives [7,3] with Index 1 and 2; an Id
                    // with no match makes First throw, and the catch turns that into null.
                    AnsweredAnswerVM answer = question.First(n => n.Id == questionState.SortOrder[i]);
                    question.Remove(answer);
                    question.Insert(i, answer);
                    answer.Index = i + 1;
                }
            }
            catch (Exception ex)
            {
                Log.WriteWarning(ex.ToString());
                return null;
            }

            if (question == null)
                return null;

            //check student answer
            AnsweredAnswerVM checkAnswer = question.First(a => a.Id == questionState.StudentAnswerIDs[0]);
            // Only StudentAnswerIDs[0] is marked; its lookup sits outside the try, so an unmatched
            // Id leaves Convert as an exception.
            checkAnswer.IsChecked = true;

            // The state's Index gets one added, e.g. 0 becomes 1.
            question.Index = questionState.Index + 1;

            return question;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
