// Stand-in for the platform's client connection: SyncConnection reaches the stand-in server
// (StandInServer) in the same process.
using System.Linq;
using System.Windows.Forms;
using LORNEVEX.Server;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Interfaces;
using LORNEVEX.Shared.XML;

namespace LORNEVEX.Shared.Interfaces
{
    public interface IConnection
    {
        MethodReturnInfo AddDataSource(string server, string dataSourceName, string typeName, string connectionString);

        MethodReturnInfo CallSpecialFunction(string dataSourceName, FunctionXMLDOM function);

        MethodReturnInfo CallSpecialFunction(string server, string dataSourceName, FunctionXMLDOM function);

        MethodReturnInfo GetDataElementList(string server, string dataSourceName);

        MethodReturnInfo GetSpecialFunctionList(string server, string dataSourceName);

        MethodReturnInfo ReadDataElements(DataElementCollection elements);

        MethodReturnInfo GetDataSourceList(string server);
    }
}

namespace LORNEVEX.Shared.Communication
{
    /// <summary>
    /// Each call runs on the server's side (a worker thread), as a call to a server process would,
    /// while the caller waits for its answer.
    /// </summary>
    public class SyncConnection : IConnection
    {
        private static T OnServer<T>(System.Func<T> call)
        {
            return System.Threading.Tasks.Task.Run(call).Result;
        }

        public MethodReturnInfo AddDataSource(string server, string dataSourceName, string typeName, string connectionString)
        {
            return OnServer(() => StandInServer.Instance.AddDataSource(dataSourceName, typeName, connectionString));
        }

        public MethodReturnInfo CallSpecialFunction(string dataSourceName, FunctionXMLDOM function)
        {
            return OnServer(() => StandInServer.Instance.CallSpecialFunction(dataSourceName, function));
        }

        public MethodReturnInfo CallSpecialFunction(string server, string dataSourceName, FunctionXMLDOM function)
        {
            return CallSpecialFunction(dataSourceName, function);
        }

        /// <summary>The data source's browse tree as explorer nodes: each node's Tag is its NodeDataElement.</summary>
        public MethodReturnInfo GetDataElementList(string server, string dataSourceName)
        {
            var plugin = StandInServer.Instance.GetDataSource(dataSourceName);
            if (plugin == null)
                return new MethodReturnInfo(false) { ReturnInformation = "No data source named " + dataSourceName };
            MethodReturnInfo list = OnServer(() => plugin.GetDataElementList());
            if (!list.Success)
                return list;
            NodeDataElement root = ((NodeDataElementCollection)list.ReturnObject)[0];
            return new MethodReturnInfo(true) { ReturnObject = ToTreeNode(root, dataSourceName) };
        }

        private static TreeNode ToTreeNode(NodeDataElement node, string text)
        {
            TreeNode treeNode = new TreeNode(text) { Tag = node };
            foreach (NodeDataElement child in node.Children)
            {
                treeNode.Nodes.Add(ToTreeNode(child, child.Name));
            }
            return treeNode;
        }

        /// <summary>A "Special Functions" branch with a node for each special function.</summary>
        public MethodReturnInfo GetSpecialFunctionList(string server, string dataSourceName)
        {
            var plugin = StandInServer.Instance.GetDataSource(dataSourceName);
            if (plugin == null)
                return new MethodReturnInfo(false) { ReturnInformation = "No data source named " + dataSourceName };
            NodeDataElement branch = new NodeDataElement("Special Functions") { Value = new InfoDataElement("Special Functions", "", "", "") };
            foreach (string name in StandInServer.SpecialFunctions(plugin.GetType()).Select(m => m.Name))
            {
                branch.Children.Add(new NodeDataElement(name) { Value = new InfoDataElement(name, "", "", "") });
            }
            return new MethodReturnInfo(true) { ReturnObject = ToTreeNode(branch, branch.Name) };
        }

        /// <summary>A read fails when an element cannot be had; ReturnObject still holds what was read.</summary>
        public MethodReturnInfo ReadDataElements(DataElementCollection elements)
        {
            DataElementCollection read = StandInServer.Instance.Read(elements.Keys);
            ErrorDataElement error = read.Values.OfType<ErrorDataElement>().FirstOrDefault();
            return new MethodReturnInfo(error == null) { ReturnObject = read, ReturnInformation = error?.Message ?? "" };
        }

        /// <summary>ReturnObject: a Dictionary of data source name to whether it is offline.</summary>
        public MethodReturnInfo GetDataSourceList(string server)
        {
            return new MethodReturnInfo(true) { ReturnObject = StandInServer.Instance.DataSources };
        }
    }
}
