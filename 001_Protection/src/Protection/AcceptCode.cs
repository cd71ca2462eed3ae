namespace Protection
{
    /// <summary>
    /// Imports the code from a distribution file (34.sdn) into the user's code file, as if it had been
    /// typed into the activation dialog.
    /// </summary>
    public class AcceptCode : ActCode
    {
        public AcceptCode(string sdnFilePath, string productNumber, string dataFolder)
            : base(dataFolder)
        {
            Act_Click(this, new AcceptCodeEventArgs(NumberHex.FromFile(sdnFilePath, GroupCount, DigitCount).Value));
        }
    }
}
