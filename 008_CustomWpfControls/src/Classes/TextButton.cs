using System.Windows.Controls;

namespace CustomWpfControls.Classes
{
    /// <summary>
    /// Plain button showing text as its content.
    /// </summary>
    public class TextButton : Button
    {
    }
}
