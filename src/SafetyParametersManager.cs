using System;
using System.Collections.Generic;
using System.Linq;
using ParametersManager.Valorizations.Attributes;
using ProtocolsManager.Services.Asynchronous;

namespace SafetyUtils
{
    /// <summary>
    /// The ATV32 safety parameters of the drive: their attributes, their values and their registers.
    /// </summary>
    public class SafetyParametersManager
    {
        #region Fields

        /// <summary>
        /// Path of a safety parameter's attribute, less its code and ATB.
        /// </summary>
        private const String PARAMETER_PATH = @"MDL#Topology|CFG#System_Temp|CFG#Drive_Temp|PRM#";

        /// <summary>
        /// Codes of the parameters that WriteSafetyParametersOnline writes, in order.
        /// </summary>
        private static readonly String[] SAFETY_CODES = { "STOA", "SS1A", "SLSA", "SLT", "SLSP", "SLTT", "SLWT", "SSRT", "SSRU", "SSTT", "SSSL", "LIDT", "LIRT" };

        /// <summary>
        /// Codes of the SMS/GDL parameters that WriteSafetyParametersOnlineVersionBased writes too, in order.
        /// </summary>
        private static readonly String[] SMS_GDL_CODES = { "SMLS", "SMSA", "GDLA", "SMLL", "SMLH", "GLLD", "GLSD" };

        private StatesManager statesManager;

        /// <summary>
        /// Values of the written parameters, by code.
        /// </summary>
        private Dictionary<String, UInt16> values = new Dictionary<String, UInt16>();

        /// <summary>
        /// Addresses of the drive's safety registers, by parameter code.
        /// </summary>
        public static readonly Dictionary<String, UInt32> Addresses = new Dictionary<String, UInt32>
        {
            { "STOA", 0x3BC0 }, { "SS1A", 0x3BC1 }, { "SLSA", 0x3BC2 }, { "SLT", 0x3BC3 },
            { "SLSP", 0x3BC4 }, { "SLTT", 0x3BC5 }, { "SLWT", 0x3BC6 }, { "SSRT", 0x3BC7 },
            { "SSRU", 0x3BC8 }, { "SSTT", 0x3BC9 }, { "SSSL", 0x3BCA }, { "LIDT", 0x3BCB },
            { "LIRT", 0x3BCC }, { "SMLS", 0x3BCD }, { "SMSA", 0x3BCE }, { "GDLA", 0x3BCF },
            { "SMLL", 0x3BD0 }, { "SMLH", 0x3BD1 }, { "GLLD", 0x3BD2 }, { "GLSD", 0x3BD3 },
            { "STOS", 0x3BE0 }, { "SLSS", 0x3BE1 }, { "SS1S", 0x3BE2 }, { "SMSS", 0x3BE3 },
            { "GDLS", 0x3BE4 }, { "SFTY", 0x3BE5 }, { "SPWD", 0x3BEC }, { "SSS", 0x3BED }
        };

        /// <summary>
        /// Address of the drive's command register, and its command that stores the registers to EEPROM.
        /// </summary>
        public const UInt32 EEPROM_COMMAND_ADDRESS = 0x2138;
        public const UInt16 STORE_TO_EEPROM = 0x0002;

