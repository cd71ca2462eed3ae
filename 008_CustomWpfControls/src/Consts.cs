/*
 * Shared layout values and string keys: margins built from one 12-unit step, names of style
 * resources and brushes, a pack URI for a style dictionary, manifest names of embedded images, and
 * button image keys. Everything is a public static field, so other code reads these values by name
 * rather than spelling the strings itself.
 */
using System.Windows;

namespace CustomWpfControls
{
    public static class Consts
    {
        /// <summary>
        /// Margin step in WPF device-independent units; every Thickness below is built from it.
        /// </summary>
        public const double DefaultMargin = 12;

        /// <summary>
        /// Thickness takes left, top, right, bottom, so LeftMargin is 12,0,0,0 and
        /// LeftTopRightMargin is 12,12,12,0. These fields are not readonly, so an assignment
        /// anywhere changes them for all later readers; Thickness is a struct, so each reader gets
        /// its own copy.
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
        /// Resource keys for the question status look, one normal and one blinked variant per
        /// state.
        /// </summary>
        public static string QuestionStatusNormal = "question_status_normal_DefaultButton";
        public static string QuestionStatusNormalBlinked = "question_status_normal_Blinked";
        public static string QuestionStatusCorrect = "question_status_correct_DefaultButton";
        public static string QuestionStatusCorrectBlinked = "question_status_correct_Blinked";
        public static string QuestionStatusMistaken = "question_status_mistaken_DefaultButton";
        public static string QuestionStatusMistakenBlinked = "question_status_mistaken_Blinked";

        /// <summary>
        /// Resource keys for the pass and fail result display.
        /// </summary>
        public static string TestFinishedPassed = "TestFinishedPassed";
        public static string TestFinishedFailed = "TestFinishedFailed";

        /// <summary>
        /// Resource keys of the background brushes for the menu, results and testing screens.
        /// </summary>
        public static string MenuBackgroundBrush = "MenuBackground";
        public static string ResultsBackgroundBrush = "ResultsBackground";
        public static string TestingBackgroundBrush = "TestingBackground";

        /// <summary>
        /// Pack URI of a resource dictionary in the CustomWpfControls assembly; the leading slash
        /// and ;component segment make it relative to that assembly, not to the running
        /// application.
        /// </summary>
        public static string StyleDictionaryHigh = "/CustomWpfControls;component/Styles/StyleDictionaryHigh.xaml";

        /// <summary>
        /// Manifest resource names of the embedded pictures and sprite sheets.
        /// </summary>
        public static string TestFinishedPassedImage = "CustomWpfControls.Resources.TestFinishedPassed.png";
        /// <summary>
        /// Each name is the default namespace, the Resources folder and the file name joined by
        /// dots, so renaming or moving an image file changes the name that must be used here.
        /// </summary>
        public static string TestFinishedFailedImage = "CustomWpfControls.Resources.TestFinishedFailed.png";
        public static string TestFinishedPassedImageMedium = "CustomWpfControls.Resources.TestFinishedPassedMedium.png";
        public static string TestFinishedFailedImageMedium = "CustomWpfControls.Resources.TestFinishedFailedMedium.png";
        public static string ResultsBackgroundImage = "CustomWpfControls.Resources.ResultsBackground.png";
        public static string TestingBackgroundImage = "CustomWpfControls.Resources.TestingBackground.png";
        public static string MenuBackgroundImage = "CustomWpfControls.Resources.MenuBackground.png";
        public static string QuestionStatusMedium = "CustomWpfControls.Resources.QuestionStatusMedium.png";
        public static string TipImageMedium = "CustomWpfControls.Resources.TipImageMedium.png";
        public static string ButtonHardCorrectMedium = "CustomWpfControls.Resources.ButtonHardCorrectMedium.png";
        public static string ButtonSimpleCorrectMedium = "CustomWpfControls.Resources.ButtonSimpleCorrectMedium.png";
        public static string ButtonSimpleMenuMedium = "CustomWpfControls.Resources.ButtonSimpleMenuMedium.png";

        /// <summary>
        /// Button image keys (see ImageManager.GetFullKeyName).
        /// </summary>
        public static string ImageTip = "ImageTip";
        public static string TestButtonHardCorrect = "TestButtonHardCorrect";
        public static string TestButtonHardWrong = "TestButtonHardWrong";
        public static string TestButtonHardExit = "TestButtonHardExit";
        public static string TestButtonHardTips = "TestButtonHardTips";
        public static string TestButtonSimpleCorrect = "TestButtonSimpleCorrect";
        public static string TestButtonSimpleWrong = "TestButtonSimpleWrong";
        public static string TestButtonSimpleMenu = "TestButtonSimpleMenu";
        public static string TestButtonUp = "TestButtonUp";
        public static string TestButtonDown = "TestButtonDown";
        public static string TestButtonNext = "TestButtonNext";
        public static string TestButtonNextUnactive = "TestButtonNextUnactive";
        public static string TestButtonPrev = "TestButtonPrev";
        public static string TestButtonPrevUnactive = "TestButtonPrevUnactive";
        public static string TestButtonPrevSimple = "TestButtonPrevSimple";
        public static string TestButtonExit = "TestButtonExit";
    }
}
