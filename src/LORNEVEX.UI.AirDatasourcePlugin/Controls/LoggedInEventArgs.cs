/*
 * Carries the AirConnection that has just logged in to the handlers of a logged-in event.
 */
using System;
using LORNEVEX.Shared.Air;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public class LoggedInEventArgs : EventArgs
    {
        public AirConnection AirConnection;
        public LoggedInEventArgs(AirConnection airConnection) : base()
        {
            AirConnection = airConnection;
        }
    }
}
