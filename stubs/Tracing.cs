// Stand-in for the tracing library and the historian's tracing and exception types; the tracer
// writes each event as one line to System.Diagnostics.Trace.
namespace Torleren.TorlerenSCADA.Reports.Tracing
{
    using System;
    using System.Diagnostics;

    public enum TraceLevelEnum
    {
        Error,
        Warning
    }

    public enum ENUM_TRACE_CONSTANTS
    {
        UEE
    }

    public class Tracer
    {
        private readonly Type _type;

        public Tracer(Type type)
        {
            _type = type;
        }

        public string RegistrySection { get; set; }

        public void LogEvent(string methodName, int eventId, string message, TraceLevelEnum level)
        {
            Trace.WriteLine(String.Format("{0} [{1}] {2}.{3} ({4}): {5}", level, RegistrySection, _type.Name, methodName, eventId, message));
        }
    }
}

namespace Citect.Historian.Tracing
{
    public enum EventIdEnum
    {
        ErrorLoggingLevel
    }
}

namespace Citect.Historian.Utilities
{
    public class LicenseExpireException : System.Exception
    {
    }
}

namespace Citect.Historian.ServiceCore.DataStore
{
    public class HistorianStoreException : System.Exception
    {
    }
}
