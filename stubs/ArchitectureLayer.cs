// Stand-in for the host framework's architecture layer, which cannot be had: the base of a service that runs
// to its end, its owner, and the attribute of a default service. The members that this project calls only.
using System;

namespace ArchitectureLayer.Services
{
    /// <summary>
    /// The brick that contains and executes a service.
    /// </summary>
    public interface IServiceOwner
    {
    }

    /// <summary>
    /// Service that runs to its end in the caller's thread.
    /// </summary>
    public abstract class SynchronousService
    {
        protected SynchronousService(String serviceId, IServiceOwner owner)
        {
        }

        public Object[] Execute(params Object[] arguments)
        {
            return DoExecute(arguments);
        }

        protected abstract Object[] DoExecute(params Object[] arguments);
    }
}

namespace ArchitectureLayer.Services.DataMulticast
{
    /// <summary>
    /// Only holds the namespace, which ResetSafety imports and does not use.
    /// </summary>
    internal class DataMulticastNamespace
    {
    }
}

namespace ArchitectureLayer.Architecture.Attributes
{
    /// <summary>
    /// Marks the service that a brick runs by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultServiceAttribute : Attribute
    {
        public DefaultServiceAttribute(Boolean isDefault)
        {
        }
    }
}
