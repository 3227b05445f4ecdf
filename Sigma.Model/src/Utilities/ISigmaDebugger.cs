/*
 * Debug output sink that takes one message string per call.
 */
using System;

namespace Sigma.Model.Utilities
{
    public interface ISigmaDebugger
    {
        void WriteLine(String msg);
    }
}
