// Stand-in for the host framework's GUI library, which cannot be had: the settings of a message box, and the
// "please wait" box shown through the device's function manager.
using System;
using DD.SysDev.Architecture;

namespace GUILibraryInterfaces
{
    public enum MsgIco
    {
        Exclamation
    }

    public enum MsgStyle
    {
        YesOnly
    }

    /// <summary>
    /// Settings of a message box.
    /// </summary>
    public class MsgConf
    {
        public String title;
        public MsgIco iconType;
        public MsgStyle buttonsList;
    }
}

namespace GUILibraryInterfaces.Forms
{
    /// <summary>
    /// Shows and closes the "please wait" box.
    /// </summary>
    public class PleaseDialogBoxManager
    {
        private DeviceBrick deviceBrick;

        public PleaseDialogBoxManager(DeviceBrick deviceBrick)
        {
            this.deviceBrick = deviceBrick;
        }

        public void LaunchWaitDialogBox()
        {
            deviceBrick.functionManager.DisplayComplexDialogBoxNoBorder("PleaseWaitPanel", "Please wait...");
        }

        /// <summary>
        /// Closes the box; nothing to do where none is shown.
        /// </summary>
        public void CloseWaitDialogBox()
        {
        }
    }
}
