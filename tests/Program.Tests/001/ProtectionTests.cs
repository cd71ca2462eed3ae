using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using nsOther;
using Protection;
using Xunit;

namespace Program.Tests
{
    // The licence gate and the activation dialog share the user's code file and static state.
    [Collection("001 Protection")]
    public class ProtectionTests : IDisposable
    {
        const string CodeA = "AB12-0000-1111-2222-3333-4444-5555-6666-7777-8888-9999-AAAA-BBBB-CCCC-DDDD-EEEE-FFFF-0123-4567-89AB";
        const string CodeB = "0000-1111-2222-3333-4444-5555-6666-7777-8888-9999-AAAA-BBBB-CCCC-DDDD-EEEE-FFFF-0123-4567-89AB-CDEF";

        readonly string _userFile = Path.Combine(Other.GetFolderPathCurUser(), ActCode.FileNameReg);
        readonly string _saved;

        public ProtectionTests()
        {
            _saved = File.Exists(_userFile) ? File.ReadAllText(_userFile) : null;
        }

        public void Dispose()
        {
            if (_saved != null) File.WriteAllText(_userFile, _saved);
            else File.Delete(_userFile);
        }

        [Fact]
        public void LicenceGate_RefusesPlaceholderAndWellFormedCode()
        {
            ActCode.CheckCodOnDisk(Other.GetFolderPathCurUser());
            nsProtection.Protection.CreateProtection();
            Assert.Throws<LicenseException>(() => new nsProtection.License());

            ActCode.WriteCodeToFile(_userFile, CodeA);
            Assert.Throws<LicenseException>(() => new nsProtection.License());
        }

        [Fact]
        public void CheckCodOnDisk_CreatesFolderAndPlaceholderOnce()
        {
            string dir = Path.Combine(Path.GetTempPath(), "t001_" + Guid.NewGuid().ToString("N"), "user");
            string file = Path.Combine(dir, ActCode.FileNameReg);
            ActCode.CheckCodOnDisk(dir);
            Assert.Equal(string.Join("-", Enumerable.Repeat("0000", 20)), File.ReadAllText(file));

            File.WriteAllText(file, CodeA);
            ActCode.CheckCodOnDisk(dir);
            Assert.Equal(CodeA, File.ReadAllText(file));
            Assert.Equal(CodeA, NumberHex.FromFile(file, ActCode.GroupCount, ActCode.DigitCount).Value);
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Theory]
        // Lower case and Cyrillic look-alikes (А, О, С) fold to the canonical code.
        [InlineData("Код: ab12-0000-1111-2222-3333-4444-5555-6666-7777-8888-9999-АААА-BBBB-CCCC-DDDD-EEEE-FFFF-О123-4567-89AB.", CodeA)]
        [InlineData("AB12-0000-1111", null)]
        [InlineData(CodeA + "-1234", null)]
        public void NumberHex_ReadsCodeFromText(string text, string expected)
        {
            Assert.Equal(expected, NumberHex.GetNumber(text, ActCode.GroupCount, ActCode.DigitCount).Value);
        }

        [Fact]
        public void ActivationDialog_ImportsShowsAndStoresCode_AndSetsAutoEvent()
        {
            string sdn = Path.Combine(Path.GetDirectoryName(typeof(ActCode).Assembly.Location), global::Protection.Program.SNDFileName);
            File.WriteAllText(sdn, CodeA);
            File.Delete(_userFile);
            try
            {
                Thread t = new Thread(nsProtection.Protection.WorkMethod);
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                Form form = WaitForForm<Protection.MainForm>();
                TextBox code = (TextBox)form.Invoke((Func<TextBox>)(() => form.Controls.OfType<TextBox>().Single(x => !x.ReadOnly)));

                // The code from 34.sdn was imported into the user's file and is shown.
                Assert.Equal(CodeA, (string)form.Invoke((Func<string>)(() => code.Text)));
                Assert.Equal(CodeA, File.ReadAllText(_userFile));

                foreach (string bad in new[] { "", "12-34" })
                    Submit(form, code, bad);
                Assert.False(nsProtection.Protection.autoEvent.WaitOne(500));
                Assert.Equal(CodeA, File.ReadAllText(_userFile));

                Submit(form, code, CodeB.ToLower());
                Assert.True(nsProtection.Protection.autoEvent.WaitOne(10000));
                Assert.Equal(CodeB, File.ReadAllText(_userFile));
                Assert.True(t.Join(10000));
            }
            finally
            {
                File.Delete(sdn);
            }
        }

        [Fact]
        public void ProtectionSecond_RunsRefusingRecheckAtDrawnThreshold()
        {
            int calls = 0;
            Exception refused = null;
            while (refused == null && calls < 5)
            {
                calls++;
                refused = Record.Exception(() => { nsProtection.ProtectionSecond.ChanegeCount(10); nsProtection.ProtectionSecond.Check(10); });
            }
            Assert.IsType<LicenseException>(refused);
            Assert.InRange(calls, 2, 4);
        }

        [Fact]
        public void UpdateCheck_ReportsUnreachableServiceThroughError()
        {
            // Mono's web-service client swaps the configuration system of its domain for a web one,
            // so the check runs in a domain of its own.
            AppDomain domain = AppDomain.CreateDomain("update check", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(RunUpdateCheck);
                Assert.NotNull(domain.GetData("error"));
            }
            finally { AppDomain.Unload(domain); }
        }

        static void RunUpdateCheck()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            nsProtection.Protection.CheckForUpdateAsync((s, e) => { AppDomain.CurrentDomain.SetData("error", e.Error?.Message); done.Set(); });
            done.WaitOne(60000);
        }

        static void Submit(Form form, TextBox code, string text)
        {
            form.Invoke((Action)(() => { code.Text = text; ((Button)form.AcceptButton).PerformClick(); }));
        }

        static Form WaitForForm<T>() where T : Form
        {
            for (int i = 0; i < 300; i++)
            {
                Form f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.IsHandleCreated && x.Visible && x.Controls.Cast<Control>().All(c => c.IsHandleCreated));
                if (f != null) return f;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name);
        }
    }
}
