/*
 * Payload types for the Air push messages, plus the conversion of an alarm-list row into an alarm
 * entry. FromAlarmRow reads each column as text through Column. Any row whose table has the
 * expected column names can be converted, and missing columns read as empty.
 */
using System.Collections.Generic;
using System.Data;

namespace LORNEVEX.Shared.Air.Objects
{
    // The data carried by the push messages; the short names keep the payload under its limit.

    public class AlarmMessage
    {
        public int ack { get; set; }

        public int act { get; set; }

        public string pid { get; set; }

        public List<AlarmEntry> alarmEntries { get; set; }
    }

    /// <summary>
    /// One active alarm, taken from a row of an alarm list.
    /// </summary>
    public class AlarmEntry
    {
        public string name { get; set; }

        public string desc { get; set; }

        public int pty { get; set; }

        public string dt { get; set; }

        public bool act { get; set; }

        public bool ack { get; set; }

        /// <summary>
        /// Priority must be present and numeric, because int.Parse throws on the empty text a
        /// missing column gives. Active and Acknowledged are true only when their text is exactly
        /// True, which is what a bool column's value produces: a true bool Active cell gives act
        /// true, while a text cell holding lower-case true gives false.
        /// </summary>
        public static AlarmEntry FromAlarmRow(DataRow row)
        {
            return new AlarmEntry
            {
                name = Column(row, "Name"),
                desc = Column(row, "Description"),
                pty = int.Parse(Column(row, "Priority")),
                dt = Column(row, "Alarm Time"),
                act = Column(row, "Active") == "True",
                ack = Column(row, "Acknowledged") == "True"
            };
        }

        private static string Column(DataRow row, string name)
        {
            // A DBNull cell also comes back as an empty string through ToString.
            return row.Table.Columns.Contains(name) ? row[name].ToString() : "";
        }
    }

    public class TextMessage
    {
        public long dt { get; set; }

        public string text { get; set; }

        public string pid { get; set; }

        public string from { get; set; }
    }

    public class ProcessDataMessage
    {
        public long dt { get; set; }

        public string body { get; set; }

        public string pid { get; set; }

        public string title { get; set; }

        public int pty { get; set; }

        public string data { get; set; }
    }

    public class SettingsMessage
    {
        public string pid { get; set; }

        public string settings { get; set; }

        public long dt { get; set; }

        public string projectName { get; set; }
    }
}
