// Stand-in: the WCF (System.ServiceModel) contract and service behaviour attributes.
using System;

namespace System.ServiceModel
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public sealed class ServiceContractAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OperationContractAttribute : Attribute
    {
    }

    /// <summary>
    /// How service objects are created; a ServiceHost around an existing object requires Single.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceBehaviorAttribute : Attribute
    {
        public InstanceContextMode InstanceContextMode { get; set; }
    }

    public enum InstanceContextMode
    {
        PerSession,
        Single
    }
}
