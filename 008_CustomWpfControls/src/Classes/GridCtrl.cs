/*
 * DataGrid that supplies no UI Automation peer for itself.
 */
using System.Windows.Automation.Peers;

namespace CustomWpfControls.Classes
{
    public class GridCtrl : System.Windows.Controls.DataGrid
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }
    }
}
