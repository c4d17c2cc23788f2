/*
 * Checks that LMSCommand.DoSync runs a command and then blocks until a subject entry holds the
 * server's answer, or a given value, or until the timeout. AnsweredCommand plays the server's
 * part: its DoCommand returns at once and writes Answer into Entry right away, later from a timer
 * thread, or never, so each test chooses when DoSync is released.
 */
using System.Diagnostics;
using MacroInterface;
using SoftwarePatterns;
using Xunit;

namespace LASAF.Tests
{
  public class MacroInterfaceTests
  {
    /// <summary> A command of the server whose answer comes in Entry (at once, after Delay ms, or never). </summary>
    private class AnsweredCommand : Command
    {
      public ITSubjectEntry<int> Entry;
      public int Answer;
      public int Delay = -1;
      /// <summary>
      /// The timer is kept in a field so it stays referenced, and can still fire, after DoCommand
      /// has returned.
      /// </summary>
      private System.Threading.Timer m_Timer;

      protected override bool DoCommand()
      {
        // 0 answers before DoCommand returns; a positive Delay answers once, from a timer thread,
        // after that many milliseconds; a negative Delay never answers.
        if (Delay == 0)
          Entry.Set(Answer);
        else if (Delay > 0)
          m_Timer = new System.Threading.Timer(State => Entry.Set(Answer), null, Delay, System.Threading.Timeout.Infinite);
        return true;
      }
    }

    private static ITSubjectEntry<int> NewEntry()
    {
      // Each entry starts at 0, which differs from every answer the tests wait for.
      return SubjectManager.CreateSubject("MacroInterfaceTests").CreateEntry<int>("Answer", 0);
    }

    [Fact]
    public void DoSyncWaitsForTheServersAnswerOrTheTimeout()
    {
      ITSubjectEntry<int> Entry = NewEntry();
      Stopwatch Watch = Stopwatch.StartNew();
      // 5000 is the timeout in ms; the answer comes after 100 ms, so DoSync should return true
      // after roughly that long, with the range allowing for timer delay.
      Assert.True(LMSCommand.DoSync(new AnsweredCommand { Entry = Entry, Answer = 3, Delay = 100 }, Entry, 5000));
      Assert.InRange(Watch.ElapsedMilliseconds, 80, 4000);
      Assert.Equal(3, Entry.Value);

      Watch.Restart();
      // With no answer DoSync gives false, and not before its 200 ms timeout.
      Assert.False(LMSCommand.DoSync(new AnsweredCommand { Entry = Entry, Answer = 3, Delay = -1 }, Entry, 200));
      Assert.True(Watch.ElapsedMilliseconds >= 200);
    }

    [Fact]
    public void DoSyncWithAValueWaitsUntilTheEntryHoldsIt()
    {
      ITSubjectEntry<int> Entry = NewEntry();
      // 42u picks the overload that waits until the entry holds that value.
      Assert.True(LMSCommand.DoSync(new AnsweredCommand { Entry = Entry, Answer = 42, Delay = 100 }, Entry, 42u));
      Assert.Equal(42, Entry.Value);
    }
  }
}
