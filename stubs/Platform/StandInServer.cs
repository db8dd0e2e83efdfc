// Stand-in for the platform's server: it keeps data sources by name, creates a plug-in by its
// [DataSource] type name with its (string dataSourceName) constructor, calls [SpecialFunction]
// methods by name with the parameters by position (the result comes back inside an outer
// MethodReturnInfo), and holds an in-memory store of data elements that reads, subscriptions and
// writes go through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LORNEVEX.Server.DataSources;
using LORNEVEX.Shared.Attributes;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.Events;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;

namespace LORNEVEX.Server
{
    public class StandInServer
    {
        private const int NotFound = 2;
        private const int Offline = 3;

        private readonly object _lock = new object();
        private readonly Dictionary<string, Type> _pluginTypes = new Dictionary<string, Type>();
        private readonly Dictionary<string, DataSourcePlugin> _dataSources = new Dictionary<string, DataSourcePlugin>();
        private readonly Dictionary<string, DataElement> _store = new Dictionary<string, DataElement>();
        private readonly Dictionary<string, List<DataElementUpdateEvent>> _subscriptions = new Dictionary<string, List<DataElementUpdateEvent>>();
        private readonly HashSet<string> _offline = new HashSet<string>();

        public static StandInServer Instance { get; } = new StandInServer();

        /// <summary>Makes a plug-in type known under the name of its [DataSource] attribute.</summary>
        public void RegisterPluginType(Type pluginType)
        {
            _pluginTypes[pluginType.GetCustomAttribute<DataSourceAttribute>().Name] = pluginType;
        }

        public MethodReturnInfo AddDataSource(string dataSourceName, string typeName, string connectionString)
        {
            lock (_lock)
            {
                if (_dataSources.ContainsKey(dataSourceName))
                    return new MethodReturnInfo(false) { ReturnInformation = "A data source named " + dataSourceName + " exists already" };
                if (!_pluginTypes.ContainsKey(typeName))
                    return new MethodReturnInfo(false) { ReturnInformation = "No data source type " + typeName };
            }
            DataSourcePlugin plugin = (DataSourcePlugin)Activator.CreateInstance(_pluginTypes[typeName], dataSourceName);
            lock (_lock)
            {
                _dataSources[dataSourceName] = plugin;
            }
            return plugin.Connect(connectionString);
        }

        public MethodReturnInfo RemoveDataSource(string dataSourceName)
        {
            DataSourcePlugin plugin = GetDataSource(dataSourceName);
            if (plugin == null)
                return new MethodReturnInfo(false) { ReturnInformation = "No data source named " + dataSourceName };
            lock (_lock)
            {
                _dataSources.Remove(dataSourceName);
            }
            plugin.OnRemoveDataSourcePlugin();
            plugin.Dispose();
            return new MethodReturnInfo(true);
        }

        public DataSourcePlugin GetDataSource(string dataSourceName)
        {
            lock (_lock)
            {
                return _dataSources.TryGetValue(dataSourceName, out DataSourcePlugin plugin) ? plugin : null;
            }
        }

