using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SoftwarePatterns;

namespace MacroInterface {
    /// <summary>
    /// Runs commands of the hardware server for the macro interface and its users, also
    /// synchronously: DoSync returns once the server has answered in a subject entry.
    /// </summary>
    public static class LMSCommand {

        /// <summary>
        /// How long DoSync waits for an entry to reach a value, in ms.
        /// </summary>
        public const int WaitValueTimeoutMs = 5000;

        /// <summary>
        /// Runs the command assigned.
        /// </summary>
        public static Command Do {
            set {
                if (value != null)
                    value.Do();
            }
        }

        /// <summary>
        /// Runs the command and waits, pumping the message loop, until WaitEntry changes or
        /// TimeoutMs ms have passed. Returns whether the change came; false also when the
        /// command failed.
        /// </summary>
        public static bool DoSync (Command Cmd, ISubjectEntryReadOnly WaitEntry, int TimeoutMs) {
            IObserver Observer = SubjectManager.CreateObserver("LMSCommand.DoSync");
            try {
                Observer.Register(WaitEntry);
                if (!Cmd.Do())
                    return false;
                return WaitFor(delegate { return Observer.HasEntryChanged(WaitEntry); }, TimeoutMs);
            }
            finally {
                Observer.Dispose();
            }
        }

        /// <summary>
        /// Runs the command and waits, pumping the message loop, until WaitEntry holds WaitValue
        /// or WaitValueTimeoutMs ms have passed. Returns whether it does.
        /// </summary>
        public static bool DoSync (Command Cmd, ISubjectEntryReadOnly WaitEntry, uint WaitValue) {
            if (!Cmd.Do())
                return false;
            return WaitFor(delegate { return Convert.ToInt64(WaitEntry.Get()) == WaitValue; }, WaitValueTimeoutMs);
        }

        private static bool WaitFor (Func<bool> Condition, int TimeoutMs) {
            Stopwatch Watch = Stopwatch.StartNew();
            while (!Condition()) {
                if (Watch.ElapsedMilliseconds >= TimeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(1);
            }
            return true;
        }
    }
}
