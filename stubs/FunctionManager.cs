// Stand-in for the host framework's function manager and its dialogs, which cannot be had: each dialog is
// written to a TextWriter, and answered by one line of a TextReader (an empty line cancels).
using System;
using System.Collections.Generic;
using System.IO;
using GUILibraryInterfaces;

namespace DD.FM
{
    /// <summary>
    /// Shows dialogs and messages.
    /// </summary>
    public class FunctionManager
    {
        private TextReader input;

        private TextWriter output;

        public FunctionManager(TextReader input, TextWriter output)
        {
            this.input = input;
            this.output = output;
        }

        /// <summary>
        /// Shows a dialog and reads its answer: { 1, text } when answered, { 0 } when cancelled.
        /// </summary>
        public Object[] DisplayComplexDialogBox(String name, params Object[] arguments)
        {
            output.WriteLine("[" + name + "]");
            String line = input.ReadLine();
            if (String.IsNullOrEmpty(line))
            {
                return new Object[] { 0 };
            }
            return new Object[] { 1, line };
        }

        public void DisplayComplexDialogBoxNoBorder(String panel, String message)
        {
            output.WriteLine("[" + panel + "] " + message);
        }

        public void DisplayMessageDialogBox(MsgConf msgConf, List<String> messages)
        {
            output.WriteLine("[" + msgConf.title + "] " + String.Join(" ", messages));
        }
    }
}
