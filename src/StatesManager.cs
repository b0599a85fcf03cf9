using System;
using DD.SysDev.Architecture;
using FunctionsManager.ParameterManager;
using ParametersManager.Valorizations.Attributes;

namespace SafetyUtils
{
    /// <summary>
    /// States of the connected drive that the safety services read and set.
    /// </summary>
    public class StatesManager
    {
        /// <summary>
        /// Path of the password status in the extra data: 1 once a safety password is defined.
        /// </summary>
        private const String PASSWORD_STATUS_PATH = @"MDL#Environment|CFG#States|CFG#DeviceStates|PRM#PasswordStatus|ATB#value";

        /// <summary>
        /// Constructor, with the brick of the drive and the brick of the extra data: the drive's states.
        /// </summary>
        public StatesManager(DeviceBrick systemDeviceBrick, ParameterManagerBrick extraDataParameterManagerBrick)
        {
            SystemDeviceBrick = systemDeviceBrick;
            ExtraDataParameterManagerBrick = extraDataParameterManagerBrick;
        }

        public DeviceBrick SystemDeviceBrick
        {
            get;
            private set;
        }

        public ParameterManagerBrick ExtraDataParameterManagerBrick
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the password status attribute of the extra data.
        /// </summary>
        public IAttribute passwordStatusAttr => ExtraDataParameterManagerBrick.parameterManagerPort.GetAttribute(PASSWORD_STATUS_PATH);
    }
}
