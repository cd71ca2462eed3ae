namespace CommunicationsClasses.Others
{
    using System;

    [AttributeUsage(AttributeTargets.Interface)]
    public class NetDataContractAttribute : Attribute
    {
    }
}
