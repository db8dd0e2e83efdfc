// Stand-in for the platform's event log: entries go to the console.
using System;
using System.Diagnostics;

namespace LORNEVEX.Shared.Logging
{
    public class EventLog
    {
        private static readonly EventLog _instance = new EventLog();

        public static EventLog GetInstance()
        {
            return _instance;
        }

        public void WriteEntry(string message, EventLogEntryType type, int eventId)
        {
            Console.WriteLine("[" + type + " " + eventId + "] " + message);
        }
    }
}
