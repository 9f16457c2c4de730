/*
 * Writes messages to the Windows event log under one fixed source and log name, and registers the
 * source the first time it is needed.
 */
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
                // The existence check and the source creation are both inside the try, so a
                // logging failure never reaches the web request that triggered it.
                if (!EventLog.SourceExists(_sourceName))
                {
                    EventLog.CreateEventSource(_sourceName, _logName);
                }
                EventLog.WriteEntry(_sourceName, message, type);
            }
            catch (Exception)
            {
                // 握りつぶす
            }
        }
    }
}
