// Stand-in for the platform's MethodReturnInfo: the result every platform call and special function returns.
using LORNEVEX.Shared.DataElements.Collections;

namespace LORNEVEX.Shared.Helpers
{
    public class MethodReturnInfo
    {
        public MethodReturnInfo() { }

        public MethodReturnInfo(bool success)
        {
            Success = success;
        }

        public bool Success { get; set; }

        public string ReturnInformation { get; set; } = "";

        public object ReturnObject { get; set; }
    }

    /// <summary>A data-source plug-in's answer to a browse or connect call.</summary>
    public class MethodCollectionInfo : MethodReturnInfo
    {
        public MethodCollectionInfo(bool success) : base(success) { }
    }

    /// <summary>A data-source plug-in's answer to a read: ReturnObject is the element collection.</summary>
    public class MethodCollectionArrayInfo : MethodReturnInfo
    {
        public void AddDataElementCollection(DataElementCollection collection)
        {
            ReturnObject = collection;
        }
    }
}
