// The host's part and no more: the stand-in server with the Air plug-in type and a small demo
// plant, then the explorer.
using System;
using System.Data;
using System.Windows.Forms;
using LORNEVEX.Server;
using LORNEVEX.UI.AirDatasourcePlugin;
using LORNEVEX.UI.Explorer;

namespace LORNEVEX.Example
{
    public static class Program
    {
        private static readonly Random _random = new Random();
        /// <summary>
        /// Simulated tank level, starting at 3.2; each tick moves it, and the pump state follows
        /// it.
        /// </summary>
        private static double _level = 3.2;
        /// <summary>
        /// Counts timer ticks; the shift counter that gets published is this count divided by 6.
        /// </summary>
        private static int _counter;

        [STAThread]
        public static void Main()
        {
            StandInServer server = StandInServer.Instance;
            // Registers the server side of the Air plug-in; the client side is handed to the
            // explorer at the end.
            server.RegisterPluginType(typeof(LORNEVEX.Server.AirDatasourcePlugin.AirDatasourcePlugin));

            // An alarm data source with its alarm lists and agents, and one that is offline.
            server.Write("Alarms.AlarmList.memberNames", Names("Boilers", "Pumps"));
            server.Write("Alarms.Alarm.memberNames", Names("Plant"));
            // Each alarm list holds count active rows plus one cleared row, so Boilers starts with
            // four rows.
            server.Write("Alarms.Boilers.alarmList", AlarmList("Boiler", 3));
            server.Write("Alarms.Pumps.alarmList", AlarmList("Pump", 2));
            server.Write("Alarms.Plant.alarmList", AlarmList("Plant", 4));
            server.SetOffline("Standby", true);

            // Process values that change by themselves.
            server.Write("Plant.Tank1.Name", "North tank");
            server.Write("Plant.Tank1.Level", _level);
            server.Write("Plant.Pump1.Running", true);
            server.Write("Plant.Shift.Counter", _counter);
            // A Windows Forms timer, so Tick runs on the UI thread and only once Application.Run
            // has started the message loop; 5000 ms gives one tick every five seconds.
            Timer timer = new Timer { Interval = 5000 };
            timer.Tick += (s, e) =>
            {
                // A random step in [-0.5, 0.5), floored at 0 and rounded to two places: from 3.2
                // with NextDouble 0.73 the level becomes 3.43.
                _level = Math.Round(Math.Max(0, _level + _random.NextDouble() - 0.5), 2);
                server.Write("Plant.Tank1.Level", _level);
                // The pump is shown as running while the level is below 4.
                server.Write("Plant.Pump1.Running", _level < 4);
                // The counter rises on every tick but is published only on every sixth tick, as
                // ticks divided by 6: after 12 ticks it writes 2, so about once every 30 seconds.
                if (++_counter % 6 == 0) server.Write("Plant.Shift.Counter", _counter / 6);
                // The Boilers list cycles through 3, 4 and 5 active alarms: on tick 1 it has 4, on
                // tick 2 it has 5, and on tick 3 it has 3 again.
                server.Write("Alarms.Boilers.alarmList", AlarmList("Boiler", 3 + _counter % 3));
            };
            timer.Start();

            Application.EnableVisualStyles();
            Application.Run(new ExplorerForm("localhost", typeof(AirDatasourceClientPlugin)));
        }

        /// <summary>
        /// Builds a one-table set named memberNames with one Name row per argument; no arguments
        /// give an empty table.
        /// </summary>
        private static DataSet Names(params string[] names)
        {
            DataTable table = new DataTable("memberNames");
            table.Columns.Add("Name");
            foreach (string name in names) table.Rows.Add(name);
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        /// <summary>An alarm list: active alarms of priority 1 to count, and one cleared alarm.</summary>
        private static DataSet AlarmList(string area, int count)
        {
            DataTable table = new DataTable("alarmList");
            table.Columns.Add("Name");
            table.Columns.Add("Description");
            table.Columns.Add("Priority", typeof(int));
            table.Columns.Add("Alarm Time");
            table.Columns.Add("Active", typeof(bool));
            table.Columns.Add("Acknowledged", typeof(bool));
            for (int i = 1; i <= count; i++)
            {
                // Alarm i is named area plus i, has priority i and holds, as text, a time i
                // minutes ago: AlarmList("Pump", 2) gives Pump1 and Pump2, then the cleared Pump0.
                table.Rows.Add(area + i, area + " " + i + " high", i, DateTime.Now.AddMinutes(-i).ToString("yyyy-MM-dd HH:mm:ss"), true, false);
            }
            table.Rows.Add(area + "0", area + " cleared", 1, DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), false, true);
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }
    }
}
