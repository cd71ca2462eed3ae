// Stand-in for the third-party licensing SDK's GuardSample (namespace f), which 001 calls.
// It holds no vendor key and knows no activation command, so it never grants a licence.
using System.Windows.Forms;

namespace f
{
    public static class GuardSample
    {
        // Number of the activation command an argument names; the stand-in knows none (0).
        public static int GetCommandByArg(string arg)
        {
            return 0;
        }

        // True means go on to the activation window. No arguments: go on. Any argument is a command
        // the stand-in cannot carry out, so it says so and stops.
        public static bool GuardCommandLine(string[] args, int cCode, string generator, string protectionKey,
            string cancel, string msg1, string msg2, string notRecognized)
        {
            if (args.Length == 0)
                return true;
            MessageBox.Show(notRecognized + " " + string.Join(" ", args));
            return false;
        }

        // The stand-in never starts a licence retrieval, so none is pending.
        public static bool LicenseRetrievalPending(string generator, string protectionKey)
        {
            return false;
        }

        // Whether the code activates this machine; without the vendor's key no code can be verified.
        public static bool CheckActivation(string code, string hardCode, string generator, string protectionKey)
        {
            return false;
        }
    }
}
