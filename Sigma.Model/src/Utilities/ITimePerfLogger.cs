/*
 * Logs a message string for time and performance measurement.
 */
using System;

namespace Sigma.Model.Utilities
{
    public interface ITimePerfLogger
    {
        void LogTime(String msg);
    }
}
