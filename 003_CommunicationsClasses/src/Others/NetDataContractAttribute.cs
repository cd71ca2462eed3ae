/*
 * Switches a WCF operation from the DataContractSerializer to a NetDataContractSerializer limited
 * by a type binder. The attribute is applied as an operation behavior. During both client and
 * dispatch setup it finds the operation's data contract serializer behavior and replaces it with a
 * subclass whose CreateSerializer overrides return a NetDataContractSerializer; binding parameters
 * and validation add nothing. Every serializer built this way gets a new ContractTypesBinder. The
 * binder resolves each type named in an incoming message and throws unless the type, its array
 * element type, or all parts of a closed generic are permitted.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

namespace CommunicationsClasses.Others
{
    public partial class NetDataContractAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
            NetDataContractAttribute.Impl.AddBindingParameters(this, description, parameters);
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            NetDataContractAttribute.Impl.ApplyClientBehavior(this, description, proxy);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            NetDataContractAttribute.Impl.ApplyDispatchBehavior(this, description, dispatch);
        }

        public void Validate(OperationDescription description)
        {
            NetDataContractAttribute.Impl.Validate(this, description);
        }

        /// <summary>
        /// Does nothing when the operation has no DataContractSerializerOperationBehavior.
        /// Otherwise it removes that behavior and adds the replacement built from the same
        /// description, so only one serializer behavior remains.
        /// </summary>
        private static void ConvertDataContractSerializer(OperationDescription description)
        {
            DataContractSerializerOperationBehavior serializerBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (serializerBehavior != null)
            {
                description.Behaviors.Remove(serializerBehavior);
                description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
            }
        }

        public class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription operationDescription)
                : base(operationDescription)
            {
            }

            /// <summary>
            /// Ignores the type, name, namespace and known types it is given, because the
            /// NetDataContractSerializer writes CLR type information into the message itself. The
            /// binder then limits what those names may resolve to.
            /// </summary>
            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer { Binder = new ContractTypesBinder() };
            }

            public override XmlObjectSerializer CreateSerializer(Type type, System.Xml.XmlDictionaryString name, System.Xml.XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer { Binder = new ContractTypesBinder() };
            }
        }

        /// <summary>
        /// Lets a message name only the contracts' own types, the simple values and the collections
        /// of them that the contracts carry; any other type named in a message is refused.
        /// </summary>
        public class ContractTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Open generic definitions such as List&lt;&gt; are listed so that IsAllowed can
            /// accept the definition and check the type arguments separately.
            /// </summary>
            private static readonly Type[] AllowedTypes =
            {
                typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(DBNull), typeof(object),
                typeof(System.Data.DataTable), typeof(Nullable<>), typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>)
            };

            /// <summary>
            /// Resolves the type with throwOnError set, so an unknown name throws while the type is
            /// being loaded. A type that resolves but is refused throws SerializationException
            /// carrying its full name.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A message names mscorlib as "0".
                Type type = Type.GetType(typeName + ", " + (assemblyName == "0" ? typeof(object).Assembly.FullName : assemblyName), true);
                if (!IsAllowed(type))
                    throw new SerializationException(type.FullName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, and closed generics by their definition
            /// plus every type argument, recursively. For example, List&lt;Dictionary&lt;string,
            /// int&gt;&gt; passes: List&lt;&gt; and Dictionary&lt;,&gt; are listed, string is
            /// listed and int is primitive. Any other type passes only if it is primitive, an enum,
            /// declared in this assembly, listed, or a generic equality comparer type from
            /// System.Collections.Generic.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                return type.IsPrimitive || type.IsEnum || type.Assembly == typeof(ContractTypesBinder).Assembly || Array.IndexOf(AllowedTypes, type) >= 0
                    || (type.Namespace == "System.Collections.Generic" && type.Name.EndsWith("EqualityComparer`1"));
            }
        }

        internal class Impl
        {
            public Impl() { }
            internal static void AddBindingParameters(object attribute, object description, object parameters) { }
            internal static void ApplyClientBehavior(object attribute, object description, object proxy) { NetDataContractAttribute.ConvertDataContractSerializer((System.ServiceModel.Description.OperationDescription)description); }
            internal static void ApplyDispatchBehavior(object attribute, object description, object dispatch) { NetDataContractAttribute.ConvertDataContractSerializer((System.ServiceModel.Description.OperationDescription)description); }
            internal static void Validate(object attribute, object description) { }
        }
    }
}
