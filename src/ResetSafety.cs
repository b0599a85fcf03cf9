/*
 * Resets the drive's safety configuration to fixed defaults, after the user confirms and supplies
 * a safety password. DoExecute takes a states manager, refuses the reset while safety statuses are
 * not idle or while the motor or a function block runs, and then shows a confirmation dialog.
 * After confirmation it asks for the existing password, or for a new one when none is entered, and
 * repeats the prompt until a safety session opens or the user cancels. ResetSafetyParameters
 * writes the defaults online under a protocol lock, and UpdateCurrentInformation then copies
 * values and freshly read status words into the parameter attributes. The application settings
 * SPWD, SSS and the status values carry data between these steps, and serviceRes returns the
 * single boolean outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DD.SysDev.Architecture;
using FunctionsManager.ParameterManager;
using ParametersManager.Valorizations.Attributes;
using ProtocolsManager.Services.Asynchronous;
using ArchitectureLayer.Services;
using ArchitectureLayer.Services.DataMulticast;
using ArchitectureLayer.Architecture.Attributes;
using DD.FM;
using GUILibraryInterfaces;
using GUILibraryInterfaces.Forms;
using SafetyUtils;
using ATV32FunctionsTools;

namespace SafetyServices
{
    /// <summary>
    /// Service to be launch to reset Safety.
    /// </summary>
    [DefaultService(true)]
    public class ResetSafety: SynchronousService
    {
        #region Private Fields

        /// <summary>
        /// Unique identifier of the service.
        /// </summary>
        private const String SERVICE_ID = "ResetSafety";

        /// <summary>
        /// Object holding the Safety device brick reference.
        /// </summary>
        private DeviceBrick deviceBrick;

        /// <summary>
        /// Object handling the enter FB and edit parameter passwords.
        /// </summary>
        private SafetyPasswordManager passwordManager;

        /// <summary>
        /// Object handling the read and write Safety parameters.
        /// </summary>
        private SafetySessionManager sessionManager;

        /// <summary>
        /// Object handling the setting of the SafetyStatus
        /// </summary>
        private StatesManager statesManager;

        /// <summary>
        /// Result of the enter safety password dialog. 0 if cancelled.
        /// </summary>
        private object[] enterPasswordDialogResult;

        /// <summary>
        /// Result of the define safety password dialog. 0 if cancelled.
        /// </summary>
        private object[] definePasswordDialogResult;

        /// <summary>
        /// Result of the definition of Safety functions. 0 if cancelled.
        /// </summary>
        private object[] serviceRes;

        /// <summary>
        /// Built anew on each DoExecute call from the states manager. It holds the safety values,
        /// their attributes, the addresses and the protocol lock that every later step uses, so no
        /// private method may run before DoExecute has set it.
        /// </summary>
        SafetyUtils.SafetyParametersManager safetyParametersManager;

        /// <summary>
        /// Please wait dialog box manager.
        /// </summary>
        private PleaseDialogBoxManager plsWaitDialogBoxManager;

        //Added for STO
        private UInt32 _SSSParameterAddress = 0x3BED;

        /// Variable for safety session status
        private bool isSessionOpen;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Get the Safety DA brick.
        /// </summary>
        /// <value>Value of the SystemBrick property. (default: null)</value>
        public DeviceBrick SystemBrick
        {
            // Set from the states manager in DoExecute, where it is then used to resolve the
            // firmware version attribute through its parameters manager.
            get;
            set;
        }

        #endregion Public Properties

        /// <summary>
        /// Pipe-separated path with model, configuration, parameter and attribute levels, resolved
        /// through SystemBrick to reach the drive firmware version string.
        /// </summary>
        const string firmwareVersionPath = @"MDL#Topology|" +
                                         @"CFG#System_Temp|" +
                                         @"CFG#Drive_Temp|" +
                                         @"PRM#Drive_Identification|" +
                                         @"ATB#Drive_Firmware Version";


        /// <summary>
        /// Resolved in DoExecute. UpdateCurrentInformation compares its string with
        /// supportedFWList, and it skips the SLWT update when the attribute is null.
        /// </summary>
        IAttribute firmwareVersionAttribute;


        /// <summary>
        /// Firmware strings for which UpdateCurrentInformation pushes SLWT into its attribute.
        /// List.Contains matches whole strings exactly and with case, so "V2.1IEXX" matches but
        /// "v2.1iexx" does not.
        /// </summary>
        private List<string> supportedFWList = new List<string>() {
            "V1.8IEXX",
            "V2.1IEXX",
            "V2.3IEXX",
            "V2.5IEXX",
            "V2.7IEXX"
        };
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceOwner">
        /// The brick that contains and will execute this service.
        /// </param>
        public ResetSafety(IDeviceBrick serviceOwner)
            : base(SERVICE_ID, (IServiceOwner)serviceOwner)
        {
            // The owner is cast to DeviceBrick, so an owner of another type throws
            // InvalidCastException here. The password and session managers both talk to this same
            // brick.
            deviceBrick = (DeviceBrick)serviceOwner;
            passwordManager = new SafetyPasswordManager(deviceBrick);
            sessionManager = new SafetySessionManager(deviceBrick);
        }

        #endregion Constructor        

        #region Protected Methods

        /// <summary>
        /// Execute method of the ResetSafety service.        
        /// </summary>
        /// <param name="arguments">
        /// - Index 0 : States manager.
        /// </param>
        /// <returns></returns>
        protected override Object[] DoExecute(params Object[] arguments)
        {
            // The result starts as false, so every early return reports that no reset happened.
            // Only a successful online write in ResetSafetyParameters sets it to true.
            serviceRes = new object[1];
            serviceRes[0] = false;            
            // arguments[0] must be a StatesManager. Any other type fails the cast, and an empty
            // argument array throws IndexOutOfRangeException.
            statesManager = (StatesManager)arguments[0];

            safetyParametersManager = new SafetyUtils.SafetyParametersManager(statesManager);

            // The wait dialog manager is created per call and is opened and closed only inside
            // ResetSafetyParameters.
            plsWaitDialogBoxManager = new PleaseDialogBoxManager(deviceBrick);

            /// Getting the system device
            if (statesManager != null)
            {
                this.SystemBrick = statesManager.SystemDeviceBrick;
            }

            // These two flags are the MotorRunning and CurrentInjection values from the extra-data
            // parameter manager, and either one blocks the reset further down.
            IAttribute isMotorRunning = statesManager.ExtraDataParameterManagerBrick
                .parameterManagerPort.GetAttribute("MDL#Environment|CFG#States|CFG#DeviceStates|PRM#MotorRunning|ATB#value");

            IAttribute isFBRunning = statesManager.ExtraDataParameterManagerBrick
                .parameterManagerPort.GetAttribute("MDL#Environment|CFG#States|CFG#DeviceStates|PRM#CurrentInjection|ATB#value");

            firmwareVersionAttribute = (IAttribute)SystemBrick.ParametersManager.GetElement(firmwareVersionPath);

            // When the SAFF_DF604 attribute is false, the reset goes ahead only if STO status is
            // exactly "IDLE" and SS1 and SLS are each "NO" or "IDLE". For example, STO "IDLE", SS1
            // "NO" and SLS "ACTIVE" shows the refusal and returns false. When the attribute is
            // true, this whole check is skipped.
            if (!safetyParametersManager.SAFF_DF604Prm_ValAttr.AsBoolean())
            {
                string stoStatus = safetyParametersManager.STOSValAttr.AsString();
                string slsStatus = safetyParametersManager.SLSSValAttr.AsString();
                string ss1Status = safetyParametersManager.SS1SValAttr.AsString();

                string IDLE = "IDLE";
                string NO = "NO";

                if ((stoStatus != IDLE) ||
                    ((ss1Status != NO && ss1Status != IDLE) ||
                    (slsStatus != NO && slsStatus != IDLE)))
                {
                    ShowSafetyCannotBeResetMessage();                    
                    return serviceRes;
                }
            }

            // This check runs whatever the SAFF_DF604 value is. If either flag is true, the
            // service shows one combined message and returns false.
            if (isMotorRunning.AsBoolean() || isFBRunning.AsBoolean())
            {
                ShowSafetyCannotBeResetDueToFBlockOrMotorRunningMessage();
                return serviceRes;
            }

            // A first element of 1 means the user confirmed the reset. Any other value skips
            // everything below and returns false. The cast needs the dialog to return a boxed
            // Int32.
            if ((Int32)(deviceBrick.functionManager.DisplayComplexDialogBox
                ("ResetSafetyFunctionDialogBox", statesManager, safetyParametersManager, deviceBrick))[0] == 1)
            {
                //Read if Password is entered
                Boolean isPasswordEntered = passwordManager.ReadPasswordStatus();
                bool isEnterPasswordRequired = true;
                bool isDefinePasswordRequired = true;
                // The device's password status picks the branch: with a password already entered
                // the user must type it, otherwise the user must define a new one.
                if (isPasswordEntered)
                {
                    // Locking on downloadStatus makes the prompt loop and the online write wait
                    // for, and block, any other code that locks the same object.
                    lock (safetyParametersManager.downloadStatus)
                    {
                        // Each attempt that fails to open a session returns true and prompts
                        // again. Cancelling ends the loop with a dialog result other than 1, so no
                        // reset is written, while success ends it with 1 and triggers the reset.
                        while (isEnterPasswordRequired)
                        {
                            isEnterPasswordRequired = ExecuteEnterSafetyPassword();

                            if (!isEnterPasswordRequired && ((Int32)enterPasswordDialogResult[0] == 1))
                            {
                                ResetSafetyParameters();
                            }                           
                        }
                    }

                    // This returns at once, so the define-password branch below never runs when a
                    // password was already entered.
                    return serviceRes;
                }

                if (!isPasswordEntered)
                {
                    lock (safetyParametersManager.downloadStatus)
                    {
                        while (isDefinePasswordRequired)
                        {
                            isDefinePasswordRequired = ExecuteDefineSafetyPassword(statesManager);

                            if (!isDefinePasswordRequired && ((Int32)definePasswordDialogResult[0] == 1))
                            {
                                // The password status in the states manager is set to 1 before the
                                // defaults are written, so the rest of the system sees a defined
                                // password.
                                UpdateSafetyParamsInParameterManagerBrick(statesManager);
                                ResetSafetyParameters();
                            }
                        }
                    }
                }
            }

            return serviceRes;
        }

        /// <summary>
        /// Re-set Safety Parameter.
        /// </summary>
        private void ResetSafetyParameters()
        {
            // These defaults go into the manager's values, which the online write sends and
            // UpdateCurrentInformation later copies into attributes. STOA, SS1A, SLSA, SMLS, SMSA
            // and GDLA become 0, LIDT becomes 0x32 (50), and SSRT, GLLD and GLSD become 1.
            safetyParametersManager.STOAValue = 0x00;
            safetyParametersManager.SS1AValue = 0x00;
            safetyParametersManager.SLSAValue = 0x00;
            safetyParametersManager.SMLSValue = 0x00;
            safetyParametersManager.SMSAValue = 0x00;
            safetyParametersManager.GDLAValue = 0x00;
            safetyParametersManager.LIDTValue = 0x32;
            safetyParametersManager.SSRTValue = 0x01;
            safetyParametersManager.GLLDValue = 0x01;
            safetyParametersManager.GLSDValue = 0x01;

            // This only traces the LSP and SMLL values, and only when both attributes exist.
            if (safetyParametersManager.SMLLValAttr != null && safetyParametersManager.LSPValAttr != null)
            {
                System.Diagnostics.Trace.WriteLine("Safety :: Write LSPValueAttr " + safetyParametersManager.LSPValAttr.AsString());
                System.Diagnostics.Trace.WriteLine("Safety :: Write SMLLValueAttr " + safetyParametersManager.SMLLValAttr.AsString());
                System.Diagnostics.Trace.WriteLine("Safety :: Write SMLLValue " + safetyParametersManager.SMLLValue);
            }

            // writestatus stays false when the protocol lock cannot be taken. In that case the
            // wait dialog is never launched, yet the data-corrupted message still shows.
            bool writestatus = false;

            if (safetyParametersManager.LockProtocol())
            {
                plsWaitDialogBoxManager.LaunchWaitDialogBox();
                try
                {
                    // Devices whose smsgdl tab support attribute exists and is true get the
                    // version-based write. Both paths use the SPWD setting that the password step
                    // saved just before.
                    if (safetyParametersManager.smsgdlTabSupportAttribute != null && safetyParametersManager.smsgdlTabSupportAttribute.AsBoolean())
                    {
                        writestatus = safetyParametersManager.WriteSafetyParametersOnlineVersionBased(SafetyServices.Properties.Settings.Default.SPWD);
                    }
                    else
                    {
                        writestatus = safetyParametersManager.WriteSafetyParametersOnline(SafetyServices.Properties.Settings.Default.SPWD);
                    }
                    // The protocol lock is released before SaveToEEPROM runs. An exception from
                    // the write or from the save turns the result into failure.
                    safetyParametersManager.ReleaseProtocolLock();

                    safetyParametersManager.SaveToEEPROM();
                }
                catch (Exception)
                {
                    writestatus = false;
                    safetyParametersManager.ReleaseProtocolLock();
                }
            }

            if (!writestatus)
            {
                plsWaitDialogBoxManager.CloseWaitDialogBox();
                ShowDataCorruptedMessage();
                serviceRes[0] = false;
            }
            else
            {
                // The attributes are refreshed while the wait dialog is still showing. The dialog
                // closes only afterwards, just before the success message.
                UpdateCurrentInformation(safetyParametersManager);
                serviceRes[0] = true;
                plsWaitDialogBoxManager.CloseWaitDialogBox();
                ShowSafetyResetMessage();
            }

            // SSS is cleared to 0 and saved whatever the outcome. This happens after
            // UpdateCurrentInformation has already pushed the session value that held during the
            // update.
            Properties.Settings.Default.SSS = 0;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Sets the states manager's password status attribute to 1, naming the states manager as
        /// the source of the change.
        /// </summary>
        private void UpdateSafetyParamsInParameterManagerBrick(StatesManager statesManager)
        {
            statesManager.passwordStatusAttr.ChangeFrom(statesManager, 1); 
        }

        /// <summary>
        /// Execute Enter Safety Password.
        /// </summary>
        /// <returns>True if Execute Enter Password is required.</returns>        
        private Boolean ExecuteEnterSafetyPassword()
        {
            // On confirmation, the second element's text is converted to UInt16, which throws for
            // non-numeric text or values outside 0..65535 such as "70000". The password is written
            // and saved, and then the session status is read at _SSSParameterAddress. An open
            // session stores SSS 1 and SPWD and returns false. A closed session stores SSS 0,
            // shows the error panel and returns true so the caller prompts again. Cancelling
            // returns false.
            bool isEnterPasswordRequired = true;
            UInt16 value = 0;
            enterPasswordDialogResult = deviceBrick.functionManager.DisplayComplexDialogBox("EnterSafetyPasswordDialogBox", statesManager, safetyParametersManager);

            if ((Int32)enterPasswordDialogResult[0] == 1)
            {
                value = Convert.ToUInt16(enterPasswordDialogResult[1].ToString());
                passwordManager.WritePasswordOnLine(value);
                safetyParametersManager.SaveToEEPROM();

                //Added for STO timeout
                isSessionOpen = sessionManager.ReadSessionStatusOnline(_SSSParameterAddress);

                if (!isSessionOpen)
                {
                    //Added for STO 
                    Properties.Settings.Default.SSS = 0;
                    Properties.Settings.Default.Save();

                    ShowInvalidPasswordMessage();
                }
                else
                {
                    //Added for STO 
                    Properties.Settings.Default.SSS = 1;
                    Properties.Settings.Default.SPWD = value;
                    Properties.Settings.Default.Save();
                    isEnterPasswordRequired = false;
                }
            }
            else
            {
                isEnterPasswordRequired = false;
            }

            return isEnterPasswordRequired;
        }

        /// <summary>
        /// Execute Define Safety Password.
        /// </summary>
        /// <param name="statesManager">States Manager obbject.</param>
        /// <returns>True if Execute Define Password is required.</returns>
        private Boolean ExecuteDefineSafetyPassword(StatesManager statesManager)
        {
            // Same flow as ExecuteEnterSafetyPassword, but it uses the define dialog, which
            // receives only the states manager. The caller likewise loops while this returns true.
            bool isDefinePasswordRequired = true;
            UInt16 value = 0;
            definePasswordDialogResult = deviceBrick.functionManager.DisplayComplexDialogBox("DefineSafetyPasswordDialogBox", statesManager);

            if ((Int32)definePasswordDialogResult[0] == 1)
            {
                value = Convert.ToUInt16(definePasswordDialogResult[1].ToString());
                passwordManager.WritePasswordOnLine(value);
                safetyParametersManager.SaveToEEPROM();

                //Added for STO timeout
                isSessionOpen = sessionManager.ReadSessionStatusOnline(_SSSParameterAddress);

                if (!isSessionOpen)
                {
                    //Added for STO 
                    Properties.Settings.Default.SSS = 0;
                    Properties.Settings.Default.Save();

                    ShowInvalidPasswordMessage();
                }
                else
                {
                    //Added for STO 
                    Properties.Settings.Default.SSS = 1;
                    Properties.Settings.Default.SPWD = value;
                    Properties.Settings.Default.Save();
                    isDefinePasswordRequired = false;
                }
            }
            else
            {
                isDefinePasswordRequired = false;
            }

            return isDefinePasswordRequired;
        }

        /// <summary>
        /// Method to update the valorizations of all the parameters that are independent of SAFF
        /// </summary>
        /// <param name="safetyParam">Safety parameters manager</param>
        private void UpdateCurrentInformation(SafetyUtils.SafetyParametersManager safetyParam)
        {
            // Each ChangeFrom names this service as the source. The steps run in this order: the
            // stored password, the zeroed SLSA, SS1A and STOA attributes, the timing and threshold
            // values, then the optional SLWT and SMS/GDL groups, and finally the status words read
            // from the device.
            System.Diagnostics.Trace.WriteLine("Safety :: UpdateCurrentInformation started");
            // Update the current information available, it will be used to calculate CRC
            safetyParam.SPWDValAttr.ChangeFrom(this, Properties.Settings.Default.SPWD);

            // Default to 0 for safety function to work

            safetyParam.SLSAValAttr.ChangeFrom(this, 0);
            safetyParam.SS1AValAttr.ChangeFrom(this, 0);
            safetyParam.STOAValAttr.ChangeFrom(this, 0);

            // These copy the manager's current values, which ResetSafetyParameters has just set or
            // left unchanged, into their attributes.
            safetyParam.SLTValAttr.ChangeFrom(this, safetyParam.SLTValue);
            safetyParam.SLSPValAttr.ChangeFrom(this, safetyParam.SLSPValue);
            safetyParam.SLTTValAttr.ChangeFrom(this, safetyParam.SLTTValue);
            // SLWT is pushed only when the firmware attribute exists and its string appears in
            // supportedFWList. For example, "V2.3IEXX" passes, while an unlisted version leaves
            // the SLWT attribute unchanged.
            if ((firmwareVersionAttribute != null) && supportedFWList.Contains(firmwareVersionAttribute.AsString()))
            {
                safetyParam.SLWTValAttr.ChangeFrom(this, safetyParam.SLWTValue);                
            }

            // This uses the same support test as the write path, so this group of attributes is
            // touched only on devices that received the version-based write.
            if (safetyParametersManager.smsgdlTabSupportAttribute != null && safetyParametersManager.smsgdlTabSupportAttribute.AsBoolean())
            {
                safetyParam.SMLSValAttr.ChangeFrom(this, 0);
                safetyParam.SMSAValAttr.ChangeFrom(this, 0);
                safetyParam.GDLAValAttr.ChangeFrom(this, 0);
                safetyParam.SMLLValAttr.ChangeFrom(this, safetyParam.SMLLValue);
                safetyParam.SMLHValAttr.ChangeFrom(this, safetyParam.SMLHValue);
                safetyParam.GLLDValAttr.ChangeFrom(this, safetyParam.GLLDValue);
                safetyParam.GLSDValAttr.ChangeFrom(this, safetyParam.GLSDValue);
            }            
            safetyParam.SSRTValAttr.ChangeFrom(this, safetyParam.SSRTValue);
            safetyParam.SSRUValAttr.ChangeFrom(this, safetyParam.SSRUValue);
            safetyParam.SSTTValAttr.ChangeFrom(this, safetyParam.SSTTValue);
            safetyParam.SSSLValAttr.ChangeFrom(this, safetyParam.SSSLValue);
            safetyParam.LIDTValAttr.ChangeFrom(this, safetyParam.LIDTValue);
            safetyParam.LIRTValAttr.ChangeFrom(this, safetyParam.LIRTValue);

            // One variable is reused by reference for every read. Each successful read is saved to
            // its setting, and a failed read leaves the setting's earlier value. If the lock
            // cannot be taken, no read happens and the value stays 0.
            UInt16 safeStatusValue = 0;
            bool readsafeStatusValue = false;

            if (safetyParam.LockProtocol())
            {
                readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.STOSAddress, "ReadSTOS", ref safeStatusValue);                
                if (readsafeStatusValue)
                {
                    Properties.Settings.Default.STOS = safeStatusValue;
                    Properties.Settings.Default.Save();
                }

                readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.SLSSAddress, "ReadSLSS", ref safeStatusValue);                
                if (readsafeStatusValue)
                {
                    Properties.Settings.Default.SLSS = safeStatusValue;
                    Properties.Settings.Default.Save();
                }

                readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.SS1SAddress, "ReadSS1S", ref safeStatusValue);                
                if (readsafeStatusValue)
                {
                    Properties.Settings.Default.SS1S = safeStatusValue;
                    Properties.Settings.Default.Save();
                }

                if (safetyParametersManager.smsgdlTabSupportAttribute != null && safetyParametersManager.smsgdlTabSupportAttribute.AsBoolean())
                {
                    readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.SMSSAddress, "ReadSMSS", ref safeStatusValue);
                    if (readsafeStatusValue)
                    {
                        Properties.Settings.Default.SMSS = safeStatusValue;
                        Properties.Settings.Default.Save();
                    }

                    readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.GDLSAddress, "ReadGDLS", ref safeStatusValue);
                    if (readsafeStatusValue)
                    {
                        Properties.Settings.Default.GDLS = safeStatusValue;
                        Properties.Settings.Default.Save();
                    }
                }

                // Only this last read's success decides, further down, whether the SFTY attribute
                // is updated. The earlier read results are overwritten in readsafeStatusValue.
                readsafeStatusValue = safetyParam.ReadSafetyParameter(safetyParam.SFTYAddress, "ReadSFTY", ref safeStatusValue);

                safetyParam.ReleaseProtocolLock();
            }

            // The status attributes come from the settings, so they show either the freshly read
            // value or the last stored one when a read failed.
            safetyParam.STOSValAttr.ChangeFrom(this, Properties.Settings.Default.STOS);
            safetyParam.SLSSValAttr.ChangeFrom(this, Properties.Settings.Default.SLSS);
            safetyParam.SS1SValAttr.ChangeFrom(this, Properties.Settings.Default.SS1S);
            safetyParam.SCRCValAttr.ChangeFrom(this, safetyParam.SCRCValue);

            // The SFTY attribute changes only when the SFTY read itself succeeded, and it takes
            // the value that read returned.
            if (readsafeStatusValue)
            {
                System.Diagnostics.Trace.WriteLine("Safety :: Writing safety state :: " + safetyParam.SFTYValAttr.AsObject() + "to" + safeStatusValue);
                safetyParam.SFTYValAttr.ChangeFrom(this, safeStatusValue);
            }

            // SSS still holds the value the password step stored, because ResetSafetyParameters
            // clears the setting only after this method returns.
            safetyParam.SSSValAttr.ChangeFrom(this, Properties.Settings.Default.SSS);
            System.Diagnostics.Trace.WriteLine("Safety :: UpdateCurrentInformation ended");
        }

        #region Private Methods

        /// <summary>
        /// This Method will display the safety cannot be reset message.
        /// </summary>
        private void ShowSafetyCannotBeResetMessage()
        {
            // The refusal shown when a safety status blocks the reset uses the RESET_NOT_ALLOWED
            // title, an exclamation icon and a single YesOnly button.
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.RESET_NOT_ALLOWED;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.CANNOT_RESET_SAFETY);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        /// <summary>
        /// This variant and the next differ from the combined message only in the resource text,
        /// one naming the motor and one the function block.
        /// </summary>
        private void ShowSafetyCannotBeResetDueToMotorRunningMessage()
        {
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.RESET_NOT_ALLOWED;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.CANNOT_RESET_SAFETY_SINCE_MOTOR_RUNNING);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        private void ShowSafetyCannotBeResetDueToFBlockRunningMessage()
        {
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.RESET_NOT_ALLOWED;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.CANNOT_RESET_SAFETY_SINCE_FBLOCK_RUNNING);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        /// <summary>
        /// DoExecute shows this combined message when either the MotorRunning flag or the
        /// CurrentInjection flag is true.
        /// </summary>
        private void ShowSafetyCannotBeResetDueToFBlockOrMotorRunningMessage()
        {
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.RESET_NOT_ALLOWED;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.CANNOT_RESET_SAFETY_SINCE_FBLOCK_OR_MOTOR_RUNNING);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        /// <summary>
        /// This Method will display the data corrupted message.
        /// </summary>
        private void ShowDataCorruptedMessage()
        {
            // Shown when the protocol lock could not be taken or the online write or save failed.
            // The service result stays false in that case.
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.SAFETY_ERR;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.DATACORRUPT_WHILE_CONFIGURE_SAFETY);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        private void ShowInvalidPasswordMessage()
        {
            // Unlike the other messages, this uses a borderless complex panel selected by the
            // "Error1008" key, and the password loops show it after each attempt that fails to
            // open a session.
            deviceBrick.functionManager.DisplayComplexDialogBoxNoBorder("ErrorMessageDisplayPanel", "Error1008");
        }        

        /// <summary>
        /// This Method will display the safety reset message.
        /// </summary>
        private void ShowSafetyResetMessage()
        {
            // Shown only after a successful write and attribute update, once the wait dialog is
            // closed.
            MsgConf msgConf = new MsgConf();
            msgConf.title = Properties.ResourceFile.RESET_OF_CONFIGURATION;
            msgConf.iconType = MsgIco.Exclamation;
            msgConf.buttonsList = MsgStyle.YesOnly;

            List<string> messages = new List<string>();
            messages.Add(Properties.ResourceFile.SAFETY_RESET_MESSAGE);

            deviceBrick.functionManager.DisplayMessageDialogBox(msgConf, messages);
        }

        #endregion Private Methods

        #endregion Protected Methods
    }
}
