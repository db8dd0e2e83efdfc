// Stand-in for the platform's FunctionXMLDOM: a special-function call, its name and its parameters
// in order.
using System.Collections.Generic;

namespace LORNEVEX.Shared.XML
{
    public class FunctionXMLDOM
    {
        public string Name { get; set; }

        public List<object> ParamValues { get; } = new List<object>();

        public void AddParam(string name, string type)
        {
            ParamValues.Add(null);
        }

        public void SetParamValue(int index, object value)
        {
            ParamValues[index] = value;
        }
    }
}
