namespace nsProtection
{
    public class License
    {
        public delegate void GetLicenseHandle();
        public static GetLicenseHandle CheckLicense;
        public License()
        {
            // CheckLicense must be assigned first; if it is null, construction throws
            // NullReferenceException.
            CheckLicense();
        }
    }
}
