using System.Configuration;

namespace TestingComponent
{
    /// <summary>
    /// The assembly and type of the coordinating server that SImplHostClass creates, from the
    /// appSettings "ServerAssemblyName" and "ServerTypeName".
    /// </summary>
    internal static class ServerNames
    {
        internal static string AssemblyName() { return ConfigurationManager.AppSettings["ServerAssemblyName"]; }

        internal static string TypeName() { return ConfigurationManager.AppSettings["ServerTypeName"]; }
    }
}
