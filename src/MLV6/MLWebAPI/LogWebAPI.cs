using System;
using System.Diagnostics;

namespace TELRIVIA.MLV6.MLWebAPI
{
    public class LogWebAPI
    {
        private const string _sourceName = "MLV6MLWebAPI";
        private const string _logName = "MLV6MLWebAPI";

        public static void WriteEntry(string message, EventLogEntryType type)
        {
            try
            {
                if (!EventLog.SourceExists("MLV6MLWebAPI"))
                {
                    EventLog.CreateEventSource("MLV6MLWebAPI", "MLV6MLWebAPI");
                }
                EventLog.WriteEntry("MLV6MLWebAPI", message, type);
            }
            catch (Exception)
            {
                // 握りつぶす
            }
        }
    }
}
