namespace IPDDLib
{
    using System.Resources;

    /// <summary>
    /// Accessor for Resource.resx: Key is the RSA key (RSAKeyValue XML) that decrypts an encrypted PDD file.
    /// </summary>
    internal class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("IPDDLib.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        internal static string Key
        {
            get { return ResourceManager.GetString("Key"); }
        }
    }
}
