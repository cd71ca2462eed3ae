namespace IPDDLib.XML
{
    /// <summary>
    /// Extension object handed to the XSLT transforms of the PDD file (see IPDD.GetDocumentText).
    /// </summary>
    public class Scripts
    {
        /// <summary>The full directory path of the xslt scripts</summary>
        public readonly string SourceScriptsPath;

        /// <summary>The relative web directory path of the xslt scripts, e.g. scripts/xslt/</summary>
        public readonly string TargetScriptsPath;

        public Scripts(string sourceScriptsPath, string targetScriptsPath)
        {
            SourceScriptsPath = sourceScriptsPath;
            TargetScriptsPath = targetScriptsPath;
        }
    }
}
