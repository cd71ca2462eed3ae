/*
 * Lists four image states: normal, mouse over, pressed and blinked.
 */
namespace CustomWpfControls.Controls
{
    public enum ImageSource
    {
        Normal,
        Mouseover,
        Pressed,
        Blinked
    }
}
