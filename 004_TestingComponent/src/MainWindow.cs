/*
 * Hosts the test application's UI in a templated window. The constructor registers the window with
 * TestApplication, sets its size limits, hooks the Loaded and mouse events, and logs and swallows
 * every unhandled dispatcher exception. When the template is applied, it finds the status bar, the
 * header bar and the work grid, puts a blur effect on the grid, and then asks Behavior to create
 * its controllers. Behavior must be set before the template is applied, because OnApplyTemplate,
 * key-up and Loaded all call it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

using CustomWpfControls.Classes;
using CustomWpfControls.Controls;

using StatusBar = TestingComponent.Views.StatusBarView;

using System.Windows.Threading;
using TestingComponent.Views;
using TestingComponent.Classes;
using System.Windows.Interop;


namespace TestingComponent
{
  public partial class MainWindow : Window, IMainWindow
  {
    BlurEffect Blur = null;

    public MainWindow()
    {
      TestApplication.TestWindow = this;
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
      MinHeight = 740;
      MinWidth = 1024;
      Height = 768;
      Width = 1024;
      SnapsToDevicePixels = true;

      PreviewMouseDown += MainWindow_PreviewMouseDown;
      Loaded += MainWindow_Loaded;

      // Each unhandled UI-thread exception is logged and then marked handled, so the application
      // keeps running instead of shutting down.
      Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler((sender, e) =>
      {
        CommunicationsClasses.Others.Log.WriteException(e.Exception);
        e.Handled = true;
      });
    }

    #region SetProperties

    public Grid WorkGrid { get; private set; }

    public StatusBar StatusBarView { get; private set; }

    public HeaderBarView HeaderBarView { get; private set; }

    public WindowBehavior Behavior { get; set; }

    #endregion SetProperties

    #region Methods

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // Each required part is checked first, and a missing one throws KeyNotFoundException with
      // the part's name; the casts below still give null if a part has another type.
      if (this.Template.FindName("PART_stack_screens", this) == null) { throw new KeyNotFoundException("PART_stack_screens"); }
      if (this.Template.FindName("PART_stack_panels", this) == null) { throw new KeyNotFoundException("PART_stack_panels"); }
      if (this.Template.FindName("PART_Grid", this) == null) { throw new KeyNotFoundException("PART_Grid"); }

      StatusBarView = this.Template.FindName("PART_stack_screens", this) as StatusBar;
      HeaderBarView = this.Template.FindName("PART_stack_panels", this) as HeaderBarView;

      // The grid shares this one blur instance with SetBlur; a radius of zero leaves the grid
      // sharp until SetBlur raises it.
      Blur = new BlurEffect();
      WorkGrid = this.Template.FindName("PART_Grid", this) as Grid;
      Blur.Radius = 0;
      WorkGrid.Effect = Blur;

      // Behavior must already be assigned when the template is applied. It runs after the status
      // and header bars and the work grid are found, so the controllers can draw into them.
      Behavior.CreateControllers();
    }

    /// <summary>
    /// Key-ups go only to Behavior; the base handler is not called.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
      Behavior.KeyUp(e);
    }

    #region Public

    public void DrawControl(Control control)
    {
      // Clearing first keeps exactly one control in the work grid at a time.
      WorkGrid.Children.Clear();
      WorkGrid.Children.Add(control);
    }

    public void SetBlur(int val)
    {
      // This works only after OnApplyTemplate has created Blur.
      Blur.Radius = val;
    }

    public void SetBackground(string brushKey)
    {
      // The background part is optional, and nothing changes when the template lacks it.
      var back = this.Template.FindName("PART_background", this);
      if (back != null) (back as Image).Source = ImageManager.GetImage(brushKey);
    }

    public void ShowLoadingMessage(bool visible)
    {
    }

    #endregion Public

    #endregion Methods

    #region Events

    private void MainWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e) { }


    private void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
      Behavior.WindowLoaded();
    }

    #endregion Events


    static MainWindow()
    {
      // Pointing the default style key at MainWindow makes the window take the theme style that
      // supplies the PART_ elements found above.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(MainWindow), new FrameworkPropertyMetadata(typeof(MainWindow)));
    }
  }
}
