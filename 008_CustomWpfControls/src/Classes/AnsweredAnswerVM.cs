/*
 * Plain data holder for one answer option, recording its ids, text, whether it is correct and
 * whether it was chosen.
 */
namespace CustomWpfControls.Classes
{
    /// <summary>
    /// Answered answer VM
    /// </summary>
    public class AnsweredAnswerVM
    {
        public int Id { get; set; }
        public int Index { get; set; }
        public string Text { get; set; }
        public bool IsCorrect { get; set; }
        public bool IsChecked { get; set; }
    }
}
