/*
 * Extends the base observer contract with a parameterless Update call.
 */
using System;

namespace SoftwarePatterns
{
    public interface IObserver : IBaseObserver
    {
        void Update();
    }
}
