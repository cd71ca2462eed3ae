namespace Protection
{
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public delegate void ActivateByMailCompletedEventHandler(object sender, ActivateByMailCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public delegate void ActivateByQRCodeCompletedEventHandler(object sender, ActivateByQRCodeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);
}
