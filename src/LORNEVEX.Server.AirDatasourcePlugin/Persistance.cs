/*
 * Keeps the Air plugin's settings in one DataSet of three tables (key/value settings, alarm rows,
 * and process data entries stored as XML strings) and writes it to configuration.xml under the
 * active configuration path. The first GetInstance call builds the store, either by loading that
 * file with its embedded schema or by creating empty tables and writing them out at once. The
 * setters change only the in-memory tables, so Save must be called for changes to reach the file.
 * Delete moves the file to a numbered backup and drops the shared instance, so the next
 * GetInstance starts from empty tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LORNEVEX.Shared.Settings;
using System.IO;
using LORNEVEX.Shared.Air.Objects;
using System.Xml.Linq;

namespace LORNEVEX.Server.AirDatasourcePlugin
{
    class Persistance
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and cleared again by Delete.
        /// </summary>
        private static Persistance _persistance;
        private DataSet _store;
        private DataTable _generalConfiguration;
        private DataTable _alarmConfiguration;
        private DataTable _processDataConfiguration;

        public static Persistance GetInstance()
        {
            if (_persistance == null)
            {
                _persistance = new Persistance();
            }

            return _persistance;
        }

        private Persistance()
        {

            _store = new DataSet("Air");
            // With no file yet, the tables are defined here and saved at once, so later runs
            // always take the ReadXml branch.
            if (!File.Exists(GeneralSettings.ActiveConfigurationPath + @"Air\configuration.xml"))
            {
                if (!Directory.Exists(GeneralSettings.ActiveConfigurationPath + @"Air"))
                {
                    Directory.CreateDirectory(GeneralSettings.ActiveConfigurationPath + @"Air");
                }

                _generalConfiguration = new DataTable("GeneralConfiguration");

                var keyColumn = new DataColumn("Key", typeof(string));
                keyColumn.AllowDBNull = false;
                _generalConfiguration.Columns.Add(keyColumn);

                var valueColumn = new DataColumn("Value", typeof(string));
                valueColumn.AllowDBNull = true;
                _generalConfiguration.Columns.Add(valueColumn);
                _store.Tables.Add(_generalConfiguration);
                

                _alarmConfiguration = new DataTable("AlarmConfiguration");
                _alarmConfiguration.Columns.Add("user");
                _alarmConfiguration.Columns.Add("ds");
                _alarmConfiguration.Columns.Add("agent");
                _alarmConfiguration.Columns.Add("priority");
                _store.Tables.Add(_alarmConfiguration);

                _processDataConfiguration = new DataTable("ProcessDataConfiguration");
                _processDataConfiguration.Columns.Add("processDataMessageObject");
                _store.Tables.Add(_processDataConfiguration);

                Save();
            }
            else
            {
                // ReadSchema takes the table and column definitions stored in the file, which Save
                // writes with WriteSchema; without them the tables looked up below by name could
                // lack their column types.
                _store.ReadXml(GeneralSettings.ActiveConfigurationPath + @"Air\configuration.xml", XmlReadMode.ReadSchema);
                _generalConfiguration = _store.Tables[ "GeneralConfiguration"];
                _alarmConfiguration = _store.Tables[ "AlarmConfiguration"];
                _processDataConfiguration = _store.Tables["ProcessDataConfiguration"];
           }
            
        }

        public void Delete()
        {
            if(File.Exists(GeneralSettings.ActiveConfigurationPath + @"Air\configuration.xml"))
            {
                FileInfo f = new FileInfo(GeneralSettings.ActiveConfigurationPath + @"Air\configuration.xml");
                int i = 0;

                // Picks the first free backup name: configuration_old.xml, then
                // configuration_old1.xml, configuration_old2.xml and so on, so earlier backups are
                // never overwritten.
                string fileName =  GeneralSettings.ActiveConfigurationPath + @"Air\configuration_old.xml";
                while (System.IO.File.Exists(fileName))
                {
                    i++;
                    fileName = GeneralSettings.ActiveConfigurationPath + @"Air\configuration_old" + i.ToString() + ".xml";
                }
                f.CopyTo(fileName);
                f.Delete();
            }

            // Clearing the static field makes the next GetInstance build a fresh store; this
            // object's store and tables are null after this.
            _persistance = null;
            _store = null;
            _alarmConfiguration = null;
            _generalConfiguration = null;
        }

        public void Save()
        {
            _store.WriteXml(GeneralSettings.ActiveConfigurationPath + @"Air\configuration.xml", XmlWriteMode.WriteSchema);
        }
        #region General config
        public string GetConfiguration(string key)
        {
            // When a key appears more than once, only the first matching row is used. A missing
            // key returns an empty string, as does a stored null value, since DBNull converts to
            // an empty string.
            var requestedConfig = from r in _generalConfiguration.AsEnumerable() where r["Key"].ToString() == key select r;
            if (requestedConfig.Count()> 0)
            {
                return requestedConfig.First()["Value"].ToString();
            }

            return "";
        }

        /// <summary>
        /// Updates the first row with this key, or adds a new row if none has it. Always returns
        /// true, and the change stays in memory until Save.
        /// </summary>
        public bool AddGeneralConfiguration(string key, string value)
        {
            var requestedConfig = from r in _generalConfiguration.AsEnumerable() where r["Key"].ToString() == key select r;
            if (requestedConfig.Count() > 0)
            {
                requestedConfig.First()["Value"] = value;
            }
            else
            {
                DataRow newConfig = _generalConfiguration.NewRow();
                newConfig["Key"] = key;
                newConfig["Value"] = value;
                _generalConfiguration.Rows.Add(newConfig);
            }

            return true;
        }
        public bool SetAlarmConfiguration(DataTable dt)
        {
            _alarmConfiguration.Rows.Clear();
            // The table has no primary key, so Merge appends every row of dt after the clear, and
            // adds any columns that dt has and the table lacks.
            _alarmConfiguration.Merge(dt);
            return true;
        }
        public DataTable GetAlarmConfig()
        {
            // Returns the live table, so a caller's edits change the stored alarm settings
            // directly.
            return _alarmConfiguration;
        }

        #endregion

        #region ProcessData
        public bool SetProcessDataConfiguration(List<string> configs)
        {
            // Replaces all entries. Each string becomes one row, in list order.
            _processDataConfiguration.Rows.Clear();

            foreach(var item in configs)
            {
                DataRow dr = _processDataConfiguration.NewRow();
                dr["processDataMessageObject"] = item;
                _processDataConfiguration.Rows.Add(dr);
            }
            return true;
        }

        public List<string> GetProcessDataConfiguration()
        {
            List<string> result = new List<string>();

            foreach(DataRow row in _processDataConfiguration.Rows)
            {
                result.Add(row["processDataMessageObject"].ToString());
            }

            return result;
        }

        public List<ProcessDataConfig> GetProcessDataConfigs()
        {
            List<ProcessDataConfig> result = new List<ProcessDataConfig>();

            foreach (DataRow row in _processDataConfiguration.Rows)
            {
                // Each row must hold a complete XML element; a malformed value throws and stops
                // the whole call.
                var item = XElement.Parse(row["processDataMessageObject"].ToString());
                ProcessDataConfig conf = ProcessDataConfig.XMLDeserialize(item);

                result.Add(conf);
            }

            return result;
        }


        public List<string> GetProcessDataTriggers()
        {
            List<string> result = new List<string>();

            foreach (DataRow row in _processDataConfiguration.Rows)
            {
                var item = XElement.Parse(row["processDataMessageObject"].ToString());
                ProcessDataConfig conf = ProcessDataConfig.XMLDeserialize(item);

                // The triggers come back in row order, so index n matches the nth entry from
                // GetProcessDataConfiguration.
                result.Add(conf.Trigger);
            }

            return result;
        }
        #endregion ProcessData
        public  List<string> GetInactiveUsers()
        {
            List<string> result = new List<string>();
            var inactive = GetConfiguration("InactiveUsers");
            // Values are not trimmed, so "a, b" gives "a" and " b". A missing key gives "", which
            // yields a list holding one empty string.
            result = inactive.Split(',').ToList();
            return result;
        }
    }
}
