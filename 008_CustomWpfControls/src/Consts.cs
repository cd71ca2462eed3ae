using System.Windows;

namespace CustomWpfControls
{
    public static class Consts
    {
        /// <summary>
        /// Every margin below is built from this value when the type initialises.
        /// </summary>
        public const double DefaultMargin = 12;

        /// <summary>
        /// Thickness is a value type, so each read hands out a copy of the margin.
        /// </summary>
        public static Thickness LeftMargin = new Thickness(DefaultMargin, 0, 0, 0);
        public static Thickness RightMargin = new Thickness(0, 0, DefaultMargin, 0);
        public static Thickness TopMargin = new Thickness(0, DefaultMargin, 0, 0);
        public static Thickness BottomMargin = new Thickness(0, 0, 0, DefaultMargin);
        public static Thickness LeftRightMargin = new Thickness(DefaultMargin, 0, DefaultMargin, 0);
        public static Thickness LeftTopMargin = new Thickness(DefaultMargin, DefaultMargin, 0, 0);
        public static Thickness LeftTopRightMargin = new Thickness(DefaultMargin, DefaultMargin, DefaultMargin, 0);
        public static Thickness LeftTopRightBottomMargin = new Thickness(DefaultMargin, DefaultMargin, DefaultMargin, DefaultMargin);

        /// <summary>
        /// Each status has a plain and a Blinked name. Add or rename them in pairs.
        /// </summary>
        public static string QuestionStatusNormal = "question_status_normal_DefaultButton";
        public static string QuestionStatusNormalBlinked = "question_status_normal_Blinked";
        public static string QuestionStatusCorrect = "question_status_correct_DefaultButton";
        public static string QuestionStatusCorrectBlinked = "question_status_correct_Blinked";
        public static string QuestionStatusMistaken = "question_status_mistaken_DefaultButton";
        public static string QuestionStatusMistakenBlinked = "question_status_mistaken_Blinked";

        public static string TestFinishedPassed = "TestFinishedPassed";
        public static string TestFinishedFailed = "TestFinishedFailed";

        /// <summary>
        /// These are brush names, not brushes.
        /// </summary>
        public static string MenuBackgroundBrush = "MenuBackground";
        public static string ResultsBackgroundBrush = "ResultsBackground";
        public static string TestingBackgroundBrush = "TestingBackground";
    }
}
