using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DD.FM;
using DD.SysDev.Architecture;
using FunctionsManager.ParameterManager;
using ParametersManager.Valorizations.Attributes;
using ProtocolsManager.Services.Asynchronous;
using SafetyUtils;

namespace SafetyServices.Example
{
    /// <summary>
    /// The host's part: the ATV32 stand-in and the bricks as a connected host holds them, and the run of ResetSafety.
    /// </summary>
    public class Host
    {
        private const String DRIVE_PATH = @"MDL#Topology|CFG#System_Temp|CFG#Drive_Temp|PRM#";
        private const String STATES_PATH = @"MDL#Environment|CFG#States|CFG#DeviceStates|PRM#";

        /// <summary>
        /// Labels of the safety function statuses STOS, SLSS and SS1S, by code.
        /// </summary>
        private static readonly Dictionary<UInt16, String> STATUS_LABELS = new Dictionary<UInt16, String>
        {
            { 0, "NO" }, { 1, "IDLE" }, { 2, "SAFE" }, { 3, "FLT" }
        };

        /// <summary>
        /// The drive's safety parameters: configured, not the defaults, so that a reset shows.
        /// </summary>
        private static readonly Dictionary<String, UInt16> CONFIGURED = new Dictionary<String, UInt16>
        {
            { "STOA", 1 }, { "SS1A", 1 }, { "SLSA", 1 }, { "SLT", 10 }, { "SLSP", 20 }, { "SLTT", 30 }, { "SLWT", 40 },
            { "SSRT", 5 }, { "SSRU", 6 }, { "SSTT", 7 }, { "SSSL", 8 }, { "LIDT", 100 }, { "LIRT", 9 }, { "LSP", 50 },
            { "STOS", 1 }, { "SLSS", 1 }, { "SS1S", 1 }, { "SFTY", 1 }, { "SCRC", 0 }, { "SPWD", 0 }, { "SSS", 0 }, { "SAFF", 0 }
        };

        /// <summary>
        /// The SMS/GDL parameters, on a drive with that tab only.
        /// </summary>
        private static readonly Dictionary<String, UInt16> SMS_GDL = new Dictionary<String, UInt16>
        {
            { "SMLS", 1 }, { "SMSA", 1 }, { "GDLA", 1 }, { "SMLL", 11 }, { "SMLH", 12 }, { "GLLD", 2 }, { "GLSD", 3 },
            { "SMSS", 1 }, { "GDLS", 1 }
        };

        public Atv32Drive Drive;

        public DeviceBrick Brick;

        public StatesManager StatesManager;

        /// <summary>
        /// Builds the drive and the bricks from the options; the dialogs are shown on output and answered from input.
        /// </summary>
        public static Host Create(String[] options, TextReader input, TextWriter output)
        {
            Host host = new Host();
            Dictionary<String, UInt32> addresses = SafetyParametersManager.Addresses;
            host.Drive = new Atv32Drive(addresses["SPWD"], addresses["SSS"], SafetyParametersManager.EEPROM_COMMAND_ADDRESS, SafetyParametersManager.STORE_TO_EEPROM);
            String password = ValueOf(options, "--password");
            if (password != null)
            {
                host.Drive.Password = UInt16.Parse(password);
            }

            Boolean smsGdl = options.Contains("--sms-gdl");
            ParameterManagerPort tree = new ParameterManagerPort();
            tree[DRIVE_PATH + "Drive_Identification|ATB#Drive_Firmware Version"] = new ValueAttribute(ValueOf(options, "--firmware") ?? "V1.6IEXX");
            tree[DRIVE_PATH + "Drive_Identification|ATB#SMS GDL Tab Support"] = new ValueAttribute(smsGdl);
            foreach (KeyValuePair<String, UInt16> parameter in smsGdl ? CONFIGURED.Concat(SMS_GDL) : CONFIGURED)
            {
                UInt16 value = parameter.Key == "STOS" && options.Contains("--safety-active") ? (UInt16)2 : parameter.Value;
                Boolean isStatus = parameter.Key == "STOS" || parameter.Key == "SLSS" || parameter.Key == "SS1S";
                tree[DRIVE_PATH + parameter.Key + "|ATB#value"] = new ValueAttribute(value, isStatus ? STATUS_LABELS : null);
                if (addresses.ContainsKey(parameter.Key))
                {
                    host.Drive.Registers[addresses[parameter.Key]] = value;
                }
            }
            host.Drive.Eeprom = new Dictionary<UInt32, UInt16>(host.Drive.Registers);

            ParameterManagerBrick extraData = new ParameterManagerBrick();
            ParameterManagerPort states = extraData.parameterManagerPort;
            states[STATES_PATH + "MotorRunning|ATB#value"] = new ValueAttribute(options.Contains("--motor-running"));
            states[STATES_PATH + "CurrentInjection|ATB#value"] = new ValueAttribute(options.Contains("--fb-running"));
            states[STATES_PATH + "PasswordStatus|ATB#value"] = new ValueAttribute(password != null ? 1 : 0);

            host.Brick = new DeviceBrick { functionManager = new FunctionManager(input, output), driveLink = new DriveLink(host.Drive), ParametersManager = tree };
            host.StatesManager = new StatesManager(host.Brick, extraData);
            return host;
        }

        /// <summary>
        /// Runs ResetSafety as the host does: { true } after a reset, { false } otherwise.
        /// </summary>
        public Object[] Run()
        {
            return new ResetSafety(Brick).Execute(StatesManager);
        }

        public IAttribute Attribute(String code)
        {
            return Brick.ParametersManager.GetAttribute(DRIVE_PATH + code + "|ATB#value");
        }

        /// <summary>
        /// The safety parameters' attribute values, code=value on one line.
        /// </summary>
        public String Values()
        {
            return String.Join(" ", Brick.ParametersManager.Where(entry => entry.Key.EndsWith("|ATB#value"))
                .Select(entry => entry.Key.Substring(DRIVE_PATH.Length).Replace("|ATB#value", "=") + entry.Value.AsString()));
        }

        /// <summary>
        /// Gets the value that follows an option, null without the option.
        /// </summary>
        private static String ValueOf(String[] options, String name)
        {
            Int32 at = Array.IndexOf(options, name);
            return at < 0 ? null : options[at + 1];
        }
    }

    /// <summary>
    /// Runs ResetSafety on the ATV32 stand-in; the dialogs are answered from standard input, a line each.
    /// </summary>
    public static class Program
    {
        public static void Main(String[] args)
        {
            Host host = Host.Create(args, Console.In, Console.Out);
            Console.WriteLine("Result: " + host.Run()[0]);
            Console.WriteLine(host.Values());
        }
    }
}
