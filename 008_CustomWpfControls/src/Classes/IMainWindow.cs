/*
 * Contract for a main window: draw a control, set blur, set background by image key, toggle
 * loading message.
 */
using System.Windows;
using System.Windows.Controls;


namespace CustomWpfControls.Classes
{
    public interface IMainWindow
    {
        void DrawControl(Control control);

        void SetBlur(int val);

        void SetBackground(string imageKey);

        void ShowLoadingMessage(bool visible);
    }
}
