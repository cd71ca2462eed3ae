namespace nsProtection
{
    public partial class ProtectionSecond
    {
        // The re-check: the licence check again, over the hardware code read at start.
        private static void gg()
        {
            Protection.Verify(_protectionValue);
        }
    }
}
