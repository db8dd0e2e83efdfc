/*
 * Holds a datasource key and an offline flag; the flag only changes the display text, while
 * equality compares keys alone.
 */
using DevExpress.XtraEditors.Repository;
using LORNEVEX.UI.Runtime;
using LORNEVEX.UI.Runtime.Controls;
using System.Net.Http;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Air;
using Newtonsoft.Json;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public class DataSourceItem
    {
        public bool Offline = false;
        public string Key = "";

        public DataSourceItem(bool offline, string key)
        {
            Offline = offline;
            Key = key;
        }

        public override string ToString()
        {
            return Offline ? Key + "(offline)" : Key;
        }

        public override bool Equals(object obj)
        {
            if (obj is DataSourceItem)
            {
                return (obj as DataSourceItem).Key == Key;
            }
            else
            {
                // Anything that is not an item is matched by its text against the raw key: with
                // Key "Air" and Offline true, ToString() gives "Air(offline)", yet Equals("Air")
                // is true and Equals("Air(offline)") is false.
                return obj != null && obj.ToString() == Key;
            }

        }
    }
}
