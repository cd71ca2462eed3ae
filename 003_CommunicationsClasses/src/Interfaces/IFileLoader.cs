/*
 * Service contract for working with files under a named source. GetFileList returns a dictionary
 * with string keys and long values, and GetFile returns a stream for one name.
 */
namespace CommunicationsClasses.Interfaces
{
    using System.IO;
    using System.ServiceModel;

    using CommunicationsClasses.Contracts;
    using CommunicationsClasses.Others;

    [NetDataContract]
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IFileLoader
    {
        [OperationContract]
        SerializableDictionary<string, long> GetFileList(string source);

        [OperationContract]
        Stream GetFile(string source, string name);
    }
}
