using System;
using System.Configuration;
using CommunicationsClasses.Others;

namespace ApplicationStartup
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            bool value;
            GlobalSettings.IsStudentApplication = true;
            GlobalSettings.IsStandAlone = bool.TryParse(ConfigurationManager.AppSettings["IsStandAlone"], out value) && value;
            GlobalSettings.IsChildrenApp = bool.TryParse(ConfigurationManager.AppSettings["IsChildrenApp"], out value) && value;
            Utils.InitNlog();
            new StartupApplication().Run(args);
        }
    }
}
