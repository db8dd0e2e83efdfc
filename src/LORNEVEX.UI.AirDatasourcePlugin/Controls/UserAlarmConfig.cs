namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// A user's alarm source: the alarm agent or list of a data source, and the lowest priority sent.
    /// </summary>
    public class UserAlarmConfig
    {
        public string Agent { get; set; } = "";

        public string DatasourceName { get; set; } = "";

        public int Priority { get; set; }

        public UserAlarmConfig Clone()
        {
            return (UserAlarmConfig)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            UserAlarmConfig other = obj as UserAlarmConfig;
            return other != null && other.Agent == Agent && other.DatasourceName == DatasourceName && other.Priority == Priority;
        }

        public override int GetHashCode()
        {
            return (Agent + "|" + DatasourceName).GetHashCode() ^ Priority;
        }
    }
}
