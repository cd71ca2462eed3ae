/*
 * Declares a controller that adds no behaviour to BaseController.
 */
using TestingComponent.Classes;
using System.Windows;

namespace TestingComponent.Controllers
{
    public class SynopsisController : BaseController
    {
        public SynopsisController()
            : base()
        {
        }
    }
}
