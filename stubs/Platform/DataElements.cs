// Stand-in for the platform's data elements: a named value with a status, and the kinds the
// plug-ins use (an error, an explorer node and its information), their collections and events.
using System;
using System.Collections.Generic;
using System.Linq;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;

namespace LORNEVEX.Shared.DataElements
{
    public class DataElement
    {
        public enum DataElementStatus { Unknown, Good, Bad }

        public DataElement(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Value { get; set; }

        public DataElementStatus Status { get; set; } = DataElementStatus.Unknown;
    }

    /// <summary>A data element that could not be had; ErrorCode 2 means not found.</summary>
    public class ErrorDataElement : DataElement
    {
        public ErrorDataElement(string name, int errorCode, string message) : base(name)
        {
            ErrorCode = errorCode;
            Message = message;
            Status = DataElementStatus.Bad;
        }

        public int ErrorCode { get; }

        public string Message { get; }
    }

    /// <summary>What the explorer shows of a node: its icon and context menu.</summary>
    public class InfoDataElement : DataElement
    {
        public InfoDataElement(string name, string iconKey, string menuKey, string typeName) : base(name)
        {
            IconKey = iconKey;
        }

        public string IconKey { get; set; }

        public bool RequireSecurity { get; set; } = true;
    }

    /// <summary>A node of a data source's browse tree; its Value is the node's InfoDataElement.</summary>
    public class NodeDataElement : DataElement
    {
        public NodeDataElement(string name) : base(name) { }

        public NodeDataElementCollection Children { get; } = new NodeDataElementCollection();
    }
}

namespace LORNEVEX.Shared.DataElements.Collections
{
    /// <summary>Data elements by name; adding a name again replaces the element.</summary>
    public class DataElementCollection : Dictionary<string, DataElement>
    {
        public void Add(DataElement element)
        {
            this[element.Name] = element;
        }

        public bool Contains(string name)
        {
            return ContainsKey(name);
        }

        public bool ContainsErrorDataElements()
        {
            return Values.Any(e => e is ErrorDataElement);
        }

        public DataElementCollection ReturnErrorDataElements()
        {
            DataElementCollection errors = new DataElementCollection();
            foreach (DataElement element in Values.Where(e => e is ErrorDataElement))
            {
                errors.Add(element);
            }
            return errors;
        }
    }

    public class NodeDataElementCollection : List<NodeDataElement>
    {
        public void AddWithChildren(NodeDataElement node)
        {
            Add(node);
        }
    }
}

namespace LORNEVEX.Shared.DataElements.Engine
{
    public static class DataElementEngine
    {
        public static DataElementCollection NewDataElementCollection() { return new DataElementCollection(); }

        public static NodeDataElementCollection NewNodeDataElementCollection() { return new NodeDataElementCollection(); }

        public static DataElement NewDataElement(string name) { return new DataElement(name); }

        public static InfoDataElement NewInfoDataElement(string name, string iconKey, string menuKey, string typeName)
        {
            return new InfoDataElement(name, iconKey, menuKey, typeName);
        }

        public static NodeDataElement NewNodeDataElement(string name, InfoDataElement info)
        {
            return new NodeDataElement(name) { Value = info, Status = DataElement.DataElementStatus.Good };
        }
    }
}

namespace LORNEVEX.Shared.Events
{
    public class DataElementEventArgs : EventArgs
    {
        public object Element { get; set; }
    }

    public delegate void DataElementUpdateEvent(object sender, DataElementEventArgs args);
}

namespace LORNEVEX.Shared.Utils
{
    public static class GenericComparer
    {
        /// <summary>True when the two values are the same: equal, or equal numbers of different types.</summary>
        public static bool Compare(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
            {
                try { return Convert.ToDouble(a) == Convert.ToDouble(b); }
                catch (Exception) { return false; }
            }
            return false;
        }
    }
}
