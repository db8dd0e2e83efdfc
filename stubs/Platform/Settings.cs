// Stand-ins for the platform's general settings and its licence server.
using System;
using System.IO;
using LORNEVEX.Shared.Helpers;

namespace LORNEVEX.Shared.Settings
{
    public static class GeneralSettings
    {
        /// <summary>The configuration folder: Configuration/ under the folder the server runs in.</summary>
        public static string ActiveConfigurationPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "Configuration") + Path.DirectorySeparatorChar;

        public static bool DebugOutput { get; set; }
    }
}

namespace LORNEVEX.Shared.Licensing
{
    /// <summary>The licence server stand-in: it refuses every feature.</summary>
    public class Licensing
    {
        private static readonly Licensing _instance = new Licensing();

        public static Licensing GetInstance()
        {
            return _instance;
        }

        public MethodReturnInfo GetFeatureXml(string product, string feature)
        {
            return new MethodReturnInfo(false) { ReturnInformation = "No licence for " + product + " " + feature };
        }
    }
}
