/*
 * ProtectionMain allows one running instance through a global mutex and validates the command line
 * through f.GuardSample by reflection. If a license retrieval is pending, it brings this process's
 * window forward instead of starting. Otherwise it loads an activation file found next to the
 * executable or on a removable drive, runs MainForm, and then either signals syncEvent or releases
 * the mutex.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Threading;
using f;
using Protection.Properties;


namespace Protection
{
    public static class Program
    {
        public static readonly string ProductNumber = "37387";
        public static readonly string ProductName = "Meta-Tools";
        public static readonly string ProductAlias = "MTools";

        public static Icon favIcon = Resources.Tests;
        public static Image favImage = Resources.TestsSplash;
        public static readonly string WebSupportUrl = "http://www.vendor.example/" + ProductAlias;
        public static readonly string WebSerialUrl = "http://customer.vendor.example/" + ProductAlias;
        public static readonly string SNDFileName = "34.sdn";

        public static ActCode actCode = null;
        public static object syncEvent = null;

        [STAThread]
        public static void ProtectionMain(string[] args)
        {
            Application.EnableVisualStyles();

            // Do not create two windows
            bool createdNew;
            // The Global\ prefix makes the name visible across sessions, and the type GUID is the
            // same on every run. A second start therefore sees createdNew as false and exits after
            // the message.
            Mutex mutex = new Mutex(true, @"Global\" + typeof(Program).GUID, out createdNew);

            if (createdNew == false)
            {
                MessageBox.Show(Strings.ApplicationAlreadyRunning, Program.ProductName, MessageBoxButtons.OK);
                return;
            }

            Thread thread = Thread.CurrentThread;
            // Mono refuses this on a started thread even when it is already STA; .NET does nothing then.
            if (thread.GetApartmentState() != ApartmentState.STA) thread.SetApartmentState(ApartmentState.STA);

            // With no arguments the command is 0. Otherwise GetCommandByArg(string) on
            // f.GuardSample is found and called by reflection with the first argument.
            int iCommand = (args.Length > 0) ? (int)Type.GetType("f.GuardSample").GetMethod("GetCommandByArg",
                    new Type[] { Type.GetType("System.String") }).Invoke(null, new object[] { args[0] }) : 0;

            // A single argument that maps to command 60 skips GuardCommandLine. Otherwise
            // GuardCommandLine receives all arguments, the static CCode of f.CustomerForm, the
            // generator and key constants and the prompt strings, and the application starts only
            // if it returns true.
            if (((args.Length == 1) && (iCommand == 60)) ||
                f.GuardSample.GuardCommandLine((string[])args,
                (int)(Type.GetType("f.CustomerForm").InvokeMember("CCode",
                System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, null,
                    null, new object[] { })), ProtectionDataConst.Generator, ProtectionDataConst.ProtectionKey,
                    Strings.CommandLinePromptCancel, Strings.CommandLinePromptMessage1, Strings.CommandLinePromptMessage2,
                    Strings.CommandNotRecognized))
            {
                if (IsAppRun())
                {
                    // ReportWindow brings a window of this process forward, and startup ends
                    // there.
                    NativeMethods.EnumWindows(ReportWindow, IntPtr.Zero);
                    return;
                }

                string sExePath = Assembly.GetExecutingAssembly().Location;
                string sDirPath = Path.GetDirectoryName(sExePath);
                string s = Path.Combine(sDirPath, Program.SNDFileName);

                if (File.Exists(s))
                {
                    actCode = new AcceptCode(s, Program.ProductNumber, nsOther.Other.GetFolderPathCurUser());
                }
                else
                {
                    int i = 0;
                    while (true)
                    {
                        // 0x41 + i walks the drive letters starting at A. Letters with no drive
                        // report a non-removable type and are skipped.
                        DriveInfo drive7 = new DriveInfo(new string(new char[] { (char)(0x41 + i) }) + @":\");
                        if (drive7.DriveType == DriveType.Removable)
                        {
                            if (File.Exists(s = Path.Combine(drive7.Name, Program.SNDFileName)))
                            {
                                break;
                            }
                        }
                        // 91 - 65 is 26, so the loop stops after Z:. If no removable drive holds
                        // the file, s keeps the last path tried and the check below fails.
                        if (++i >= (91 - 65))
                        {
                            break;
                        }
                    }

                    if (File.Exists(s))
                    {
                        actCode = new AcceptCode(s, Program.ProductNumber, nsOther.Other.GetFolderPathCurUser());
                    }
                }

                Application.Run(new MainForm(syncEvent));

                // After the main form closes, syncEvent is signalled as an EventWaitHandle if it
                // was set. Otherwise the mutex is released, and any error from the release is
                // ignored.
                if (syncEvent != null)
                {
                    (syncEvent as EventWaitHandle).Set();
                }
                else
                {
                    try
                    {
                        mutex.ReleaseMutex();
                    }
                    catch { }
                }
            }
        }

        static bool IsAppRun()
        {
            // Any result whose string form is not exactly "False" counts as pending.
            if (Type.GetType("f.GuardSample").GetMethod("LicenseRetrievalPending").
                    Invoke(null, new object[] { ProtectionDataConst.Generator, ProtectionDataConst.ProtectionKey }).ToString().Equals("False") == false)
                return true;

            return false;
        }

        private static bool ReportWindow(IntPtr hWnd, IntPtr lParam)
        {
            int procId;
            NativeMethods.GetWindowThreadProcessId(hWnd, out procId);

            if (procId == Process.GetCurrentProcess().Id)
            {
                NativeMethods.SetForegroundWindow(hWnd);
                NativeMethods.ShowWindow(hWnd, NativeMethods.SW_SHOW);
                NativeMethods.PostMessage(hWnd, NativeMethods.WM_USER2, IntPtr.Zero, IntPtr.Zero);
                // Returning false stops EnumWindows at the first top-level window owned by this
                // process; returning true moves on to the next window.
                return false;
            }

            return true;
        }
    }
}
