using System;
using DD.SysDev.Architecture;
using SafetyUtils;

namespace ATV32FunctionsTools
{
    /// <summary>
    /// Reads and writes the drive's safety password.
    /// </summary>
    public class SafetyPasswordManager
    {
        private DeviceBrick deviceBrick;

        public SafetyPasswordManager(DeviceBrick deviceBrick)
        {
            this.deviceBrick = deviceBrick;
        }

        /// <summary>
        /// Reads from the drive whether a safety password is set.
        /// </summary>
        public Boolean ReadPasswordStatus()
        {
            UInt16 status;
            return deviceBrick.driveLink.Read(SafetyParametersManager.Addresses["SPWD"], out status) && status == 1;
        }

        /// <summary>
        /// Writes the safety password to the drive: defines it where none is set, else opens the safety session.
        /// </summary>
        public void WritePasswordOnLine(UInt16 password)
        {
            deviceBrick.driveLink.Write(SafetyParametersManager.Addresses["SPWD"], password);
        }
    }
}
