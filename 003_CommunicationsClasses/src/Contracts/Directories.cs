/*
 * Keeps several lists of different element types in one serializable container, each stored under
 * its element type's simple name.
 */
using CommunicationsClasses.Others;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace CommunicationsClasses.Contracts
{
    [DataContract]
    public class Directories
    {
        [DataMember]
        private SerializableDictionary<string, object> directories = new SerializableDictionary<string, object>();

        public void InitDirectory<T>(List<T> data)
        {
            // The key is typeof(T).Name without a namespace, so two types with the same simple
            // name share one slot and the later call replaces the earlier list.
            directories[typeof(T).Name] = data;
        }

        public List<T> Get<T>()
        {
            // The as-cast gives null when the slot holds a list of some other element type.
            return directories[typeof(T).Name] as List<T>;
        }
    }
}
