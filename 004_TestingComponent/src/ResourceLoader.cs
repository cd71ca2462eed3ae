/*
 * Registers the images the testing screens use and merges a matching style dictionary, choosing
 * one of two sets by the global flag GlobalSettings.IsChildrenApp. Load picks the branch.
 * LoadMedium registers slices cut from a few sprite sheets, with one key per button state, and
 * LoadHigh registers five whole images. Each branch then adds one ResourceDictionary to
 * Application.Current.Resources, so Load needs a running WPF Application.
 */
using System;
using System.Windows;
using CommunicationsClasses.Others;
using CustomWpfControls;
using CustomWpfControls.Controls;
using Consts = CustomWpfControls.Consts;


namespace TestingComponent
{
    /// <summary>
    /// Holds no state of its own; everything it sets up lives in ImageManager's registry and in the
    /// application-wide merged dictionaries.
    /// </summary>
    public class ResourceLoader
    {
        /// <summary>
        /// Each call appends another dictionary to MergedDictionaries and never removes one, so
        /// calling Load twice leaves both dictionaries merged. Under WPF's lookup rule the last one
        /// merged wins any duplicate key.
        /// </summary>
        public void Load()
        {
            if (GlobalSettings.IsChildrenApp)
            {
                // Image registration runs before the style dictionary is merged, in both branches.
                LoadMedium();
                var rd = new ResourceDictionary();
                // The path is a relative pack-style URI into the CustomWpfControls assembly; the
                // medium path is a literal here, while the high path comes from Consts.
                rd.Source = new Uri("/CustomWpfControls;component/Styles/StyleDictionaryMedium.xaml", UriKind.RelativeOrAbsolute);
                Application.Current.Resources.MergedDictionaries.Add(rd);
            }
            else
            {
                // Every case where IsChildrenApp is false takes this branch, including the
                // default.
                LoadHigh();
                var rd = new ResourceDictionary();
                // Same mechanism as the medium branch, but the dictionary location is read from
                // Consts.StyleDictionaryHigh.
                rd.Source = new Uri(Consts.StyleDictionaryHigh, UriKind.RelativeOrAbsolute);
                Application.Current.Resources.MergedDictionaries.Add(rd);
            }
        }

        /// <summary>
        /// Passes new Int32Rect(), with zero position and size, for every image instead of a crop
        /// region like those in LoadMedium. These five keys are also registered in LoadMedium,
        /// where the first two get different image constants.
        /// </summary>
        private static void LoadHigh()
        {
            ImageManager.RegisterImageSource(Consts.TestFinishedPassed, Consts.TestFinishedPassedImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.TestFinishedFailed, Consts.TestFinishedFailedImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.ResultsBackgroundBrush, Consts.ResultsBackgroundImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.TestingBackgroundBrush, Consts.TestingBackgroundImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.MenuBackgroundBrush, Consts.MenuBackgroundImage, new Int32Rect());
        }

        /// <summary>
        /// Each call maps a key to a region of a sprite sheet given as Int32Rect(x, y, width,
        /// height) in sheet pixels. For buttons the key is built by GetFullKeyName from a base name
        /// plus a state (Normal, Mouseover, Pressed). For example, TestButtonHardCorrect Normal
        /// covers columns 15 to 434 and rows 12 to 91 of ButtonHardCorrectMedium.
        /// </summary>
        private static void LoadMedium()
        {
            //Тестирование
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardCorrect, ImageSource.Normal), Consts.ButtonHardCorrectMedium, new Int32Rect(15, 12, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardCorrect, ImageSource.Mouseover), Consts.ButtonHardCorrectMedium, new Int32Rect(441, 12, 420, 80));
            // The Pressed slice is 83 pixels tall, against 80 for the other states of this button.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardCorrect, ImageSource.Pressed), Consts.ButtonHardCorrectMedium, new Int32Rect(870, 15, 420, 83));

            // The Wrong, Exit and Tips hard buttons all slice from the ButtonHardCorrectMedium
            // sheet. Their rows start near y 112, 212 and 312, about 100 apart, and the Normal,
            // Mouseover and Pressed columns start near x 15, 441 and 870.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardWrong, ImageSource.Normal), Consts.ButtonHardCorrectMedium, new Int32Rect(15, 112, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardWrong, ImageSource.Mouseover), Consts.ButtonHardCorrectMedium, new Int32Rect(441, 113, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardWrong, ImageSource.Pressed), Consts.ButtonHardCorrectMedium, new Int32Rect(870, 115, 420, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardExit, ImageSource.Normal), Consts.ButtonHardCorrectMedium, new Int32Rect(15, 212, 420, 80));
            // The Mouseover x drifts by a pixel per row (441, 441, 442, 443) and the y values vary
            // slightly within a row. Each rectangle must be checked against the sheet on its own
            // rather than recomputed from a pattern.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardExit, ImageSource.Mouseover), Consts.ButtonHardCorrectMedium, new Int32Rect(442, 217, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardExit, ImageSource.Pressed), Consts.ButtonHardCorrectMedium, new Int32Rect(870, 215, 420, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardTips, ImageSource.Normal), Consts.ButtonHardCorrectMedium, new Int32Rect(15, 312, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardTips, ImageSource.Mouseover), Consts.ButtonHardCorrectMedium, new Int32Rect(443, 315, 420, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonHardTips, ImageSource.Pressed), Consts.ButtonHardCorrectMedium, new Int32Rect(870, 315, 420, 80));

