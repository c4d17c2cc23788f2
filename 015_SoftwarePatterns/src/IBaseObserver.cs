/*
 * Defines a disposable observer that registers and unregisters subject entries or nodes, exposes
 * UpdateEvent, and reports whether an entry has changed.
 */
using System;

namespace SoftwarePatterns
{

    public interface IBaseObserver : IDisposable
    {
        event ObserverUpdateHandler UpdateEvent;
        string Name { get; }
        ulong ID { get; }
        bool Register(ISubjectEntryReadOnly Entry);
        bool Register(SubjectNode Node);
        bool UnRegister(ISubjectEntryReadOnly Entry);
        bool UnRegister(SubjectNode Node);
        bool HasEntryChanged(ISubjectEntryReadOnly Entry);
    }
}
