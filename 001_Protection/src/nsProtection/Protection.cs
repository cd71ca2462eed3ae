using System.IO;
using System.Threading;
using System.Windows.Forms;
using f;
using nsOther;
using Protection;

namespace nsProtection
{
    public static class Protection
    {
        // What the program's start waits on while the activation window runs.
        public static readonly EventWaitHandle autoEvent = new AutoResetEvent(false);

        public delegate void Act_CheckForUpdateCompleted(object sender, CheckForUpdateCompletedEventArgs e);

        public static void CreateProtection()
        {
            License.CheckLicense = () => Verify(c());
        }

        // This machine's hardware code.
        public static string c()
        {
            return UCN.GetHardCode(Program.ProductNumber);
        }

        // Throws unless the licensing SDK accepts the stored code for this hardware code.
        internal static void Verify(string hardCode)
        {
            Number code = NumberHex.FromFile(Path.Combine(Other.GetFolderPathCurUser(), ActCode.FileNameReg), ActCode.GroupCount, ActCode.DigitCount);
            if (!code.IsValid || !GuardSample.CheckActivation(code.Value, hardCode, ProtectionDataConst.Generator, ProtectionDataConst.ProtectionKey))
                throw new System.ComponentModel.LicenseException(typeof(License));
        }

        public static void WorkMethod()
        {
            try
            {
                Program.syncEvent = autoEvent;
                Program.ProtectionMain(new string[0]);
            }
            finally
            {
                // ProtectionMain returns on some paths without setting it.
                autoEvent.Set();
            }
        }

        public static void LoadFormActivation(int count, string userFolder, string programPath)
        {
            using (ActivationForm af = new ActivationForm())
            {
                af.Accept += new ActCode(af, userFolder, programPath).Act_Click;
                af.ShowDialog();
            }
        }

        public static void CheckForUpdateAsync(Act_CheckForUpdateCompleted cb)
        {
            Service1 service = new Service1();
            service.CheckForUpdateCompleted += new CheckForUpdateCompletedEventHandler(cb);
            service.CheckForUpdateAsync(Program.ProductNumber, Application.ProductVersion);
        }
    }
}
