/*
 * Code-behind for a list control derived from RadioListBase; the constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using CustomWpfControls.Classes;

namespace CustomWpfControls
{
    /// <summary>
    /// Interaction logic for ButtonListBox.xaml
    /// </summary>
    public partial class ButtonListBox : RadioListBase
    {
        public ButtonListBox()
        {
            this.InitializeComponent();
        }
    }
}
