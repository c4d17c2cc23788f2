/*
 * Checks SubjectManager's update cycle: subjects hold typed entries, observers and validators
 * register on entries, and changes are delivered only when SubjectManager.Update runs. Validators
 * run first, in descending priority, and observers then see the validated value. An exception
 * thrown by a handler leaves Update, and the next Update runs normally. Postponed observers,
 * posted commands and post messages go through the message decoupler and arrive only when Windows
 * messages are pumped. Further tests rotate the debug log through DebugSystem's private singleton,
 * which they save and restore by reflection, and run command sequences and a single scanner scan.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MacroInterface;
using SoftwarePatterns;
using Xunit;

namespace LASAF.Tests
{
    /// <summary>
    /// Subject entries, observers and validators of 015_SoftwarePatterns, posted commands, and the
    /// scanner of 004_MacroInterface that drives an update.
    /// </summary>
    public class SoftwarePatternsTests
    {
        [Fact]
        public void ChangedEntryNotifiesItsObserverOnUpdate()
        {
            ISubject subject = SubjectManager.CreateSubject("TestSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            IObserver observer = SubjectManager.CreateObserver("TestObserver");
            int calls = 0;
            observer.UpdateEvent += delegate { calls++; };
            observer.Register(entry);

            // Set changes the value at once, but the observer is called only in the Update below.
            entry.Set(2);
            SubjectManager.Update();

            Assert.Equal(1, calls);
            Assert.Equal(2, entry.Get());
        }

        [Fact]
        public void ValidatorResetsABadValueBeforeObserversSeeIt()
        {
            ISubject subject = SubjectManager.CreateSubject("ValidatedSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Gain", 5);
            List<string> calls = new List<string>();
            IValidator validator = SubjectManager.CreateValidator("NonNegative");
            validator.UpdateEvent += delegate
            {
                calls.Add("validator");
                // Clamps a negative value to 0; the observer runs after this and reads the clamped
                // value.
                if (entry.Value < 0)
                {
                    entry.Value = 0;
                }
            };
            validator.Register(entry);
            IObserver observer = SubjectManager.CreateObserver("GainView");
            int seen = int.MinValue;
            observer.UpdateEvent += delegate { calls.Add("observer"); seen = entry.Value; };
            observer.Register(entry);
            // This Update and the Clear leave only the calls caused by setting -3 to be checked.
            SubjectManager.Update();
            calls.Clear();

            entry.Value = -3;
            SubjectManager.Update();

            Assert.Equal(0, seen);
            Assert.Equal(new[] { "validator", "observer" }, calls);
        }

        [Fact]
        public void ValidatorsRunInDescendingPriority()
        {
            ISubject subject = SubjectManager.CreateSubject("PrioritySubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            List<string> calls = new List<string>();
            IValidator low = SubjectManager.CreateValidator("Low");
            low.Priority = 10;
            low.UpdateEvent += delegate { calls.Add("low"); };
            IValidator high = SubjectManager.CreateValidator("High");
            high.Priority = 20;
            high.UpdateEvent += delegate { calls.Add("high"); };
            // The low-priority validator registers first, so the order checked below comes from
            // priority, not registration.
            low.Register(entry);
            high.Register(entry);
            SubjectManager.Update();
            calls.Clear();

            entry.Value = 2;
            SubjectManager.Update();

            Assert.Equal(new[] { "high", "low" }, calls);
        }

        [Fact]
        public void EntryRejectsNullAndOtherTypesAndAnEqualValueNotifiesNobody()
        {
            ISubject subject = SubjectManager.CreateSubject("TypedSubject");
            ISubjectEntry entry = subject.CreateEntry<string>("Name", "a");
            IObserver observer = SubjectManager.CreateObserver("NameView");
            int calls = 0;
            observer.UpdateEvent += delegate { calls++; };
            observer.Register(entry);

            // Null and an int are rejected by the string entry. Setting the equal value "a"
            // succeeds but triggers no notification.
            Assert.False(entry.Set(null));
            Assert.False(entry.Set(7));
            Assert.True(entry.Set("a"));
            SubjectManager.Update();

            Assert.Equal(0, calls);
            Assert.Equal("a", entry.Get());
        }

        [Fact]
        public void UnregisteredOrDisposedObserverIsNotNotified()
        {
            ISubject subject = SubjectManager.CreateSubject("RegistrationSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            IObserver unregistered = SubjectManager.CreateObserver("Unregistered");
            IObserver disposed = SubjectManager.CreateObserver("Disposed");
            int calls = 0;
            unregistered.UpdateEvent += delegate { calls++; };
            disposed.UpdateEvent += delegate { calls++; };
            unregistered.Register(entry);
            disposed.Register(entry);

            Assert.True(unregistered.UnRegister(entry));
            // The observer is already unregistered, so the second UnRegister returns false.
            Assert.False(unregistered.UnRegister(entry));
            // Disposing also stops delivery, without an explicit UnRegister.
            disposed.Dispose();
            entry.Value = 2;
            SubjectManager.Update();

            Assert.Equal(0, calls);
        }

        [Fact]
        public void ObserverExceptionLeavesUpdateAndTheNextUpdateStillRuns()
        {
            ISubject subject = SubjectManager.CreateSubject("FaultySubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            IObserver faulty = SubjectManager.CreateObserver("Faulty");
            faulty.UpdateEvent += delegate { throw new InvalidOperationException("observer failed"); };
            faulty.Register(entry);

            entry.Value = 2;
            // The observer's exception propagates out of Update.
            Assert.Throws<InvalidOperationException>(() => SubjectManager.Update());

            // The faulty observer is disposed so the next Update does not throw again.
            faulty.Dispose();
            IObserver observer = SubjectManager.CreateObserver("Healthy");
            int calls = 0;
            observer.UpdateEvent += delegate { calls++; };
            observer.Register(entry);
            entry.Value = 3;
            SubjectManager.Update();

            Assert.Equal(1, calls);
        }

        [Fact]
        public void ValidatorExceptionLeavesUpdateAndTheNextUpdateValidatesAgain()
        {
            ISubject subject = SubjectManager.CreateSubject("FaultyValidatedSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            List<string> calls = new List<string>();
            // The faulty validator throws only on its first call.
            bool fail = true;
            IValidator first = SubjectManager.CreateValidator("RunsFirst");
            first.Priority = 20;
            first.UpdateEvent += delegate { calls.Add("first"); };
            IValidator faulty = SubjectManager.CreateValidator("FailsOnce");
            faulty.Priority = 10;
            faulty.UpdateEvent += delegate
            {
                calls.Add("faulty");
                if (fail)
                {
                    fail = false;
                    throw new InvalidOperationException("validator failed");
                }
            };
            first.Register(entry);
            faulty.Register(entry);

            entry.Value = 2;
            Assert.Throws<InvalidOperationException>(() => SubjectManager.Update());
            calls.Clear();
            entry.Value = 3;
            SubjectManager.Update();

            // After the failed Update, the next one runs both validators again, in priority order.
            Assert.Equal(new[] { "first", "faulty" }, calls);
        }

        [Fact]
        public void PostponedObserverAndPostedCommandRunWhenMessagesArePumped()
        {
            // The decoupler delivers on the thread that owns its hidden window: make it this one.
            MessageDecoupler.Instance.RenewMessageDecoupler();
            ISubject subject = SubjectManager.CreateSubject("PostponedSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            // ePostponed makes Update hand the notification to the decoupler instead of calling at
            // once.
            IObserver observer = SubjectManager.CreateObserver("Postponed", EObserverUpdate.ePostponed);
            int calls = 0;
            observer.UpdateEvent += delegate { calls++; };
            observer.Register(entry);
            RecordingCommand command = new RecordingCommand();

            entry.Value = 2;
            SubjectManager.Update();
            // PostDo queues the command instead of running it.
            command.PostDo();

            // Neither has run yet; both wait for the message loop.
            Assert.Equal(0, calls);
            Assert.Equal(0, command.Runs);
            // Pumps until both have run or 5 seconds pass; the asserts then check that each ran
            // once.
            Pump(() => calls > 0 && command.Runs > 0);
            Assert.Equal(1, calls);
            Assert.Equal(1, command.Runs);
        }

        [Fact]
        public void SubscriberExceptionLeavesTheRestOfTheQueuedBatchDelivered()
        {
            MessageDecoupler.Instance.RenewMessageDecoupler();
            PostMessageChangeHandler failing = delegate { throw new InvalidOperationException("subscriber failed"); };
            int delivered = 0;
            PostMessageChangeHandler counting = delegate { delivered++; };
            // Handlers are reached through the message type, so they outlive the test unless
            // removed in the finally block.
            FailingMessage.GetHandler().Event += failing;
            LaterMessage.GetHandler().Event += counting;
            try
            {
                // Both messages are fired before pumping, so they are queued together and
                // delivered in one batch.
                new FailingMessage().Fire();
                new LaterMessage().Fire();

                Pump(() => delivered > 0);
                Assert.Equal(1, delivered);
            }
            finally
            {
                FailingMessage.GetHandler().Event -= failing;
                LaterMessage.GetHandler().Event -= counting;
            }
        }

        [Fact]
        public void DebugLogPastItsLimitIsRotatedAndTheNewLogIsWrittenAtOnce()
        {
            // A unique directory keeps the log files of this test apart from any other.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The private singleton is saved so the finally block can put the previous instance
            // back.
            FieldInfo instance = typeof(DebugSystem).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static);
            object before = instance.GetValue(null);
            try
            {
                DebugSystem.Init(Path.Combine(dir, "Debug.txt"));
                string line = new string('x', 1024);
                // 4200 lines of 1024 characters grow the log past its rotation limit.
                for (int i = 0; i < 4200; i++)
                {
                    DebugSystem.Trace(line);
                }
                DebugSystem.Trace("after rotation");

                // Rotation keeps the previous log as DebugOld.log.
                Assert.True(File.Exists(Path.Combine(dir, "DebugOld.log")));
                // FileShare.ReadWrite lets this reader open the file while DebugSystem's writer
                // still holds it.
                using (StreamReader log = new StreamReader(new FileStream(Path.Combine(dir, "Debug.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    Assert.EndsWith("after rotation" + Environment.NewLine, log.ReadToEnd());
                }
            }
            finally
            {
                ((StreamWriter)typeof(DebugSystem).GetField("m_OutWriter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance.GetValue(null))).Close();
                // The writer of the test instance is closed first, so the directory can be deleted
                // after the singleton is restored.
                instance.SetValue(null, before);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CommandSequenceSkipsUnneededCommandsAndStopsAtTheFirstFailure()
        {
            RecordingCommand unneeded = new RecordingCommand { Needed = false };
            RecordingCommand first = new RecordingCommand();
            RecordingCommand failing = new RecordingCommand { Result = false };
            RecordingCommand last = new RecordingCommand();
            CommandSequence sequence = new CommandSequence();
            sequence.AddCommand(unneeded);
            sequence.AddCommand(first);
            sequence.AddCommand(failing);
            sequence.AddCommand(last);

            // The unneeded command is skipped, first and failing run, and the sequence stops at
            // failing, so last never runs.
            Assert.False(sequence.Do());
            Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { unneeded.Runs, first.Runs, failing.Runs, last.Runs });
            // An empty sequence succeeds.
            Assert.True(new CommandSequence().Do());
        }

        [Fact]
        public void ScannerSingleScanRunsTheUpdate()
        {
            ISubject subject = SubjectManager.CreateSubject("ScanSubject");
            ITSubjectEntry<int> entry = subject.CreateEntry<int>("Value", 1);
            IObserver observer = SubjectManager.CreateObserver("ScanView");
            int calls = 0;
            observer.UpdateEvent += delegate { calls++; };
            observer.Register(entry);

            entry.Value = 2;
            // SingleScan runs the pending Update, so the observer gets exactly one call.
            new Scanner().SingleScan();

            Assert.Equal(1, calls);
        }

        /// <summary>
        /// Polls up to 5000 ms, pumping messages every 10 ms. On timeout it returns without
        /// failing, and the caller's asserts report the miss.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Two empty subclasses give two message types, each with its own handler from GetHandler.
        /// </summary>
        private class FailingMessage : TPostMessage<FailingMessage>
        {
        }

        private class LaterMessage : TPostMessage<LaterMessage>
        {
        }

        /// <summary>
        /// Counts its executions. Result sets what DoCommand returns, and Needed sets what
        /// IsCommandNeeded returns.
        /// </summary>
        private class RecordingCommand : Command
        {
            public bool Needed = true;
            public bool Result = true;
            public int Runs;

            protected override bool DoCommand()
            {
                Runs++;
                return Result;
            }

            public override bool IsCommandNeeded()
            {
                return Needed;
            }
        }
    }
}
