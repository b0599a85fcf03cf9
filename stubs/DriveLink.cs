// Stand-in for the host framework's protocol manager and for the ATV32 drive, which cannot be had: a link
// with a lock, and at its end a drive whose 16-bit registers are kept in memory.
using System;
using System.Collections.Generic;

namespace ProtocolsManager.Services.Asynchronous
{
    /// <summary>
    /// Link to a drive: a lock, and reads and writes of its registers.
    /// </summary>
    public class DriveLink
    {
        private Atv32Drive drive;

        private Boolean isLocked;

        public DriveLink(Atv32Drive drive)
        {
            this.drive = drive;
        }

        /// <summary>
        /// Takes the lock: false when someone else holds it.
        /// </summary>
        public Boolean Lock()
        {
            lock (this)
            {
                Boolean isHad = !isLocked;
                isLocked = true;
                return isHad;
            }
        }

        public void Unlock()
        {
            isLocked = false;
        }

        public Boolean Read(UInt32 address, out UInt16 value)
        {
            return drive.Read(address, out value);
        }

        public Boolean Write(UInt32 address, UInt16 value)
        {
            return drive.Write(address, value);
        }
    }

    /// <summary>
    /// The ATV32 drive: registers in memory behind its safety password.
    /// </summary>
    public class Atv32Drive
    {
        public Dictionary<UInt32, UInt16> Registers = new Dictionary<UInt32, UInt16>();

        /// <summary>
        /// Copy of the registers at the last store to EEPROM.
        /// </summary>
        public Dictionary<UInt32, UInt16> Eeprom = new Dictionary<UInt32, UInt16>();

        /// <summary>
        /// Safety password, null while none is defined.
        /// </summary>
        public UInt16? Password;

        private UInt32 passwordAddress;

        /// <summary>
        /// Address of the safety session status: 1 while the session is open.
        /// </summary>
        private UInt32 sessionAddress;

        private UInt32 commandAddress;

        private UInt16 storeCommand;

        public Atv32Drive(UInt32 passwordAddress, UInt32 sessionAddress, UInt32 commandAddress, UInt16 storeCommand)
        {
            this.passwordAddress = passwordAddress;
            this.sessionAddress = sessionAddress;
            this.commandAddress = commandAddress;
            this.storeCommand = storeCommand;
            Registers[sessionAddress] = 0;
        }

        /// <summary>
        /// Reads a register: false where there is none. The password register reads 1 when a password is set.
        /// </summary>
        public Boolean Read(UInt32 address, out UInt16 value)
        {
            if (address == passwordAddress)
            {
                value = (UInt16)(Password.HasValue ? 1 : 0);
                return true;
            }
            return Registers.TryGetValue(address, out value);
        }

        /// <summary>
        /// Writes a register. A password defines it where none is set, and opens the safety session only when
        /// it matches; other writes are refused while the session is closed.
        /// </summary>
        public Boolean Write(UInt32 address, UInt16 value)
        {
            if (address == passwordAddress)
            {
                Password = Password ?? value;
                Registers[sessionAddress] = (UInt16)(Password == value ? 1 : 0);
                return true;
            }
            if (Registers[sessionAddress] != 1)
            {
                return false;
            }
            if (address == commandAddress && value == storeCommand)
            {
                Eeprom = new Dictionary<UInt32, UInt16>(Registers);
            }
            else
            {
                Registers[address] = value;
            }
            return true;
        }
    }
}