            // The simple buttons use a transposed layout: each button gets a column (x 24 for
            // Correct, 214 for Wrong), and the states run down rows at y 19, 150 and 279, each 180
            // by 120. Both buttons slice ButtonSimpleCorrectMedium.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleCorrect, ImageSource.Normal), Consts.ButtonSimpleCorrectMedium, new Int32Rect(24, 19, 180, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleCorrect, ImageSource.Mouseover), Consts.ButtonSimpleCorrectMedium, new Int32Rect(24, 150, 180, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleCorrect, ImageSource.Pressed), Consts.ButtonSimpleCorrectMedium, new Int32Rect(24, 279, 180, 120));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleWrong, ImageSource.Normal), Consts.ButtonSimpleCorrectMedium, new Int32Rect(214, 19, 180, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleWrong, ImageSource.Mouseover), Consts.ButtonSimpleCorrectMedium, new Int32Rect(214, 150, 180, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleWrong, ImageSource.Pressed), Consts.ButtonSimpleCorrectMedium, new Int32Rect(214, 279, 180, 120));

            // On the ButtonSimpleMenuMedium sheet the second row is Pressed and the third is
            // Mouseover, the reverse of the hard-button sheet's column order. Here rows at y 18,
            // 142 and 268 map to Normal, Pressed and Mouseover.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleMenu, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(13, 18, 300, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleMenu, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(13, 142, 300, 120));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonSimpleMenu, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(13, 268, 300, 120));

            // Up and Down are 160 by 80, at x 336 and 503, with state rows at y 18, 105 and 189.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonUp, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(336, 18, 160, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonUp, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(336, 105, 160, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonUp, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(336, 189, 160, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonDown, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(503, 18, 160, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonDown, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(503, 105, 160, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonDown, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(503, 189, 160, 80));

            // Next, NextUnactive, Prev and PrevUnactive are 220 by 80, at x 680, 903, 1127 and
            // 1351, each about 224 pixels apart. Their state rows are at y 20, 104 and 188.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNext, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(680, 20, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNext, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(680, 104, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNext, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(680, 188, 220, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNextUnactive, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(903, 20, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNextUnactive, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(903, 104, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonNextUnactive, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(903, 188, 220, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrev, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(1127, 20, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrev, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(1127, 104, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrev, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(1127, 188, 220, 80));

            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevUnactive, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(1351, 20, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevUnactive, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(1351, 104, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevUnactive, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(1351, 188, 220, 80));

            // PrevSimple lies under the Next column, shifted right to x 687, with rows at y 334,
            // 418 and 502.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevSimple, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(687, 334, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevSimple, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(687, 418, 220, 80));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonPrevSimple, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(687, 502, 220, 80));

            // Exit is 80 by 60 and sits in the Up button's column below it. Up's last row ends at
            // y 268 (189 + 80 - 1), and Exit starts at y 280.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonExit, ImageSource.Normal), Consts.ButtonSimpleMenuMedium, new Int32Rect(340, 280, 80, 60));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonExit, ImageSource.Pressed), Consts.ButtonSimpleMenuMedium, new Int32Rect(340, 345, 80, 60));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.TestButtonExit, ImageSource.Mouseover), Consts.ButtonSimpleMenuMedium, new Int32Rect(340, 410, 80, 60));

            // The status icons use plain keys, not GetFullKeyName, so each status/blink pair is
            // two separate keys. Each Blinked slice is 44 by 44 and starts 2 pixels up-left of a
            // 40 by 40 normal slice; for example, (16,25) and (14,84) both have their centre at x
            // 36, so swapping between them keeps the icon horizontally aligned.
            ImageManager.RegisterImageSource(Consts.QuestionStatusNormal, Consts.QuestionStatusMedium, new Int32Rect(16, 25, 40, 40));
            ImageManager.RegisterImageSource(Consts.QuestionStatusNormalBlinked, Consts.QuestionStatusMedium, new Int32Rect(14, 84, 44, 44));
            ImageManager.RegisterImageSource(Consts.QuestionStatusCorrect, Consts.QuestionStatusMedium, new Int32Rect(96, 24, 40, 40));
            ImageManager.RegisterImageSource(Consts.QuestionStatusCorrectBlinked, Consts.QuestionStatusMedium, new Int32Rect(94, 83, 44, 44));
            ImageManager.RegisterImageSource(Consts.QuestionStatusMistaken, Consts.QuestionStatusMedium, new Int32Rect(176, 24, 40, 40));
            ImageManager.RegisterImageSource(Consts.QuestionStatusMistakenBlinked, Consts.QuestionStatusMedium, new Int32Rect(174, 83, 44, 44));

            // The 24 by 24 tip icon has Mouseover and Pressed registered with the same rectangle
            // (90,12). The Pressed state therefore shows the same image as hovering.
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.ImageTip, ImageSource.Normal), Consts.TipImageMedium, new Int32Rect(20, 12, 24, 24));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.ImageTip, ImageSource.Mouseover), Consts.TipImageMedium, new Int32Rect(90, 12, 24, 24));
            ImageManager.RegisterImageSource(ImageManager.GetFullKeyName(Consts.ImageTip, ImageSource.Pressed), Consts.TipImageMedium, new Int32Rect(90, 12, 24, 24));

            //Результаты
            ImageManager.RegisterImageSource(Consts.TestFinishedPassed, Consts.TestFinishedPassedImageMedium, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.TestFinishedFailed, Consts.TestFinishedFailedImageMedium, new Int32Rect());
            // The three background keys get the same arguments as in LoadHigh. Only the passed and
            // failed images above differ between the two modes.
            ImageManager.RegisterImageSource(Consts.ResultsBackgroundBrush, Consts.ResultsBackgroundImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.TestingBackgroundBrush, Consts.TestingBackgroundImage, new Int32Rect());
            ImageManager.RegisterImageSource(Consts.MenuBackgroundBrush, Consts.MenuBackgroundImage, new Int32Rect());
        }
    }
}
