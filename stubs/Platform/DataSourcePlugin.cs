// Stand-in for the platform's base class of a server data-source plug-in.
using System;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.Helpers;

namespace LORNEVEX.Server.DataSources
{
    public abstract class DataSourcePlugin : IDisposable
    {
        protected DataSourcePlugin() { }

        protected DataSourcePlugin(string dataSourceName)
        {
            DataSourceName = dataSourceName;
        }

        public string DataSourceName { get; }

        public virtual MethodCollectionInfo Connect(string connectionString)
        {
            return new MethodCollectionInfo(true);
        }

        public virtual MethodCollectionInfo Disconnect()
        {
            return new MethodCollectionInfo(true);
        }

        public abstract MethodCollectionInfo GetDataElementList();

        public abstract MethodCollectionInfo GetDataElementList(string topLevelElementName, long depth);

        public abstract MethodCollectionArrayInfo GetDataElement(string elementName, string seperator);

        public abstract MethodCollectionArrayInfo GetDataElements(DataElementCollection elementsToRetrieve);

        /// <summary>Called when the data source is removed from the server.</summary>
        public virtual void OnRemoveDataSourcePlugin() { }

        public virtual void Dispose() { }
    }
}
