/*
 * Contract for reporting a caught exception to a crash-logging service.
 */
using System;

namespace VelraTra.Dependencies
{
    public interface ICrashlyticsDependency
    {
        void LogException(Exception ex);
    }
}
