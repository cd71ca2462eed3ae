/*
 * Question status strip whose static method builds a fixed list of six question button states,
 * usable as sample data context. Its tag constant is shared with both test views, which write it
 * to the log on Loaded.
 */
using System.Windows.Controls;
using CustomWpfControls.Classes;
using TestingComponent.Models;

namespace TestingComponent.Views
{
    public partial class QuestionsStatusView : UserControl
    {
        /// <summary>
        /// TestView and ChildrenTestView log this exact string when they load, so changing it
        /// changes what those views write.
        /// </summary>
        public const string ButtonsUpdateTag = "QuestionsStatusButtonsUpdate";

        public QuestionsStatusView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call builds a new collection, so callers never share one instance, and the entries
        /// never depend on any test data.
        /// </summary>
        public static SelectableModel<QuestionButtonState> GetDataContext()
        {
            var buttonsData = new SelectableModel<QuestionButtonState>
                                  {
                                      new QuestionButtonState
                                          {
                                              // The six entries cover these cases: answered and
                                              // correct (first and third), answered and wrong
                                              // (second), unanswered (fourth and sixth), and one
                                              // unanswered entry marked current (fifth). Any flag
                                              // that is not set keeps the default that
                                              // QuestionButtonState gives it.
                                              IsAnswered = true,
                                              IsCorrect = true,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 3, ЕСЛИ УЧЕБА ВЫСОКИЙ ПРИОРИТЕТ"
                                          },
                                      new QuestionButtonState
                                          {
                                              IsAnswered = true,
                                              IsCorrect = false,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 3, ЕСЛИ УЧЕБА НИЗКИЙ ПРИОРИТЕТ"
                                          },
                                      new QuestionButtonState
                                          {
                                              IsAnswered = true,
                                              IsCorrect = true,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 4, ЕСЛИ СЕМЬЯ ВЫСОКИЙ ПРИОРИТЕТ"
                                          },
                                      new QuestionButtonState
                                          {
                                              IsAnswered = false,
                                              IsCorrect = false,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 4, ЕСЛИ СЕМЬЯ НИЗКИЙ ПРИОРИТЕТ"
                                          },
                                      new QuestionButtonState
                                          {
                                              IsAnswered = false,
                                              IsCurrent = true,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 5, ЕСЛИ ХОББИ ВЫСОКИЙ ПРИОРИТЕТ"
                                          },
                                      new QuestionButtonState
                                          {
                                              IsAnswered = false,
                                              IsCorrect = false,
                                              Text = "ПЕРЕЙТИ НА ВОПРОС 5, ЕСЛИ ХОББИ НИЗКИЙ ПРИОРИТЕТ"
                                          }
                                  };

            // The current marker sits on the fifth item, index 4, and the list is returned in the
            // order it was built.
            return buttonsData;
        }
    }
}
