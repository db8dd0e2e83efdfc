// Stand-in for the platform's in-process connection to its own server (StandInServer).
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.Events;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.XML;

namespace LORNEVEX.Server.Communication
{
    public class InprocConnection
    {
        public static MethodReturnInfo CreateInprocConnection(bool secure)
        {
            return new MethodReturnInfo(true) { ReturnObject = new InprocConnection() };
        }

        public MethodReturnInfo Login(string userName, string password)
        {
            return new MethodReturnInfo(true);
        }

        public MethodReturnInfo CallSpecialFunction(string dataSourceName, FunctionXMLDOM function)
        {
            return StandInServer.Instance.CallSpecialFunction(dataSourceName, function);
        }

        public MethodReturnInfo ReadDataElements(DataElementCollection elements)
        {
            return new MethodReturnInfo(true) { ReturnObject = StandInServer.Instance.Read(elements.Keys) };
        }

        public MethodReturnInfo Subscribe(DataElementCollection elements, DataElementUpdateEvent handler)
        {
            return new MethodReturnInfo(true) { ReturnObject = StandInServer.Instance.Subscribe(elements.Keys, handler) };
        }

        public MethodReturnInfo Desubscribe(DataElementCollection elements, DataElementUpdateEvent handler)
        {
            StandInServer.Instance.Desubscribe(elements.Keys, handler);
            return new MethodReturnInfo(true);
        }

        public MethodReturnInfo Disconnect()
        {
            return new MethodReturnInfo(true);
        }
    }
}
