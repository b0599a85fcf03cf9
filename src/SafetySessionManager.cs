using System;
using DD.SysDev.Architecture;

namespace ATV32FunctionsTools
{
    /// <summary>
    /// Reads the status of the drive's safety session.
    /// </summary>
    public class SafetySessionManager
    {
        private DeviceBrick deviceBrick;

        public SafetySessionManager(DeviceBrick deviceBrick)
        {
            this.deviceBrick = deviceBrick;
        }

        /// <summary>
        /// Reads the session status register at address: true when the session is open, the register reading 1.
        /// </summary>
        public Boolean ReadSessionStatusOnline(UInt32 address)
        {
            UInt16 status;
            return deviceBrick.driveLink.Read(address, out status) && status == 1;
        }
    }
}
