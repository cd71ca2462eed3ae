// Stand-in for the licensing SDK's ProtectionDataConst. The vendor's generator and
// protection key are not in the project; the stand-in holds none.
namespace f
{
    public static class ProtectionDataConst
    {
        public static readonly string Generator = string.Empty;
        public static readonly string ProtectionKey = string.Empty;
    }
}
