using System;
using System.Windows.Forms;

namespace Protection
{
    /// <summary>
    /// The activation dialog: shows this machine's hardware code and the stored code, and hands a
    /// typed code to the Accept handlers (ActCode.Act_Click), which report back through Valid.
    /// </summary>
    public class ActivationForm : Form
    {
        readonly TextBox _code = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 48 };
        readonly Label _status = new Label { Dock = DockStyle.Top, Height = 24 };

        public event EventHandler<AcceptCodeEventArgs> Accept;
        public string RunProgram { get; set; }
        public string InitialActCode { set { _code.Text = value; } }

        public ActivationForm()
        {
            Text = "Активация [" + Program.ProductName + "]";
            Icon = Program.favIcon;
            Width = 560;
            Height = 240;
            Button act = new Button { Dock = DockStyle.Top, Text = "Активировать" };
            act.Click += (s, e) => OnAccept();
            AcceptButton = act;
            // Docked to the top in reverse order of appearance.
            Controls.AddRange(new Control[] { _status, act, _code, new Label { Dock = DockStyle.Top, Text = "Код активации:" },
                new TextBox { Dock = DockStyle.Top, ReadOnly = true, Text = UCN.GetHardCode(Program.ProductNumber) },
                new Label { Dock = DockStyle.Top, Text = "Код оборудования:" } });
        }

        void OnAccept()
        {
            AcceptCodeEventArgs e = new AcceptCodeEventArgs(_code.Text.Trim().ToUpper());
            if (Accept != null) Accept(this, e);
            if (!e.Valid)
            {
                _status.Text = "Код активации введён неверно.";
                return;
            }
            // The stored code is checked when the program starts again.
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// The window ProtectionMain runs: the activation dialog over the user's code file, raised by
    /// WM_USER2 from a second start.
    /// </summary>
    public class MainForm : ActivationForm
    {
        public MainForm(object syncEvent)
        {
            Accept += new ActCode(this, nsOther.Other.GetFolderPathCurUser(), nsOther.Other.GetProgramName()).Act_Click;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_USER2)
            {
                if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                Activate();
            }
            base.WndProc(ref m);
        }
    }
}
