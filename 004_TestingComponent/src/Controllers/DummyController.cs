/*
 * Placeholder controller whose Load only blanks the header and skips base Load, so IsActive and
 * the status bar stay unchanged.
 */
namespace TestingComponent.Controllers
{
using CommunicationsClasses.Contracts;
using System.Windows;
using System.Windows.Controls;
using TestingComponent.Views;

    public class DummyController : BaseController
    {

        public override void Load()
        {
            HeaderController.SetHeader("");
        }
    }
}
