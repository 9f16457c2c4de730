/*
 * Writes messages to the Windows event log under a fixed source name and swallows any failure, so
 * callers never get an exception from logging.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.Diagnostics;

    public class LogWebAPI
    {
        const string _sourceName = "TELRIVIA MLV5 MLWebAPI";
        const string _logName = "MLWebAPI";

        public static void WriteEntry(string message, EventLogEntryType type)
        {
            try
            {
                // The source is registered under its own log on first use, and creating a source
                // typically needs administrative rights.
                if (EventLog.SourceExists(_sourceName) == false)
                {
                    EventLog.CreateEventSource(_sourceName, _logName);
                }
                EventLog.WriteEntry(_sourceName, message, type);
            }
            catch(Exception)
            {
                // ログ出力に失敗した時は何もしない。
            }
        }
    }
}
