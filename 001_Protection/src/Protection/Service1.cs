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
namespace Protection
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        private SendOrPostCallback CheckForUpdateOperationCompleted;

        public Service1()
        {
            Url = Properties.Settings.Default.Protection_Service1;
        }

        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;

        [SoapDocumentMethod("http://tempuri.org/CheckForUpdate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public UpdateInfo CheckForUpdate(string productNumber, string version)
        {
            return (UpdateInfo)Invoke("CheckForUpdate", new object[] { productNumber, version })[0];
        }

        public void CheckForUpdateAsync(string productNumber, string version)
        {
            if (CheckForUpdateOperationCompleted == null)
                CheckForUpdateOperationCompleted = OnCheckForUpdateOperationCompleted;
            InvokeAsync("CheckForUpdate", new object[] { productNumber, version }, CheckForUpdateOperationCompleted, null);
        }

        private void OnCheckForUpdateOperationCompleted(object arg)
        {
            if (CheckForUpdateCompleted != null)
            {
                InvokeCompletedEventArgs a = (InvokeCompletedEventArgs)arg;
                CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(a.Results, a.Error, a.Cancelled, a.UserState));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [Serializable]
    public class UpdateInfo
    {
        public string Version { get; set; }
        public string Url { get; set; }
    }

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CheckForUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public UpdateInfo Result
        {
            get { RaiseExceptionIfNecessary(); return (UpdateInfo)results[0]; }
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public class ActivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ActivateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get { RaiseExceptionIfNecessary(); return (string)results[0]; }
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public class ActivateByMailCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ActivateByMailCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get { RaiseExceptionIfNecessary(); return (string)results[0]; }
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public class ActivateByQRCodeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ActivateByQRCodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get { RaiseExceptionIfNecessary(); return (string)results[0]; }
        }
    }
}
