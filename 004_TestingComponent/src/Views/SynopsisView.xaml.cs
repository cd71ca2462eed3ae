/*
 * Hosts a ConspectControl in the synopsis area once the view has loaded and points it at the
 * downloader's conspect path. The constructor sets only the margin and defers creation to Loaded.
 * Any exception there is logged, not rethrown, and leaves the host without a child.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommunicationsClasses.Others;
using Conspect;
using CustomWpfControls.Html;
using TextBox = System.Windows.Controls.TextBox;

namespace TestingComponent.Views
{
    public partial class SynopsisView : UserControl
    {
        /// <summary>
        /// A new instance is created on every Loaded, so a repeated load replaces the hosted one.
        /// </summary>
        private ConspectControl conspectControlNew;

        public SynopsisView()
        {
            InitializeComponent();
            // In the children app the view is pushed down 63 units, with a 2-unit bottom gap.
            // Otherwise only the -12 horizontal bleed applies.
            Margin = GlobalSettings.IsChildrenApp ? new Thickness(-12, 63, -12, 2) : new Thickness(-12, 0, -12, 0);
            Loaded += SynopsisView_Loaded;
        }

        private void SynopsisView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                conspectControlNew = new ConspectControl();
                conspectControlNew.ConspectPath = PddDownloader.ConspectPath;
                SynopsisHost.Child = conspectControlNew;
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
            }
        }
    }
}
