// Stand-in for the platform's plug-in attributes: how it finds a data-source plug-in by its type
// name and the special functions a plug-in offers.
using System;

namespace LORNEVEX.Shared.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DataSourceAttribute : Attribute
    {
        public DataSourceAttribute(string name, bool visible)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class SpecialFunctionAttribute : Attribute
    {
        public SpecialFunctionAttribute(string name) : this(name, false, false) { }

        public SpecialFunctionAttribute(string name, bool visible, bool requireSecurity)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