        public MethodReturnInfo CallSpecialFunction(string dataSourceName, FunctionXMLDOM function)
        {
            if (dataSourceName == "System" && function.Name == "GetSystemUTCDateTime")
                return new MethodReturnInfo(true) { ReturnObject = new MethodReturnInfo(true) { ReturnObject = DateTime.UtcNow } };

            DataSourcePlugin plugin = GetDataSource(dataSourceName);
            if (plugin == null)
                return new MethodReturnInfo(false) { ReturnInformation = "No data source named " + dataSourceName };
            MethodInfo method = SpecialFunctions(plugin.GetType()).FirstOrDefault(m => m.GetCustomAttribute<SpecialFunctionAttribute>().Name == function.Name);
            if (method == null)
                return new MethodReturnInfo(false) { ReturnInformation = dataSourceName + " has no special function " + function.Name };

            ParameterInfo[] parameters = method.GetParameters();
            object[] values = parameters.Select(p => p.Position < function.ParamValues.Count ? function.ParamValues[p.Position]
                                                     : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            try
            {
                return new MethodReturnInfo(true) { ReturnObject = method.Invoke(plugin, values) };
            }
            catch (TargetInvocationException e)
            {
                Exception cause = e.InnerException is AggregateException a ? a.Flatten().InnerException : e.InnerException;
                return new MethodReturnInfo(false) { ReturnInformation = cause.Message };
            }
        }

        public static IEnumerable<MethodInfo> SpecialFunctions(Type pluginType)
        {
            return pluginType.GetMethods().Where(m => m.GetCustomAttribute<SpecialFunctionAttribute>() != null);
        }

        #region Data elements
        /// <summary>The data sources, by name, with whether each is offline: the plug-ins' and those the store's names start with.</summary>
        public Dictionary<string, bool> DataSources
        {
            get
            {
                lock (_lock)
                {
                    return _store.Keys.Select(n => n.Split('.')[0]).Concat(_dataSources.Keys).Concat(_offline).Distinct()
                                 .ToDictionary(n => n, n => _offline.Contains(n));
                }
            }
        }

        /// <summary>An offline data source answers each read with an error.</summary>
        public void SetOffline(string dataSourceName, bool offline)
        {
            lock (_lock)
            {
                if (offline) _offline.Add(dataSourceName);
                else _offline.Remove(dataSourceName);
            }
        }

        public IEnumerable<string> DataElementNames
        {
            get { lock (_lock) { return _store.Keys.ToList(); } }
        }

        /// <summary>Sets a data element's value and tells its subscribers.</summary>
        public void Write(string name, object value, DataElement.DataElementStatus status = DataElement.DataElementStatus.Good)
        {
            List<DataElementUpdateEvent> handlers;
            lock (_lock)
            {
                _store[name] = new DataElement(name) { Value = value, Status = status };
                handlers = _subscriptions.TryGetValue(name, out var found) ? found.ToList() : new List<DataElementUpdateEvent>();
            }
            // Subscribers hear of it on a server thread, never on the writer's.
            System.Threading.Tasks.Task.Run(() =>
            {
                foreach (DataElementUpdateEvent handler in handlers)
                {
                    handler(this, new DataElementEventArgs { Element = Copy(name) });
                }
            });
        }

        /// <summary>The current elements; a name that is not there gives an ErrorDataElement with code 2.</summary>
        public DataElementCollection Read(IEnumerable<string> names)
        {
            DataElementCollection result = new DataElementCollection();
            foreach (string name in names)
            {
                result.Add(Copy(name));
            }
            return result;
        }

        public DataElementCollection Subscribe(IEnumerable<string> names, DataElementUpdateEvent handler)
        {
            DataElementCollection result = Read(names);
            lock (_lock)
            {
                foreach (DataElement element in result.Values.Where(e => !(e is ErrorDataElement)))
                {
                    if (!_subscriptions.ContainsKey(element.Name)) _subscriptions[element.Name] = new List<DataElementUpdateEvent>();
                    if (!_subscriptions[element.Name].Contains(handler)) _subscriptions[element.Name].Add(handler);
                }
            }
            return result;
        }

        public void Desubscribe(IEnumerable<string> names, DataElementUpdateEvent handler)
        {
            lock (_lock)
            {
                foreach (string name in names.Where(n => _subscriptions.ContainsKey(n)))
                {
                    _subscriptions[name].Remove(handler);
                }
            }
        }

        private DataElement Copy(string name)
        {
            lock (_lock)
            {
                if (_offline.Contains(name.Split('.')[0]))
                    return new ErrorDataElement(name, Offline, "Data source " + name.Split('.')[0] + " is offline");
                if (!_store.TryGetValue(name, out DataElement stored))
                    return new ErrorDataElement(name, NotFound, "Data element " + name + " not found");
                return new DataElement(name) { Value = stored.Value, Status = stored.Status };
            }
        }
        #endregion
    }
}
