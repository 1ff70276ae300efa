// Stand-in for the licence COM component SydaVia (coclass SDMObj2Class), which is not available here;
// Mono has no COM, so the coclass is a plain class. It stands in for a licence server and ALWAYS
// REFUSES: no local licence exists, no serial verifies, and creating, loading, activating or showing
// a licence fails with an error that GetLastError answers. No key, setting, date or class makes it
// pass. It keeps the values that the host sets on it and answers them back.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.SydaVia
{
    public class SDMObj2Class : SDMObj2
    {
        /// <summary>Error code of every refusal.</summary>
        public const int NoLicence = 1;
        /// <summary>Error code of a Get command whose value was never set.</summary>
        public const int NoValue = 2;

        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        int lastError;
        string lastMessage = string.Empty;

        public event _ISDMObj2Events_OnCommandEventHandler OnCommand;

        /// <summary>
        /// The one command entry the wrapper uses. The answer is true when the command ran and false
        /// when it failed (GetLastError then tells why); values come back in the by-ref slots.
        /// </summary>
        public object Cmd4(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8)
        {
            var command = (string)Index;
            switch (command)
            {
                case "GetLastError":
                    Par1 = lastError;
                    Par2 = lastMessage;
                    return true;
                case "ClearLastError":
                    lastError = 0;
                    lastMessage = string.Empty;
                    return true;
                case "ExistSecurLocal":
                    Par3 = false;
                    return true;
                case "SerialVerify":
                    Par4 = false;
                    return true;
            }
            if (command.StartsWith("Set"))
            {
                values[command.Substring(3)] = Par1;
                return true;
            }
            if (command.StartsWith("Get") && values.TryGetValue(command.Substring(3), out var value))
            {
                Par1 = value;
                return true;
            }
            if (command.StartsWith("Get"))
                return Fail(NoValue, "No value was set for " + command.Substring(3) + ".");
            return Fail(NoLicence, "No licence: the licence component stand-in refuses '" + command + "' (there is no licence server here).");
        }

        bool Fail(int error, string message)
        {
            lastError = error;
            lastMessage = message;
            return false;
        }

        static object NotImplemented() => throw new COMException("Only Cmd4 is implemented by the stand-in.", unchecked((int)0x80004001));

        public object Cmd1(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8) => NotImplemented();
        public object Cmd2(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8) => NotImplemented();
        public object Cmd3(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8) => NotImplemented();
        public object Cmd5(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8) => NotImplemented();
        public object Cmd6(object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6, ref object Par7, ref object Par8) => NotImplemented();
    }
}
