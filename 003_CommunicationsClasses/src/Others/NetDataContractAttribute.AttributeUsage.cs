namespace CommunicationsClasses.Others
{
    using System;

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public partial class NetDataContractAttribute : Attribute
    {
    }
}
