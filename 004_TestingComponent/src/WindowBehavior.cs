/*
 * Base behavior attached to the main window, with virtual hooks for subclasses to override.
 */
using System.Windows.Input;
using TestingComponent.Controllers;

namespace TestingComponent
{
    public class WindowBehavior
    {
        public MainWindow MainWnd;
        public MainFormController FormController;

        public WindowBehavior(MainWindow mainWindow)
        {
            MainWnd = mainWindow;
            // The behavior registers itself on the window, so the window holds a reference back to
            // these hooks.
            MainWnd.Behavior = this;
        }

        public virtual void CreateControllers()
        {
        }

        public virtual void KeyUp(KeyEventArgs e)
        {
            // FormController must be assigned, for example in CreateControllers, before any key-up
            // arrives, otherwise this line throws a NullReferenceException.
            FormController.Mediator.RaiseKeyPressed(e);
        }

        public virtual void WindowLoaded()
        {
        }
    }
}
