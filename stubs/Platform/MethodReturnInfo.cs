// Stand-in for the platform's MethodReturnInfo: the result every platform call and special function returns.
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
}
