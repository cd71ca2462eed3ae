namespace CommunicationsClasses.Contracts
{
    /// <summary>
    /// Names of the splash images embedded in this program's resources (src/images).
    /// </summary>
    internal static class TestingSystemResourc
    {
        internal const string StartFile = "images/splash.png";
        internal const string StartFileApp = "images/splash_app.png";
    }
}
