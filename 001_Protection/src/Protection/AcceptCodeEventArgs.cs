/*
 * Passes a code to event handlers; Valid starts false, so the code stays rejected unless a handler
 * sets it true.
 */
using System;

namespace Protection
{
    public class AcceptCodeEventArgs : EventArgs
    {
        public string ACode { get; set; }
        public bool Valid { get; set; }

        public AcceptCodeEventArgs(string code)
        {
            Valid = false;
            ACode = code;
        }
    }
}
