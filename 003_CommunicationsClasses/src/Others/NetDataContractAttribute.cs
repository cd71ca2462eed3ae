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

        private static void ConvertDataContractSerializer(OperationDescription description)
        {
            DataContractSerializerOperationBehavior serializerBehavior = description.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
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

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }

            public override XmlObjectSerializer CreateSerializer(Type type, System.Xml.XmlDictionaryString name, System.Xml.XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }
        }

        internal class Impl
        {
            public Impl() { }
            internal static void AddBindingParameters(object e, object x, object y) { }
            internal static void ApplyClientBehavior(object e, object x, object y) { NetDataContractAttribute.ConvertDataContractSerializer((System.ServiceModel.Description.OperationDescription)x); }
            internal static void ApplyDispatchBehavior(object e, object x, object y) { NetDataContractAttribute.ConvertDataContractSerializer((System.ServiceModel.Description.OperationDescription)x); }
            internal static void Validate(object e, object x) { }
        }
    }
}
