using System;
using SoftwarePatterns;
using Xunit;

namespace LASAF.Tests
{
    /// <summary>
    /// Subject entries, observers and validators of 015_SoftwarePatterns.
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

            entry.Set(2);
            SubjectManager.Update();

            Assert.Equal(1, calls);
            Assert.Equal(2, entry.Get());
        }
    }
}
