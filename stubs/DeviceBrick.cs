// Stand-in for the host framework's device brick, which cannot be had: what a connected device holds.
using ArchitectureLayer.Services;
using DD.FM;
using FunctionsManager.ParameterManager;
using ProtocolsManager.Services.Asynchronous;

namespace DD.SysDev.Architecture
{
    public interface IDeviceBrick
    {
    }

    /// <summary>
    /// Brick of a connected device: its function manager, its parameter tree and its drive link.
    /// </summary>
    public class DeviceBrick : IDeviceBrick, IServiceOwner
    {
        public FunctionManager functionManager;

        public DriveLink driveLink;

        public ParameterManagerPort ParametersManager
        {
            get;
            set;
        }
    }
}