        /// <summary>
        /// Object locked on during a download to the drive.
        /// </summary>
        public Object downloadStatus = new Object();

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor: loads the values from the attributes of the drive.
        /// </summary>
        public SafetyParametersManager(StatesManager statesManager)
        {
            this.statesManager = statesManager;
            foreach (String code in SAFETY_CODES.Concat(SMS_GDL_CODES))
            {
                IAttribute attribute = GetValAttr(code);
                values[code] = attribute == null ? (UInt16)0 : Convert.ToUInt16(attribute.AsObject());
            }
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Get the attribute of the SAFF safety fault.
        /// </summary>
        public IAttribute SAFF_DF604Prm_ValAttr => GetValAttr("SAFF");

        /// <summary>
        /// Get the attribute that tells whether the drive has the SMS/GDL tab.
        /// </summary>
        public IAttribute smsgdlTabSupportAttribute =>
            statesManager.SystemDeviceBrick.ParametersManager.GetAttribute(PARAMETER_PATH + "Drive_Identification|ATB#SMS GDL Tab Support");

        /// <summary>
        /// Get the CRC-16 (Modbus) of the values that a write sends.
        /// </summary>
        public UInt16 SCRCValue
        {
            get
            {
                UInt16 crc = 0xFFFF;
                foreach (String code in CodesOnDrive(smsgdlTabSupportAttribute != null && smsgdlTabSupportAttribute.AsBoolean()))
                {
                    foreach (Byte octet in new Byte[] { (Byte)(values[code] >> 8), (Byte)values[code] })
                    {
                        crc ^= octet;
                        for (Int32 bit = 0; bit < 8; bit++)
                        {
                            crc = (UInt16)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                        }
                    }
                }
                return crc;
            }
        }

        /// <summary>
        /// Get the addresses of the drive's status registers.
        /// </summary>
        public UInt32 STOSAddress => Addresses["STOS"];
        public UInt32 SLSSAddress => Addresses["SLSS"];
        public UInt32 SS1SAddress => Addresses["SS1S"];
        public UInt32 SMSSAddress => Addresses["SMSS"];
        public UInt32 GDLSAddress => Addresses["GDLS"];
        public UInt32 SFTYAddress => Addresses["SFTY"];

        /// <summary>
        /// Get the attributes of the safety parameters, null where the drive lacks one.
        /// </summary>
        public IAttribute STOAValAttr => GetValAttr("STOA");
        public IAttribute SS1AValAttr => GetValAttr("SS1A");
        public IAttribute SLSAValAttr => GetValAttr("SLSA");
        public IAttribute SLTValAttr => GetValAttr("SLT");
        public IAttribute SLSPValAttr => GetValAttr("SLSP");
        public IAttribute SLTTValAttr => GetValAttr("SLTT");
        public IAttribute SLWTValAttr => GetValAttr("SLWT");
        public IAttribute SSRTValAttr => GetValAttr("SSRT");
        public IAttribute SSRUValAttr => GetValAttr("SSRU");
        public IAttribute SSTTValAttr => GetValAttr("SSTT");
        public IAttribute SSSLValAttr => GetValAttr("SSSL");
        public IAttribute LIDTValAttr => GetValAttr("LIDT");
        public IAttribute LIRTValAttr => GetValAttr("LIRT");
        public IAttribute SMLSValAttr => GetValAttr("SMLS");
        public IAttribute SMSAValAttr => GetValAttr("SMSA");
        public IAttribute GDLAValAttr => GetValAttr("GDLA");
        public IAttribute SMLLValAttr => GetValAttr("SMLL");
        public IAttribute SMLHValAttr => GetValAttr("SMLH");
        public IAttribute GLLDValAttr => GetValAttr("GLLD");
        public IAttribute GLSDValAttr => GetValAttr("GLSD");
        public IAttribute SCRCValAttr => GetValAttr("SCRC");
        public IAttribute SPWDValAttr => GetValAttr("SPWD");
        public IAttribute SFTYValAttr => GetValAttr("SFTY");
        public IAttribute SSSValAttr => GetValAttr("SSS");
        public IAttribute STOSValAttr => GetValAttr("STOS");
        public IAttribute SLSSValAttr => GetValAttr("SLSS");
        public IAttribute SS1SValAttr => GetValAttr("SS1S");
        public IAttribute LSPValAttr => GetValAttr("LSP");

        /// <summary>
        /// Get or set the values of the written safety parameters.
        /// </summary>
        public UInt16 STOAValue { get => values["STOA"]; set => values["STOA"] = value; }
        public UInt16 SS1AValue { get => values["SS1A"]; set => values["SS1A"] = value; }
        public UInt16 SLSAValue { get => values["SLSA"]; set => values["SLSA"] = value; }
        public UInt16 SLTValue { get => values["SLT"]; set => values["SLT"] = value; }
        public UInt16 SLSPValue { get => values["SLSP"]; set => values["SLSP"] = value; }
        public UInt16 SLTTValue { get => values["SLTT"]; set => values["SLTT"] = value; }
        public UInt16 SLWTValue { get => values["SLWT"]; set => values["SLWT"] = value; }
        public UInt16 SSRTValue { get => values["SSRT"]; set => values["SSRT"] = value; }
        public UInt16 SSRUValue { get => values["SSRU"]; set => values["SSRU"] = value; }
        public UInt16 SSTTValue { get => values["SSTT"]; set => values["SSTT"] = value; }
        public UInt16 SSSLValue { get => values["SSSL"]; set => values["SSSL"] = value; }
        public UInt16 LIDTValue { get => values["LIDT"]; set => values["LIDT"] = value; }
        public UInt16 LIRTValue { get => values["LIRT"]; set => values["LIRT"] = value; }
        public UInt16 SMLSValue { get => values["SMLS"]; set => values["SMLS"] = value; }
        public UInt16 SMSAValue { get => values["SMSA"]; set => values["SMSA"] = value; }
        public UInt16 GDLAValue { get => values["GDLA"]; set => values["GDLA"] = value; }
        public UInt16 SMLLValue { get => values["SMLL"]; set => values["SMLL"] = value; }
        public UInt16 SMLHValue { get => values["SMLH"]; set => values["SMLH"] = value; }
        public UInt16 GLLDValue { get => values["GLLD"]; set => values["GLLD"] = value; }
        public UInt16 GLSDValue { get => values["GLSD"]; set => values["GLSD"] = value; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Takes the lock of the drive link: true when it was had.
        /// </summary>
        public Boolean LockProtocol()
        {
            return statesManager.SystemDeviceBrick.driveLink.Lock();
        }

        /// <summary>
        /// Gives the lock of the drive link back.
        /// </summary>
        public void ReleaseProtocolLock()
        {
            statesManager.SystemDeviceBrick.driveLink.Unlock();
        }

        /// <summary>
        /// Writes the password, which opens the session, then the safety parameters that the drive has.
        /// </summary>
        /// <returns>False at the first write refused, else true.</returns>
        public Boolean WriteSafetyParametersOnline(UInt16 password)
        {
            return WriteOnline(password, false);
        }

        /// <summary>
        /// The same, with the SMS/GDL parameters too.
        /// </summary>
        public Boolean WriteSafetyParametersOnlineVersionBased(UInt16 password)
        {
            return WriteOnline(password, true);
        }

        /// <summary>
        /// Sends the drive's store-to-EEPROM command.
        /// </summary>
        public void SaveToEEPROM()
        {
            statesManager.SystemDeviceBrick.driveLink.Write(EEPROM_COMMAND_ADDRESS, STORE_TO_EEPROM);
        }

        /// <summary>
        /// Reads a register of the drive into value, and traces it under name: true when it was read.
        /// </summary>
        public Boolean ReadSafetyParameter(UInt32 address, String name, ref UInt16 value)
        {
            UInt16 read;
            Boolean isRead = statesManager.SystemDeviceBrick.driveLink.Read(address, out read);
            if (isRead)
            {
                value = read;
            }
            System.Diagnostics.Trace.WriteLine("Safety :: " + name + " " + (isRead ? read.ToString() : "failed"));
            return isRead;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Gets the attribute of a safety parameter, null where the drive lacks it.
        /// </summary>
        private IAttribute GetValAttr(String code)
        {
            return statesManager.SystemDeviceBrick.ParametersManager.GetAttribute(PARAMETER_PATH + code + "|ATB#value");
        }

        /// <summary>
        /// Codes of the parameters that a write sends: those that the drive has.
        /// </summary>
        private IEnumerable<String> CodesOnDrive(Boolean withSmsGdl)
        {
            return SAFETY_CODES.Concat(withSmsGdl ? SMS_GDL_CODES : new String[0]).Where(code => GetValAttr(code) != null);
        }

        /// <summary>
        /// Writes the password, then the parameters that the drive has: false at the first write refused.
        /// </summary>
        private Boolean WriteOnline(UInt16 password, Boolean withSmsGdl)
        {
            DriveLink driveLink = statesManager.SystemDeviceBrick.driveLink;
            if (!driveLink.Write(Addresses["SPWD"], password))
            {
                return false;
            }
            foreach (String code in CodesOnDrive(withSmsGdl))
            {
                if (!driveLink.Write(Addresses[code], values[code]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion Private Methods
    }
}
