/*
 * Bridges the server's data elements to a remote notification service reached through
 * AirConnection. On construction or Configure, Init loads the stored login, proxy and domain
 * settings and starts a background thread that logs in, loads the project's users and licence
 * seats, and subscribes through an in-process connection to alarm-list elements and process-data
 * trigger elements. Alarm lists collect in _alarmLists from subscription callbacks, and a loop
 * sends each user a digest of their highest-priority active alarms after every 60-second sleep. A
 * trigger change queues a formatted message for its configured users, and a per-trigger one-minute
 * cooldown is enforced by a 100 ms polling thread. A five-minute integrity poll rebuilds the
 * in-process connection and both monitors on failure, and a daily timer repeats the licence
 * warning and domain checks. Shared tables are guarded by their SyncRoot, and starting or stopping
 * each monitor is serialised by its own lock object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using System.Threading;

using LORNEVEX.Server.DataSources;
using LORNEVEX.Server.Communication;

using LORNEVEX.Shared;
using LORNEVEX.Shared.Air;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.Attributes;
using LORNEVEX.Shared.DataElements;
using LORNEVEX.Shared.DataElements.Collections;
using LORNEVEX.Shared.DataElements.Engine;
using LORNEVEX.Shared.Events;
using LORNEVEX.Shared.Helpers;
using LORNEVEX.Shared.Logging;
using LORNEVEX.Shared.Settings;
using LORNEVEX.Shared.Utils;

using System.Xml.Linq;
using LORNEVEX.Shared.Licensing;
using System.Data;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using LORNEVEX.Shared.XML;

using EventLog = LORNEVEX.Shared.Logging.EventLog;
using Timer = System.Timers.Timer;

namespace LORNEVEX.Server.AirDatasourcePlugin
{
    [DataSource("Air", true)]
    public class AirDatasourcePlugin : DataSourcePlugin, IDisposable
    {
        /// <summary>
        /// ErrorCode that RetrySubscribeProc reads as "element does not exist (yet)": any such
        /// error in a read holds off subscribing, and the loop tries again ten seconds later.
        /// </summary>
        private const int DataElementNotFoundErrorCode = 2;

        /// <summary>
        /// Client for the remote service, used for user, project and notification calls. Only
        /// InitThreadProc assigns it, either at first run or as a freshly logged-in replacement
        /// after Configure.
        /// </summary>
        private AirConnection _airConnection;

        /// <summary>
        /// In-process connection to the server's own data sources, logged in as the internal user.
        /// It serves reads, subscriptions and the integrity poll, and IntegrityPoll can swap it for
        /// a new one.
        /// </summary>
        private InprocConnection _connection;
        
        private Thread _alarmMonitorThread;
        private ThreadStart _alarmMonitorThreadStart;
        /// <summary>
        /// One delegate instance is kept so that the same object is handed to Subscribe in
        /// RetrySubscribeProc and to Desubscribe in StopAlarmMonitoring.
        /// </summary>
        private DataElementUpdateEvent _subscriptionUpdate;
        
        /// <summary>
        /// Trigger name to the DateTime after which the trigger may fire again. A key being present
        /// means the trigger is in its cooldown, so changes are only queued, not sent at once.
        /// </summary>
        private Hashtable _triggerTimes = new Hashtable();
        /// <summary>
        /// Names of triggers whose value changed and whose message has not yet been sent. Each name
        /// appears at most once, so several changes during one cooldown produce a single message.
        /// </summary>
        private List<string> _triggerUpdates = new List<string>();
        private Thread _processDataUpdateThread;
        private ThreadStart _processDataUpdateThreadStart;
        /// <summary>
        /// Trigger name to the last DataElement seen for it. ProcessDataSubscriptionUpdate compares
        /// each new value against this entry to decide whether the value changed.
        /// </summary>
        private Hashtable _processDataTriggerElements = new Hashtable();
        private DataElementUpdateEvent _processDataSubscriptionUpdate;
        /// <summary>
        /// While true, trigger updates only refresh _processDataTriggerElements and send nothing.
        /// UpdateProcessDataConfig sets it, and the subscribe task clears it after the faked
        /// current-value updates from RetrySubscribeProc have passed.
        /// </summary>
        private bool _updatingProcessDataConfigs = false;

        /// <summary>
        /// Taken from the project info's "ProjectVersion" and falling back to 1. GetDataElementList
        /// uses it when choosing the licence status.
        /// </summary>
        private int _projectVersion = 1;
        /// <summary>
        /// User key to AirUser, rebuilt whole by GetProjectUsers. The send methods and
        /// AlarmUpdateProc read Enabled and IsDomainUser from it under its SyncRoot.
        /// </summary>
        private Hashtable _airUsers = new Hashtable();
        /// <summary>
        /// An ExpiryDate whose Year is 1 (the DateTime default) stands for "no licence read".
        /// GetLicenseInfoEx leaves it so when the feature is absent or its date does not parse.
        /// </summary>
        private LicenseInfo _licenseInfo = new LicenseInfo();
        private Timer _licenseTimer = new Timer();
        /// <summary>
        /// Starts as DateTime.MinValue, so the first check always finds more than seven days or 24
        /// hours since the last warning.
        /// </summary>
        private DateTime _licenseWarningSent = new DateTime();
        /// <summary>
        /// Element name "&lt;ds&gt;.&lt;agent&gt;.alarmList" to the latest DataSet received for it.
        /// The initial read and SubscriptionUpdate fill it, and AlarmUpdateProc consumes it and
        /// empties it.
        /// </summary>
        private Hashtable _alarmLists = new Hashtable();

        private Thread _initThread = null;
        private Thread integrityPoll;

        /// <summary>
        /// Serialises InitProcessDataMonitoring and StopProcessDataUpdates, so thread restarts and
        /// table rebuilds never interleave.
        /// </summary>
        private object processDataLock = new object();
        /// <summary>
        /// Serialises InitAlarmMonitoring and StopAlarmMonitoring in the same way for the alarm
        /// monitor thread.
        /// </summary>
        private object alarmMonitorLock = new object();
        private string _domainName = "";
        private bool _proxyEnabled = false;
        private string _proxyAddress = "";
        private string _proxyUserName = "";
        private string _proxyPassword = "";
        private string _internalUserPassword = "<internal-user-password>";
        /// <summary>
        /// Set first in Dispose. RetrySubscribeProc checks it on each pass so its retry loops end.
        /// </summary>
        private bool _disposing = false;

        /// <summary>
        /// Creates the handler delegates and runs Init. No in-process connection is opened here, so
        /// _connection stays null until IntegrityPoll's first failed poll reconnects, provided Init
        /// got far enough to start that poll.
        /// </summary>
        public AirDatasourcePlugin()
        {
            _subscriptionUpdate = new DataElementUpdateEvent(SubscriptionUpdate);
            _processDataSubscriptionUpdate = new DataElementUpdateEvent(ProcessDataSubscriptionUpdate);

            Init();
        }

        public AirDatasourcePlugin(string dataSourceName)
            : base(dataSourceName)
        {
            _subscriptionUpdate = new DataElementUpdateEvent(SubscriptionUpdate);
            _processDataSubscriptionUpdate = new DataElementUpdateEvent(ProcessDataSubscriptionUpdate);

            // On failure _connection stays null. IntegrityPoll then counts its first poll as
            // failed and retries the connection.
            MethodReturnInfo result = InprocConnection.CreateInprocConnection(false);
            if (result.Success)
            {
                _connection = result.ReturnObject as InprocConnection;
                _connection.Login("InternalUser", _internalUserPassword);

                var loginResult = _connection.Login("InternalUser", _internalUserPassword);
            }
            Init();
        }

        /// <summary>
        /// Reads the stored settings and starts the background initialisation. It returns before
        /// starting any thread when no "userDetails" configuration decrypts, so an unconfigured
        /// plugin stays idle until Configure calls Init again. Each call starts a new init thread,
        /// but the integrity poll is started only once.
        /// </summary>
        public void Init()
        {
            _alarmMonitorThreadStart = AlarmUpdateThread;

            // Runs the same check as InitThreadProc, so neither the init thread nor the poll
            // starts without stored credentials.
            UserDetails details = UserDetails.FromEncryptedString(Persistance.GetInstance().GetConfiguration("userDetails"));
            if (details == null)
            {
                return;
            }

            _domainName = Persistance.GetInstance().GetConfiguration("domainName");
            if (!bool.TryParse(Persistance.GetInstance().GetConfiguration("proxyEnabled"), out _proxyEnabled))
            {
                _proxyEnabled = false;
            }
            _proxyAddress = Persistance.GetInstance().GetConfiguration("proxyAddress");
            _proxyUserName = Persistance.GetInstance().GetConfiguration("proxyUserName");
            // The stored proxy password is encrypted. It is decrypted here, so AirConnection and
            // GetSettings get the plain value.
            _proxyPassword = UserDetails.DecryptStringFromBytes_Aes(Persistance.GetInstance().GetConfiguration("proxyPassword"), "<proxy-password-key>");

            // The licence is read before the init thread starts, so GetProjectUsers on that thread
            // hands out seats from the current Count.
            _licenseInfo = GetLicenseInfoEx();

            // Login, user loading and subscriptions involve waits on network tasks. Running them
            // on a background thread lets the constructor and Configure return at once.
            _initThread = new Thread(new ThreadStart(InitThreadProc));
            _initThread.IsBackground = true;
            _initThread.Start();

            // Init can run many times through Configure, but only one poll thread is ever created
            // per instance.
            if (integrityPoll == null)
            {
                integrityPoll = new Thread(new ThreadStart(IntegrityPoll));
                integrityPoll.IsBackground = true;
                integrityPoll.Start();
            }
        }

        /// <summary>
        /// Every 300000 ms (five minutes) it calls the "System" special function
        /// GetSystemUTCDateTime to test the in-process connection. On failure it logs, disconnects,
        /// opens and logs in a new connection, and restarts both monitors. The loop has no exit and
        /// ends only when Dispose aborts the thread.
        /// </summary>
        private void IntegrityPoll()
        {
            while (true)
            {
                Thread.Sleep(300000);

                FunctionXMLDOM call = new FunctionXMLDOM();
                call.Name = "GetSystemUTCDateTime";
                // A connection that an earlier reconnect failed to make counts as a failed poll.
                MethodReturnInfo result = _connection == null ? new MethodReturnInfo(false) : _connection.CallSpecialFunction("System", call);
                if (!result.Success)
                {
                    // Logged with event id 8888 and the reason text from the failed call.
                    EventLog.GetInstance().WriteEntry("integrity poll @" + DateTime.UtcNow.ToString() + " failed. Reason " + result.ReturnInformation, EventLogEntryType.Error, 8888);

                    _connection?.Disconnect();
                    _connection = null;

                    // If this fails, _connection stays null and the next poll counts as a failure
                    // again, so reconnection is retried every five minutes.
                    MethodReturnInfo reconnectResult = InprocConnection.CreateInprocConnection(false);
                    if (reconnectResult.Success)
                    {
                        _connection = reconnectResult.ReturnObject as InprocConnection;
                        _connection.Login("InternalUser", _internalUserPassword);

                        // The old subscriptions were made on the discarded connection, so both
                        // monitors resubscribe on the new one.
                        InitAlarmMonitoring();
                        InitProcessDataMonitoring();
                    }
                }

            }
        }
        /// <summary>
        /// Logs in to the remote service and waits for it, reads the project version, loads users
        /// and, if a domain is set, validates them. It then starts both monitors and the daily
        /// licence timer and makes one immediate licence check. Credentials are read again here
        /// because Configure may have changed them since Init ran.
        /// </summary>
        private void InitThreadProc()
        {
            UserDetails details = UserDetails.FromEncryptedString(Persistance.GetInstance().GetConfiguration("userDetails"));
            if (details == null)
            {
                return;
            }
            if (_airConnection == null)
            {
                _airConnection = new AirConnection(details.Email, details.Password, _proxyEnabled, _proxyAddress, _proxyUserName, _proxyPassword, _domainName);
                Task<MethodReturnInfo> result = _airConnection.Login();
                result.Wait();
            }
            else
            {
                // Configure ran again: the login details, proxy and domain it stored take a new
                // connection.
                AirConnection airConnection = new AirConnection(details.Email, details.Password, _proxyEnabled, _proxyAddress, _proxyUserName, _proxyPassword, _domainName);
                airConnection.Login().Wait();
                // The new connection is assigned only after its login has been waited on, so other
                // threads keep using the previous one until then.
                _airConnection = airConnection;
            }
            var infoResult = _airConnection.GetProjectInfo();
            infoResult.Wait();
            if (infoResult.Result.Success)
            {
                // The project info comes back as a Hashtable, and its "ProjectVersion" entry is
                // parsed as an int.
                _projectVersion = int.Parse((infoResult.Result.ReturnObject as Hashtable)["ProjectVersion"].ToString());
            }
            else
            {
                _projectVersion = 1;
            }

            PopulateAirUsers();

            if (_domainName != "")
            {
                ValidateUsersToDomain();
            }

            // The ThreadStart must be set before InitProcessDataMonitoring, which builds its
            // thread from it.
            _processDataUpdateThreadStart = ProcessDataUpdateThread;
            InitAlarmMonitoring();
            InitProcessDataMonitoring();

            // 24 * 3600 * 1000 = 86,400,000 ms, one day between licence and domain checks.
            _licenseTimer.Interval = 24 * 3600 * 1000;
            // Removing before adding leaves exactly one handler on the timer when Configure makes
            // this method run again.
            _licenseTimer.Elapsed -= _licenseTimer_Elapsed;
            _licenseTimer.Elapsed += _licenseTimer_Elapsed;
            _licenseTimer.Start();

            // Runs at once so a warning does not wait a day. With no licence read (Year 1), the
            // span is hugely negative, so the "without a valid Air license" message goes out here.
            CheckAndSendLicenseWarning();
        }

        /// <summary>
        /// The daily check skips the licence warning when ExpiryDate is the Year-1 default. An
        /// unlicensed plugin therefore warns only from InitThreadProc, not every day.
        /// </summary>
        private void _licenseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_licenseInfo.ExpiryDate.Year != 1)
            {
                CheckAndSendLicenseWarning();
            }

            if (_domainName != "")
            {
                ValidateUsersToDomain();
            }
        }

        /// <summary>
        /// Sets IsDomainUser on each cached user against _domainName. The send methods and
        /// AlarmUpdateProc skip users without it whenever a domain is configured. GetProjectUsers
        /// calls this while already holding the same lock, which works because Monitor locks are
        /// re-entrant.
        /// </summary>
        private void ValidateUsersToDomain()
        {
            lock (_airUsers.SyncRoot)
            {
                foreach (AirUser user in _airUsers.Values)
                {
                    user.IsDomainUser = AirUser.ValidateUser(user.Email, _domainName);
                }
            }
        }

        /// <summary>
        /// Two windows. With 7 to 30 days left, at most one warning a week. With under 7 days left,
        /// or already expired, at most one a day. For example, expiry in 10 days and the last
        /// warning 8 days ago sends one; expiry in 3 days and the last warning 20 hours ago does
        /// not. A span of exactly 7 days, or 30 days or more, sends nothing.
        /// </summary>
        private void CheckAndSendLicenseWarning()
        {
            TimeSpan span = _licenseInfo.ExpiryDate.Subtract(DateTime.Now);
            if (span < TimeSpan.FromDays(30) && span > TimeSpan.FromDays(7))
            {
                if (DateTime.Now.Subtract(_licenseWarningSent) > TimeSpan.FromDays(7))
                {
                    SendLicenseWarning(_licenseInfo.ExpiryDate);
                }
            }
            else if (span < TimeSpan.FromDays(7))
            {
                if (DateTime.Now.Subtract(_licenseWarningSent) > TimeSpan.FromHours(24))
                {
                    SendLicenseWarning(_licenseInfo.ExpiryDate);
                }
            }
            
        }

        /// <summary>
        /// The send time is recorded before sending, so a failed send still counts for the resend
        /// interval.
        /// </summary>
        private void SendLicenseWarning(DateTime expiryDate)
        {
            _licenseWarningSent = DateTime.Now;
            string message;
            // Year 1 is the default left by GetLicenseInfoEx when no licence or expiry could be
            // read.
            if (expiryDate.Year == 1)
            {
                message = "You are running without a valid Air license. You will only be able to send messages to a single user.";
            }
            else if (expiryDate > DateTime.Now)
            {
                message = "Your Air license will expire on " + expiryDate.ToString() + ". When the license expires users will no longer receive updates. Contact your administrator to rectify the situation";
            }
            else
            {
                message = "Your Air license expired on " + expiryDate.ToString() + ". Users will no longer receive updates. Contact your administrator to rectify the situation";
            }
            string[] keys;
            
            // User keys are copied under the lock and sent to outside it. GetProjectUsers can then
            // rebuild the table while the per-user network sends run.
            lock (_airUsers.SyncRoot)
            {
                keys = new string[_airUsers.Count];
                _airUsers.Keys.CopyTo(keys, 0);
            }

            // Each user gets a separate one-recipient call. Users that SendTextMessageToUsers
            // rejects (disabled or not in the domain) just get a failure result, which is ignored
            // here.
            foreach (string key in keys)
            {
                List<string> recipients = new List<string>();
                recipients.Add(key);
                SendTextMessageToUsers(recipients, message, "Air");
            }
        }

        /// <summary>
        /// Refreshes _airUsers through GetProjectUsers and ignores the returned result.
        /// </summary>
        private void PopulateAirUsers()
        {
            GetProjectUsers();
        }

        /// <summary>
        /// Returns the licence cached by Init in serialised form; it does not re-read the licence.
        /// </summary>
        [SpecialFunction("GetLicenseInfo")]
        public MethodReturnInfo GetLicenseInfo()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            result.ReturnObject = _licenseInfo.Serialize();

            return result;
        }

        /// <summary>
        /// Count starts at 0 and becomes 1 once the feature XML is found. It is then overwritten
        /// from the element text, and ExpiryDate comes from its "Expiry" attribute. If either parse
        /// throws, ExpiryDate goes back to the default and Count keeps 1, because int.Parse throws
        /// before assigning.
        /// </summary>
        private LicenseInfo GetLicenseInfoEx()
        {
            LicenseInfo info = new LicenseInfo();

            Shared.Helpers.MethodReturnInfo result = Shared.Licensing.Licensing.GetInstance().GetFeatureXml("SmartUI", "AdroitAir");
            if (result.Success)
            {
                info.Count = 1;
                var e = result.ReturnObject as XElement;
                try
                {
                    info.ExpiryDate = DateTime.Parse(e.Attribute("Expiry").Value);
                    info.Count = int.Parse(e.Value);
                }
                catch (Exception ext)
                {
                    Debug.WriteLine(ext.Message);
                    info.ExpiryDate = new DateTime();
                }
            }
            
            return info;
        }

        /// <summary>
        /// Restarts the cooldown thread, rebuilds the trigger table from the persisted process-data
        /// configs and subscribes to the triggers on a pool thread. Configs that share a trigger
        /// share one table entry, so a change to that trigger raises all of their messages in
        /// RaiseFromTrigger.
        /// </summary>
        private void InitProcessDataMonitoring()
        {
            lock (processDataLock)
            {

                if (_processDataUpdateThread != null)
                {
                    _processDataUpdateThread.Abort();
                    _processDataUpdateThread = null;
                }

                _processDataUpdateThread = new Thread(_processDataUpdateThreadStart);
                _processDataUpdateThread.IsBackground = true;
                _processDataUpdateThread.Start();

                _processDataTriggerElements.Clear();
                DataElementCollection subscribeElements = DataElementEngine.NewDataElementCollection();
                List<ProcessDataConfig> triggers = Persistance.GetInstance().GetProcessDataConfigs();
                foreach (ProcessDataConfig config in triggers)
                {
                    DataElement trigger = DataElementEngine.NewDataElement(config.Trigger);

                    // A fresh element holds no value yet, so the first Good update counts as a
                    // change against it. That update is the faked one from RetrySubscribeProc,
                    // which sends nothing while _updatingProcessDataConfigs is set.
                    _processDataTriggerElements[trigger.Name] = trigger;
                    subscribeElements.Add(trigger);
                }

                if (_processDataTriggerElements.Count > 0)
                {
                    // RetrySubscribeProc sleeps ten seconds before each attempt and may loop for a
                    // long time, so it runs outside the lock on a pool thread.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        RetrySubscribeProc(subscribeElements, _processDataSubscriptionUpdate);
                        _updatingProcessDataConfigs = false;
                    });
                }
            }
        }

        /// <summary>
        /// Stops the cooldown thread, drops pending cooldowns and queued triggers by swapping in
        /// new collections, and desubscribes every trigger in the current table. The trigger table
        /// itself is left for InitProcessDataMonitoring to clear.
        /// </summary>
        private void StopProcessDataUpdates()
        {
            
            lock (processDataLock)
            {
                if (_processDataUpdateThread != null)
                {
                    _processDataUpdateThread.Abort();
                    _processDataUpdateThread = null;
                }

                lock (_triggerTimes.SyncRoot)
                {
                    _triggerTimes = new Hashtable();
                }

                lock (_triggerUpdates)
                {
                    _triggerUpdates = new List<string>();
                }

                DataElementCollection desubscribeElements = DataElementEngine.NewDataElementCollection();
                foreach (string trigger in _processDataTriggerElements.Keys)
                {
                    DataElement dataElement = DataElementEngine.NewDataElement(trigger);
                    desubscribeElements.Add(dataElement);
                }

                if (_processDataTriggerElements.Count > 0)
                {
                    // The same delegate instance used for Subscribe is passed here so the server
                    // can match the subscription.
                    _connection.Desubscribe(desubscribeElements, _processDataSubscriptionUpdate);
                }
            }

        }

        /// <summary>
        /// Handles each trigger update. A Good, non-error update counts as a change when the
        /// previous entry was not Good, had no value, or GenericComparer.Compare returns false for
        /// old against new. A change queues the trigger and raises it at once unless the trigger is
        /// in cooldown. The latest element is always stored at the end, bad ones too, so the next
        /// comparison is against the last state seen.
        /// </summary>
        void ProcessDataSubscriptionUpdate(object sender, DataElementEventArgs args)
        {
            // With debug output on, each update is logged as name, value (or "null") and status
            // under event id 5801.
            if (GeneralSettings.DebugOutput)
            {
                string valueString = "null";
                if ((args.Element as DataElement).Value != null)
                {
                    valueString = (args.Element as DataElement).Value.ToString();
                }
                EventLog.GetInstance().WriteEntry("process data subs update: " + (args.Element as DataElement).Name + " " + valueString + " " + (args.Element as DataElement).Status.ToString("G"), EventLogEntryType.Information, 5801);
            }

            if (!_updatingProcessDataConfigs)
            {
                DataElement existingDataElement = _processDataTriggerElements[(args.Element as DataElement).Name] as DataElement;
                if (!((args.Element as DataElement) is ErrorDataElement) && (args.Element as DataElement).Status == DataElement.DataElementStatus.Good)
                {
                    // For example, 5 to 5 sends nothing, and 5 to 6 queues a message. A recovery
                    // from Bad to Good with the same value also counts as a change.
                    if (existingDataElement.Status != DataElement.DataElementStatus.Good || (existingDataElement.Value == null || !GenericComparer.Compare(existingDataElement.Value, (args.Element as DataElement).Value)))
                    {
                        lock (_triggerUpdates)
                        {
                            if (!_triggerUpdates.Contains((args.Element as DataElement).Name))
                            {
                                _triggerUpdates.Add((args.Element as DataElement).Name);
                            }
                        }
                        // While a cooldown entry exists, the name stays queued, and
                        // ProcessDataUpdateThread raises it once the minute has passed.
                        if (!_triggerTimes.ContainsKey((args.Element as DataElement).Name))
                        {
                            RaiseFromTrigger((args.Element as DataElement).Name);
                        }
                    }
                }
            }

            _processDataTriggerElements[(args.Element as DataElement).Name] = args.Element as DataElement;
        }

        /// <summary>
        /// If the trigger is queued, it removes it, sends the message of every config using that
        /// trigger to each of its users and starts a one-minute cooldown. If nothing is queued (a
        /// cooldown ran out with no new change), it removes the cooldown, so the next change fires
        /// at once. For example, 6 at 10:00 sends and holds until 10:01; 7 at 10:00:30 is queued
        /// and sent at about 10:01, then held until 10:02.
        /// </summary>
        private void RaiseFromTrigger(string trigger)
        {
            bool doUpdate = false;
            lock (_triggerUpdates)
            {
                if (_triggerUpdates.Contains(trigger))
                {
                    _triggerUpdates.Remove(trigger);
                    doUpdate = true;
                }
            }
            if (doUpdate)
            {
                // Configs are read again from persistence, and values are read live by
                // GetSubstitutions. A delayed message therefore shows values from when it is sent,
                // not from when the change arrived.
                List<ProcessDataConfig> configs = Persistance.GetInstance().GetProcessDataConfigs();
                foreach (ProcessDataConfig config in configs.Where(c => c.Trigger == trigger))
                {
                    DataElementCollection substitutions = GetSubstitutions(config);

                    string message = FormatProcessDataMessage(config, substitutions);

                    foreach (AirUser user in config.Users)
                    {
                        List<String> recipients = new List<String>();
                        recipients.Add(user.Key);

                        // Each user gets a separate call with title "title" and priority 0. A
                        // failure returned for one user does not stop the rest.
                        SendProcessDataMessageToUsers(recipients, message, "title", 0);
                    }
                }
                
                //Reset timer to trigger again in 1 min from now
                lock (_triggerTimes.SyncRoot)
                {
                    _triggerTimes[trigger] = DateTime.Now + TimeSpan.FromMinutes(1);
                }
            }
            else
            {
                lock (_triggerTimes.SyncRoot)
                {
                    _triggerTimes.Remove(trigger);
                }
            }
        }

        /// <summary>
        /// Reads the current values of all of a config's substitution elements in one call. If
        /// there are none, or the read fails, it returns an empty collection, and
        /// FormatProcessDataMessage then has no values to insert.
        /// </summary>
        private DataElementCollection GetSubstitutions(ProcessDataConfig config)
        {
            DataElementCollection subscribeElements = DataElementEngine.NewDataElementCollection();
            foreach (Substitution sub in config.Substitutions)
            {
                DataElement element = DataElementEngine.NewDataElement(sub.DEName);
                subscribeElements.Add(element);
            }

            DataElementCollection resultsCollection = DataElementEngine.NewDataElementCollection();

            if (subscribeElements.Count > 0)
            {
                MethodReturnInfo result = _connection.ReadDataElements(subscribeElements);
                if (result.Success)
                {
                    resultsCollection = result.ReturnObject as DataElementCollection;
                }
            }

            return resultsCollection;
        }

        /// <summary>
        /// Builds the format arguments in substitution order: a Good element gives its value, any
        /// other status gives "BAD", and an element missing from the results is skipped, which
        /// moves later values down one index. For example, Text "Tank {0} at {1}" with A = 42
        /// (Good) and B Bad gives "Tank 42 at BAD". With A missing, {1} has no argument,
        /// string.Format throws, and the result is "Format error: Tank {0} at {1}".
        /// </summary>
        private static string FormatProcessDataMessage(ProcessDataConfig config, DataElementCollection results)
        {
            string result = config.Text;

            List<object> orderedSubstitutions = new List<object>();
            foreach (Substitution sub in config.Substitutions)
            {
                if (results.Contains(sub.DEName))
                {
                    if (results[sub.DEName].Status != DataElement.DataElementStatus.Good)
                    {
                        orderedSubstitutions.Add("BAD");
                    }
                    else
                    {
                        orderedSubstitutions.Add(results[sub.DEName].Value);
                    }
                }
            }

            try
            {
                result = string.Format(config.Text, orderedSubstitutions.ToArray());
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                result = "Format error: " + config.Text;
            }

            return result;
        }

        /// <summary>
        /// Every 100 ms it collects triggers whose cooldown time has passed and calls
        /// RaiseFromTrigger for each. That call either sends and resets the cooldown or removes the
        /// entry.
        /// </summary>
        private void ProcessDataUpdateThread()
        {
            while (true)
            {
                Thread.Sleep(100);
                List<string> triggerTimesToRemove = new List<string>();
                lock (_triggerTimes.SyncRoot)
                {
                    foreach (string trigger in _triggerTimes.Keys)
                    {
                        if (DateTime.Now > (DateTime)_triggerTimes[trigger])
                        {
                             triggerTimesToRemove.Add(trigger);
                        }
                    }
                }
                // RaiseFromTrigger changes _triggerTimes and takes its lock. It is therefore
                // called after the enumeration is done, because changing a Hashtable while a
                // foreach runs over it throws.
                foreach (string trigger in triggerTimesToRemove)
                {
                    RaiseFromTrigger(trigger);
                }
            }
        }

        /// <summary>
        /// Stops the alarm thread and desubscribes the alarm-list names built from the alarm config
        /// currently persisted. Callers must run it before replacing that config, or the old
        /// subscriptions would not be named.
        /// </summary>
        private void StopAlarmMonitoring()
        {
            lock (alarmMonitorLock)
            {
                if (_alarmMonitorThread != null)
                {
                    _alarmMonitorThread.Abort();
                    _alarmMonitorThread = null;
                }

                DataElementCollection desubscribeElements = DataElementEngine.NewDataElementCollection();
                DataTable alarmConfig = Persistance.GetInstance().GetAlarmConfig();
                foreach (DataRow row in alarmConfig.Rows)
                {
                    // Each config row names its list element as "<ds>.<agent>.alarmList", the same
                    // form used by InitAlarmMonitoring and AlarmUpdateProc.
                    DataElement subscribeElement = DataElementEngine.NewDataElement(row["ds"].ToString() + "." + row["agent"].ToString() + ".alarmList");
                    desubscribeElements.Add(subscribeElement);
                }
                if (desubscribeElements.Count > 0)
                {
                    _connection.Desubscribe(desubscribeElements, _subscriptionUpdate);
                }
            }
            
        }

        /// <summary>
        /// Builds one alarm-list element per config row, subscribes to them in the background,
        /// sends one digest from whatever lists are already cached (AlarmUpdateProc then clears
        /// them), and fills the cache from an initial read. The 60-second thread starts last. With
        /// no config rows, none of this happens and the new thread is never started.
        /// </summary>
        private void InitAlarmMonitoring()
        {
            lock (alarmMonitorLock)
            {
                if (_alarmMonitorThread != null)
                {
                    _alarmMonitorThread.Abort();
                    _alarmMonitorThread = null;
                }

                _alarmMonitorThread = new Thread(_alarmMonitorThreadStart);
                _alarmMonitorThread.IsBackground = true;

                DataTable alarmConfig = Persistance.GetInstance().GetAlarmConfig();

                DataElementCollection subscribeElements = DataElementEngine.NewDataElementCollection();
                DataElementCollection alarmListElements = DataElementEngine.NewDataElementCollection();
                foreach (DataRow row in alarmConfig.Rows)
                {
                    DataElement element = DataElementEngine.NewDataElement(row["ds"].ToString() + "." + row["agent"].ToString() + ".alarmList");
                    subscribeElements.Add(element);
                    alarmListElements.Add(element);                    
                }
                if (subscribeElements.Count > 0)
                {
                    // The subscription runs on the pool because RetrySubscribeProc waits at least
                    // ten seconds. Its faked current-value updates later go through
                    // SubscriptionUpdate into _alarmLists.
                    Task.Run(() => RetrySubscribeProc(subscribeElements, _subscriptionUpdate));

                    AlarmUpdateProc();

                    // The table is filled in place: the subscription and update threads lock this
                    // same table.
                    lock (_alarmLists.SyncRoot)
                    {
                        // The initial read overwrites entries key by key, so a list that a
                        // subscription update stored in the meantime is replaced by the value read
                        // here.
                        foreach (DictionaryEntry alarmList in AlarmsInitialRead(alarmListElements))
                        {
                            _alarmLists[alarmList.Key] = alarmList.Value;
                        }
                    }

                    // The first digest from this thread comes 60 seconds after start, because
                    // AlarmUpdateThread sleeps before each run.
                    _alarmMonitorThread.Start();
                }
            }

            
        }
        /// <summary>
        /// Reads the alarm-list elements once and keeps the DataSet of each element that is not an
        /// error and holds a DataSet, keyed by element name. A failed read returns an empty table.
        /// </summary>
        private Hashtable AlarmsInitialRead(DataElementCollection dec)
        {
            Hashtable alarmLists = new Hashtable();

            MethodReturnInfo infoResult = _connection.ReadDataElements(dec);
            if (infoResult.Success)
            {
                foreach (DataElement elem in (infoResult.ReturnObject as DataElementCollection).Values)
                {
                    if (!(elem is ErrorDataElement))
                    {
                        if (elem.Value is DataSet)
                        {
                            alarmLists[elem.Name] = elem.Value as DataSet;
                        }
                    }
                }
            }
            return alarmLists;
        }

        /// <summary>
        /// Loops until a subscription succeeds or Dispose sets _disposing, sleeping ten seconds
        /// before every attempt. A read whose errors include DataElementNotFoundErrorCode skips
        /// this attempt. A subscription whose result has any error elements also counts as failed.
        /// Exceptions, including those from a read that returns no collection, are logged under id
        /// 5803 and the loop tries again.
        /// </summary>
        private void RetrySubscribeProc(DataElementCollection dec, DataElementUpdateEvent handler)
        {
            bool subscribeSuccess = false;
            while (!subscribeSuccess && !_disposing)
            {
                try
                {
                    Thread.Sleep(10000);

                    MethodReturnInfo infoResult = _connection.ReadDataElements(dec);
                    bool doSubscribe = infoResult.Success;
                    if ((infoResult.ReturnObject as DataElementCollection).ContainsErrorDataElements())
                    {
                        DataElementCollection errorDataElements = (infoResult.ReturnObject as DataElementCollection).ReturnErrorDataElements();
                        foreach (ErrorDataElement elem in errorDataElements.Values)
                        {
                            if (elem.ErrorCode == DataElementNotFoundErrorCode)
                            {
                                doSubscribe = false;
                                break;
                            }
                            else
                            {
                                doSubscribe = true;
                            }
                        }
                    }
                    if (doSubscribe)
                    {
                        // The collection that was read, with current values, is the one subscribed
                        // and then replayed to the handler.
                        dec = infoResult.ReturnObject as DataElementCollection;
                        infoResult = _connection.Subscribe(dec, handler);
                        if (!infoResult.Success || (infoResult.ReturnObject as DataElementCollection).ContainsErrorDataElements())
                        {
                            subscribeSuccess = false;
                        }
                        else
                        {
                            subscribeSuccess = true;

                            // Each element is passed once to the handler on this thread, so the
                            // cache or trigger table holds a value before the first real change
                            // arrives.
                            foreach (DataElement elem in dec.Values)
                            {
                                //Fake a subscription update so we have a current value
                                DataElementEventArgs args = new DataElementEventArgs();
                                args.Element = elem;
                                handler.Invoke(this, args);
                            }
                        }
                    }
                    else
                    {
                        subscribeSuccess = false;
                    }
                }
                catch (Exception ex)
                {
                    EventLog.GetInstance().WriteEntry("Exception while attempting to subscribe for Air: " + ex.Message + ex.StackTrace, EventLogEntryType.Error, 5803);
                }
            }
            
        }

        /// <summary>
        /// Stores a Good DataSet value under the element name. Error elements, bad status and
        /// non-DataSet values leave the previously cached list untouched.
        /// </summary>
        private void SubscriptionUpdate(object sender, DataElementEventArgs args)
        {
            lock (_alarmLists.SyncRoot)
            {
                if (!((args.Element as DataElement) is ErrorDataElement))
                {
                    if ((args.Element as DataElement).Status == DataElement.DataElementStatus.Good && (args.Element as DataElement).Value is DataSet)
                    {
                        _alarmLists[(args.Element as DataElement).Name] = (args.Element as DataElement).Value as DataSet;
                    }
                }
            }
        }

        /// <summary>
        /// Sleeps before each run, so digests go out every 60 seconds plus the time AlarmUpdateProc
        /// takes.
        /// </summary>
        private void AlarmUpdateThread()
        {
            while (true)
            {
                Thread.Sleep(60000);
                AlarmUpdateProc();
            }
        }

        

        
        /// <summary>
        /// _disposing is set first so retry loops end at their next check. The worker threads are
        /// then aborted, the timer is unhooked and disposed, and the in-process connection is
        /// closed before the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            _disposing = true;

            if (_alarmMonitorThread != null)
            {
                _alarmMonitorThread.Abort();
                _alarmMonitorThread = null;
            }

            if (_processDataUpdateThread != null)
            {
                _processDataUpdateThread.Abort();
                _processDataUpdateThread = null;
            }

            if (_initThread != null)
            {
                _initThread.Abort();
                _initThread = null;
            }

            if (integrityPoll != null)
            {
                integrityPoll.Abort();
                integrityPoll = null;
            }

            if (_licenseTimer != null)
            {
                _licenseTimer.Elapsed -= _licenseTimer_Elapsed;
                _licenseTimer.Dispose();
            }

            if (_connection != null)
            {
                _connection.Disconnect();
                _connection = null;
            }

            base.Dispose();
        }

        public override MethodCollectionInfo Connect(string connectionString)
        {
            return base.Connect(connectionString);
        }

        public override MethodCollectionInfo Disconnect()
        {
            return base.Disconnect();
        }

        /// <summary>
        /// Asks for the whole tree: the root node with depth -1.
        /// </summary>
        public override MethodCollectionInfo GetDataElementList()
        {
            return GetDataElementList("rootNode", -1);

        }

        /// <summary>
        /// Both monitors are stopped while the persisted configuration still exists, because
        /// StopAlarmMonitoring reads the alarm config to name its subscriptions. Persistance.Delete
        /// runs last.
        /// </summary>
        public override void OnRemoveDataSourcePlugin()
        {
            StopAlarmMonitoring();
            StopProcessDataUpdates();
            base.OnRemoveDataSourcePlugin();

            Persistance.GetInstance().Delete();
        }

        /// <summary>
        /// Returns a tree with only the root node, whose info string encodes the licence state; the
        /// parameters are not used. More than 30 days left with project version 1 gives
        /// "DataSource". Between 0 and 30 days gives "DataSourceWarning", and a past expiry,
        /// including the Year-1 default, gives "DataSourceError". Everything else gives
        /// "DataSourceWarning": more than 30 days with another version, or exactly 0 or 30 days.
        /// </summary>
        public override MethodCollectionInfo GetDataElementList(string topLevelElementName, long depth)
        {
            MethodCollectionInfo info = new MethodCollectionInfo(true);
            NodeDataElementCollection tree = DataElementEngine.NewNodeDataElementCollection();

            string licenseStatus = "";
            TimeSpan span = _licenseInfo.ExpiryDate.Subtract(DateTime.Now);
            if (span > TimeSpan.FromDays(30) && _projectVersion == 1)
            {
                licenseStatus = "DataSource";
            }
            else if (span > TimeSpan.FromSeconds(0) && span < TimeSpan.FromDays(30))
            {
                licenseStatus = "DataSourceWarning";
            }
            else if (span < TimeSpan.FromSeconds(0))
            {
                licenseStatus = "DataSourceError";
            }
            else
            {
                licenseStatus = "DataSourceWarning";
            }

            InfoDataElement rootInfoDE = DataElementEngine.NewInfoDataElement("rootNode", licenseStatus, "DataSourceMenu", "Air");

            DataElement rootValueDE = DataElementEngine.NewDataElement("rootNode");
            // The root's value element carries -1 as a long.
            long rootValue = -1;
            rootValueDE.Value = rootValue;
            rootInfoDE.Value = rootValueDE;

            NodeDataElement newDataElement = DataElementEngine.NewNodeDataElement("rootNode", rootInfoDE);
            tree.AddWithChildren(newDataElement);

            info.ReturnObject = tree;
            return info;
        }

        /// <summary>
        /// Answers with a new element of the requested name and no value read; the separator is not
        /// used.
        /// </summary>
        public override MethodCollectionArrayInfo GetDataElement(string elementName, string seperator)
        {
            MethodCollectionArrayInfo resultingMethodCollection = new MethodCollectionArrayInfo();
            DataElementCollection collection = DataElementEngine.NewDataElementCollection();
            collection.Add(GetElement(elementName));
            resultingMethodCollection.AddDataElementCollection(collection);
            resultingMethodCollection.Success = true;

            return resultingMethodCollection;
        }

        /// <summary>
        /// Same as GetDataElement for each requested name, in key order.
        /// </summary>
        public override MethodCollectionArrayInfo GetDataElements(DataElementCollection elementsToRetrieve)
        {
            MethodCollectionArrayInfo resultingMethodCollection = new MethodCollectionArrayInfo();
            DataElementCollection collection = DataElementEngine.NewDataElementCollection();
            foreach (string elementNameToRetrieve in elementsToRetrieve.Keys)
            {
                collection.Add(GetElement(elementNameToRetrieve));
            }
            resultingMethodCollection.AddDataElementCollection(collection);
            resultingMethodCollection.Success = true;
            return resultingMethodCollection;
        }

        public DataElement GetElement(string name)
        {
            DataElement resultingDataElement;
            resultingDataElement = DataElementEngine.NewDataElement(name);

            return resultingDataElement;
        }

        [SpecialFunction("GetProjectName")]
        public MethodReturnInfo GetProjectName()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            result.ReturnObject = Persistance.GetInstance().GetConfiguration("projectName");
            return result;
        }

        /// <summary>
        /// Formats a config sent as XML with live substitution values and returns the text without
        /// sending it, so a message can be previewed.
        /// </summary>
        [SpecialFunction("BuildProcessDataMessage")]
        public MethodReturnInfo BuildProcessDataMessage(string configXml)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            
            ProcessDataConfig config = ProcessDataConfig.XMLDeserialize(XElement.Parse(configXml));
            result.ReturnObject = FormatProcessDataMessage(config, GetSubstitutions(config));

            return result;
        }

        /// <summary>
        /// Stores every entry as a string in the general configuration, runs Init again so the new
        /// credentials, proxy and domain are loaded and a new init thread reconnects, and then
        /// persists.
        /// </summary>
        [SpecialFunction("Configure")]
        public MethodReturnInfo Configure(Hashtable configurations)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            foreach (string item in configurations.Keys)
            {
                Persistance.GetInstance().AddGeneralConfiguration(item, configurations[item].ToString());
            }

            Init();
            Save();
            return result;
        }

        /// <summary>
        /// "promptBrowser" defaults to true and must be a bool when present; "url" is required. The
        /// update goes to the stored project id.
        /// </summary>
        [SpecialFunction("UpdatePerfAnywConfig")]
        public MethodReturnInfo UpdatePerfAnywConfig(Hashtable config)
        {
            bool prompt = true;
            if (config.ContainsKey("promptBrowser"))
                prompt = (bool)config["promptBrowser"];
            UpdatePerfAnywConfigData data = new UpdatePerfAnywConfigData(config["url"].ToString(), prompt);
            var task = _airConnection.UpdateProjectPerfAnywUrl(AirConnection.ConvertToContent(data, ""), Persistance.GetInstance().GetConfiguration("projectId"));
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// The table XML must carry its schema, as GetAlarmConfig writes it. The order stop, store,
        /// save, start ensures the old subscriptions are removed by their old names before the new
        /// ones are made.
        /// </summary>
        [SpecialFunction("UpdateAlarmConfig")]
        public MethodReturnInfo UpdateAlarmConfig(string alarmTableBlob)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            DataTable alarmTable = new DataTable();
            alarmTable.ReadXml(new StringReader(alarmTableBlob));

            StopAlarmMonitoring();
            Persistance.GetInstance().SetAlarmConfiguration(alarmTable);
            Save();
            InitAlarmMonitoring();

            return result;
        }

        /// <summary>
        /// The flag is set before monitoring restarts, so the faked initial values of the new
        /// triggers are only recorded and send no messages.
        /// </summary>
        [SpecialFunction("UpdateProcessDataConfig")]
        public MethodReturnInfo UpdateProcessDataConfig(List<string> configs)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            StopProcessDataUpdates();
            Persistance.GetInstance().SetProcessDataConfiguration(configs);
            Save();
            
            _updatingProcessDataConfigs = true;
            InitProcessDataMonitoring();

            return result;
        }

        /// <summary>
        /// Decrypts the stored user details and returns their email.
        /// </summary>
        [SpecialFunction("GetAdminUser")]
        public MethodReturnInfo GetAdminUser()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            UserDetails details = UserDetails.FromEncryptedString(Persistance.GetInstance().GetConfiguration("userDetails"));
            result.ReturnObject = details.Email;
            return result;
        }

        /// <summary>
        /// The schema is written inline because DataTable.ReadXml on a new, empty table needs one.
        /// The text can then go back through UpdateAlarmConfig.
        /// </summary>
        [SpecialFunction("GetAlarmConfig")]
        public MethodReturnInfo GetAlarmConfig()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            StringWriter writer = new StringWriter();

            DataTable table = Persistance.GetInstance().GetAlarmConfig();
            table.WriteXml(writer, XmlWriteMode.WriteSchema); 

            result.ReturnObject = writer.ToString();
            return result;
        }

        [SpecialFunction("GetProcessDataConfig")]
        public MethodReturnInfo GetProcessDataConfig()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            result.ReturnObject = Persistance.GetInstance().GetProcessDataConfiguration();
            return result;
        }

        /// <summary>
        /// Persists all configuration and reports any exception text instead of throwing.
        /// </summary>
        [SpecialFunction("Save", true, true)]
        public MethodReturnInfo Save()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            try
            {
                Persistance.GetInstance().Save();
            }
            catch (Exception ex)
            {
                result.ReturnInformation = ex.ToString();
                result.Success = false;
            }
            return result;
        }
        

        /// <summary>
        /// Fetches the project's users, marks as Activated those not in the stored inactive list,
        /// and hands out licence seats to activated users first. It then replaces _airUsers and
        /// returns the list as JSON in place of the object. For example, with Count 2 and users A
        /// (active), B (inactive), C (active), A and C are licensed and B is not. On failure the
        /// cache is left as it was.
        /// </summary>
        [SpecialFunction("GetProjectUsers", true, true)]
        public MethodReturnInfo GetProjectUsers()
        {
            var task = _airConnection.GetProjectUsers(Persistance.GetInstance().GetConfiguration("projectId"));
            task.Wait();
           
            if (task.Result.Success)
            {
                List<string> inactiveUserIds = Persistance.GetInstance().GetInactiveUsers();

                List<AirUser> uList = task.Result.ReturnObject as List<AirUser>;
                foreach (var u in uList)
                {
                    if (inactiveUserIds.Contains(u.Key))
                    {
                        u.Activated = false;
                    }
                    else
                    {
                        u.Activated = true;
                    }
                }

                int count = _licenseInfo.Count;
                // OrderByDescending is stable, so users keep their service order within the
                // activated and inactive groups when seats are handed out.
                var orderedList = from u in uList orderby u.Activated descending select u;
                foreach (var u in orderedList)
                {
                    if (count > 0)
                    {
                        u.Licensed = true;
                        count--;
                    }
                    else
                    {
                        u.Licensed = false;
                    }
                }

                lock (_airUsers.SyncRoot)
                {
                    _airUsers.Clear();
                    foreach (var u in uList)
                    {
                        _airUsers[u.Key] = u;
                    }
                    if (_domainName != "")
                    {
                        ValidateUsersToDomain();
                    }
                    
                    // The ReturnObject is replaced with a JSON string so the result can go back to
                    // callers of the special function as text.
                    task.Result.ReturnObject = JsonConvert.SerializeObject(uList);
                }
            }

            return task.Result;
        }

        /// <summary>
        /// For each user in the alarm config, it gathers the rows of every cached list the user has
        /// a rule for, keeping rows whose Priority is at least the rule's priority. It then empties
        /// the cache, so each received list is used for one digest only. Users unknown to
        /// _airUsers, disabled, or outside a configured domain are skipped. A user whose rules
        /// matched no cached list gets null and no message.
        /// </summary>
        private void AlarmUpdateProc()
        {
            DataTable alarmConfig = Persistance.GetInstance().GetAlarmConfig();
            List<string> users = alarmConfig.AsEnumerable().Select(r => r.Field<string>("user")).Distinct().ToList();
            Hashtable usersAlarms = new Hashtable();
            lock (_alarmLists.SyncRoot)
            {
                foreach (string user in users)
                {
                    List<DataRow> userAlarms = null;
                    EnumerableRowCollection<DataRow> userRules = alarmConfig.AsEnumerable().Where(r => r["user"].ToString() == user);
                    foreach (DataRow userRow in userRules)
                    {
                        if (_alarmLists.ContainsKey(userRow["ds"].ToString() + "." + userRow["agent"].ToString() + ".alarmList"))
                        {
                            if (userAlarms == null) userAlarms = new List<DataRow>();
                            DataSet alarmTable = _alarmLists[userRow["ds"].ToString() + "." + userRow["agent"].ToString() + ".alarmList"] as DataSet;
                            // For example, rule priority 3 keeps rows with Priority 3, 4, 5 and so
                            // on. Both values are parsed from their string form, so a non-numeric
                            // value throws.
                            var rows = alarmTable.Tables[0].AsEnumerable().Where(r => int.Parse(r["Priority"].ToString()) >= int.Parse(userRow["priority"].ToString()));
                            userAlarms.AddRange(rows);
                        }
                        
                    }
                    usersAlarms[user] = userAlarms;
                }
                _alarmLists.Clear();
            }


            foreach (string user in usersAlarms.Keys)
            {
                lock (_airUsers.SyncRoot)
                {
                    if (!_airUsers.ContainsKey(user))
                    {
                        continue;
                    }
                    if (_airUsers.ContainsKey(user) && !((AirUser)_airUsers[user]).Enabled)
                    {
                        continue;
                    }
                    if (_domainName != "" && _airUsers.ContainsKey(user) && !((AirUser)_airUsers[user]).IsDomainUser)
                    {
                        continue;
                    }
                }
                if (usersAlarms[user] != null)
                {
                    // Only rows whose Active column prints as "True" are kept. They are ordered by
                    // Priority ascending, then by "Alarm Time" compared as text in descending
                    // order.
                    var alarms = from DataRow r in usersAlarms[user] as List<DataRow>
                                  where r["Active"].ToString() == "True"
                                  orderby int.Parse(r["Priority"].ToString()) ascending, r["Alarm Time"].ToString() descending
                                  select r;

                    // At most ten alarms go into one digest.
                    var alarmsToSend = alarms.Take(10);

                    string projectName = Persistance.GetInstance().GetConfiguration("projectName");
                    string projectId = Persistance.GetInstance().GetConfiguration("projectId");

                    List<AlarmEntry> entries = new List<AlarmEntry>();
                    foreach (DataRow row in alarmsToSend)
                    {
                        entries.Add(AlarmEntry.FromAlarmRow(row));
                    }

                    AlarmMessage message = new AlarmMessage()
                    {
                        ack = 0,
                        act = 0,
                        pid = projectId,
                        alarmEntries = entries
                    };

                    JObject content = JObject.FromObject(message);

                    // The title shows how many entries were sent, for example "10 alarms @ " plus
                    // the project name. The returned task is not waited on, so a failed send is
                    // not seen here.
                    _airConnection.SendNotificationToTopic(projectId, projectName, entries.Count.ToString() + " alarms @ " + projectName, user, "AlarmMessageType", content, false);

                }
            }
        }

        /// <summary>
        /// Looks the user up by the first non-empty value among userID, email and phoneNumber,
        /// fills in userID from the lookup when it was not given, and sends a settings message
        /// containing the OTP. Success means the send returned an empty string. The user info goes
        /// back as JSON. If all three are empty, no call is made and a default result is returned.
        /// </summary>
        [SpecialFunction("InviteUser", true, true)]
        public MethodReturnInfo InviteUser(string otp, string userID = null, string email = null, string phoneNumber = null)
        {
            MethodReturnInfo result = new MethodReturnInfo();

            Task<MethodReturnInfo> task = null;
            if (userID != String.Empty && userID != null)
                task = _airConnection.GetUserInfo(userID);
            else if (email != String.Empty && email != null)
                task = _airConnection.GetUserInfoFromEmail(email);
            else if (phoneNumber != String.Empty && phoneNumber != null)
                task = _airConnection.GetUserInfoFromPhoneNumber(phoneNumber);

            if (task != null)
            {
                task.Wait();

                if (task.Result.Success)
                {
                    UserInfo uInfo = task.Result.ReturnObject as UserInfo;
                    if (String.IsNullOrEmpty(userID))
                    {
                        userID = uInfo.fields.uid.stringValue;
                    }

                    string projectName = Persistance.GetInstance().GetConfiguration("projectName");
                    string projectId = Persistance.GetInstance().GetConfiguration("projectId");

                    SettingsMessage sMessage = new SettingsMessage()
                    {
                        pid = projectId,
                        settings = "OTP:" + otp,
                        dt = DateTime.Now.ToFileTimeUtc(),
                        projectName = projectName
                    };

                    JObject content = JObject.FromObject(sMessage);
                    // Unlike the other sends, this one passes true as the last argument and waits
                    // for its string result.
                    string sendResult = _airConnection.SendNotificationToTopic(projectId, projectName, "Confirm invitation to " + projectName + ". OTP: " + otp, userID, "SettingsMessageType", content, true).Result;
                    result.Success = sendResult == "";
                    result.ReturnInformation = sendResult;

                    result.ReturnObject = JsonConvert.SerializeObject(uInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the user to the stored project and returns the service's result as is; the local
        /// result object is not used.
        /// </summary>
        [SpecialFunction("AddUser")]
        public MethodReturnInfo AddUser(string userID, string fullName, string email)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            var task = _airConnection.AddUserToProject(userID, fullName, email, Persistance.GetInstance().GetConfiguration("projectId"), Persistance.GetInstance().GetConfiguration("projectName"));
            task.Wait();

            return task.Result;
        }

        /// <summary>
        /// Stores the inactive list as one comma-joined string and reloads users, so Activated and
        /// Licensed are recomputed straight away. Save is not called here.
        /// </summary>
        [SpecialFunction("SetInactiveUsers")]
        public MethodReturnInfo SetInactiveUsers(List<string> inactiveUsersList)       
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            string inactiveUsers = string.Join(",", inactiveUsersList);
            Persistance.GetInstance().AddGeneralConfiguration("InactiveUsers", inactiveUsers);

            PopulateAirUsers();

            return result;
        }

        /// <summary>
        /// Returns the inactive list as stored in persistence.
        /// </summary>
        [SpecialFunction("GetInactiveUsers")]
        public MethodReturnInfo GetInactiveUsers(List<string> inactiveUsersList)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            result.ReturnObject = Persistance.GetInstance().GetInactiveUsers();

            return result;
        }
        /// <summary>
        /// Runs one alarm digest on the caller's thread. It consumes the cached lists, so the next
        /// scheduled run sends only for lists updated since then.
        /// </summary>
        [SpecialFunction("TriggerAlarmUpdates", true, true)]
        public MethodReturnInfo TriggerAlarmUpdates()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            AlarmUpdateProc();

            return result;
        }

        /// <summary>
        /// Only userIDs[0] is checked and sent to; the callers in this class pass one-element
        /// lists. The user must be cached and Enabled and, when a domain is set, must have
        /// IsDomainUser. A failed send is returned as a user-to-error table.
        /// </summary>
        [SpecialFunction("SendTextMessageToUsers", true, true)]
        public MethodReturnInfo SendTextMessageToUsers(List<string> userIDs, string message, string from)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            lock (_airUsers.SyncRoot)
            {
                if (!_airUsers.ContainsKey(userIDs[0]) || (_airUsers.ContainsKey(userIDs[0]) && !((AirUser)_airUsers[userIDs[0]]).Enabled))
                {
                    result.Success = false;
                    result.ReturnInformation = "This user is either not licenced or de-activated";
                    return result;
                }
                if (_domainName != "" && !((AirUser)_airUsers[userIDs[0]]).IsDomainUser)
                {
                    result.Success = false;
                    result.ReturnInformation = "The target user could not be validated against the domain";
                    return result;
                }
            }
            

            Hashtable failedResults = new Hashtable();

            TextMessage textMsg = new TextMessage();
            // Milliseconds since 1970-01-01 UTC; for example, 1970-01-02 00:00 UTC gives
            // 86,400,000.
            textMsg.dt = (long)DateTime.Now.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            textMsg.text = message;
            textMsg.pid = Persistance.GetInstance().GetConfiguration("projectId");
            textMsg.from = from;

            JObject content = JObject.FromObject(textMsg);

            var sendTask = _airConnection.SendNotificationToTopic(Persistance.GetInstance().GetConfiguration("projectId"), Persistance.GetInstance().GetConfiguration("projectName"), "New text message from " + Persistance.GetInstance().GetConfiguration("projectName"), userIDs[0], "TextMessageType", content, false);
            sendTask.Wait();
            // SendNotificationToTopic reports success as an empty string and anything else as an
            // error text.
            if (sendTask.Result != "")
            {
                failedResults[userIDs[0]] = sendTask.Result;
            }

            if (failedResults.Count > 0)
            {
                result.ReturnInformation = "Error sending messages";
                result.ReturnObject = failedResults;
                result.Success = false;
            }
            return result;
        }
        /// <summary>
        /// Same checks and error handling as SendTextMessageToUsers, but it sends a
        /// ProcessDataMessage carrying the given title and priority and an empty data field.
        /// </summary>
        [SpecialFunction("SendProcessDataMessageToUsers", true, true)]
        public MethodReturnInfo SendProcessDataMessageToUsers(List<string> userIDs, string message, string title, int priority)
        {
            MethodReturnInfo result = new MethodReturnInfo(true);

            lock (_airUsers.SyncRoot)
            {
                if (!_airUsers.ContainsKey(userIDs[0]) || (_airUsers.ContainsKey(userIDs[0]) && !((AirUser)_airUsers[userIDs[0]]).Enabled))
                {
                    result.Success = false;
                    result.ReturnInformation = "This user is either not licenced or de-activated";
                    return result;
                }
                if (_domainName != "" && !((AirUser)_airUsers[userIDs[0]]).IsDomainUser)
                {
                    result.Success = false;
                    result.ReturnInformation = "The target user could not be validated against the domain";
                    return result;
                }
            }

            Hashtable failedResults = new Hashtable();

            ProcessDataMessage processDataMsg = new ProcessDataMessage();
            // Epoch milliseconds again, computed the same way as in SendTextMessageToUsers.
            processDataMsg.dt = (long)DateTime.Now.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            processDataMsg.body = message;
            processDataMsg.pid = Persistance.GetInstance().GetConfiguration("projectId");
            processDataMsg.title = title;
            processDataMsg.pty = priority;
            processDataMsg.data = "";

            JObject content = JObject.FromObject(processDataMsg);

            var sendTask = _airConnection.SendNotificationToTopic(Persistance.GetInstance().GetConfiguration("projectId"), Persistance.GetInstance().GetConfiguration("projectName"), "Process data update " + Persistance.GetInstance().GetConfiguration("projectName"), userIDs[0], "ProcessDataMessageType", content, false);
            sendTask.Wait();
            if (sendTask.Result != "")
            {
                failedResults[userIDs[0]] = sendTask.Result;
            }
            if (failedResults.Count > 0)
            {
                result.ReturnInformation = "Error sending messages";
                result.ReturnObject = failedResults;
                result.Success = false;
            }
            return result;
        }

        /// <summary>
        /// Waits for and returns the service's project info unchanged.
        /// </summary>
        [SpecialFunction("GetProjectInfo")]
        public MethodReturnInfo GetProjectInfo()
        {
            Task<MethodReturnInfo> task = _airConnection.GetProjectInfo();
            task.Wait();

            return task.Result;
            
        }

        
        [SpecialFunction("GetDomainName")]
        public MethodReturnInfo GetDomainName()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            result.ReturnObject = _domainName;
            return result;
        }

        

        /// <summary>
        /// Returns the proxy and domain values as Init last loaded them, with the proxy password
        /// already decrypted.
        /// </summary>
        [SpecialFunction("GetSettings")]
        public MethodReturnInfo GetSettings()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            Hashtable settings = new Hashtable();
            settings["proxyEnabled"] = _proxyEnabled;
            settings["proxyAddress"] = _proxyAddress;
            settings["proxyUserName"] = _proxyUserName;
            settings["proxyPassword"] = _proxyPassword;
            settings["domainName"] = _domainName;
            result.ReturnObject = settings;
            return result;
        }

        /// <summary>
        /// Returns "url" from the project info's "PerfAnywUrl" entry, and "promptBrowser" only when
        /// the info has "PromptBrowser". A failed lookup returns the service's result as is.
        /// </summary>
        [SpecialFunction("GetPerfAnywConfig")]
        public MethodReturnInfo GetPerfAnywConfig()
        {
            MethodReturnInfo result = new MethodReturnInfo(true);
            Hashtable config = new Hashtable();
            Task<MethodReturnInfo> task = _airConnection.GetProjectInfo();
            task.Wait();

            if (task.Result.Success)
            {
                config["url"] = (task.Result.ReturnObject as Hashtable)["PerfAnywUrl"].ToString();
                if ((task.Result.ReturnObject as Hashtable).ContainsKey("PromptBrowser"))
                {
                    config["promptBrowser"] = (task.Result.ReturnObject as Hashtable)["PromptBrowser"];
                }
            }
            else
            {
                return task.Result;
            }


            result.ReturnObject = config;
            return result;
        }

        /// <summary>
        /// After the service removes the user, the user's rows are deleted from the alarm config
        /// table and the changes accepted. Save is not called here.
        /// </summary>
        [SpecialFunction("DeleteUser")]
        public MethodReturnInfo DeleteUser(string userID)
        {
            var task = _airConnection.DeleteUser(userID, Persistance.GetInstance().GetConfiguration("projectId"));
            task.Wait();

            if (task.Result.Success)
            {
                //remove from alarm config
                DataTable alarmConfig = Persistance.GetInstance().GetAlarmConfig();
                var userRows = alarmConfig.AsEnumerable().Where(r => r["user"].ToString() == userID).ToList();
                foreach (DataRow row in userRows)
                {
                    row.Delete();
                }
                alarmConfig.AcceptChanges();
                
                
            }

            return task.Result;
        }

        /// <summary>
        /// Runs a fresh login on the existing connection and reports only success or the failure
        /// text.
        /// </summary>
        [SpecialFunction("CheckAirConnection")]
        public MethodReturnInfo CheckAirConnection()
        {
            MethodReturnInfo result = new MethodReturnInfo();
            Task<MethodReturnInfo> task = _airConnection.Login();
            task.Wait();

            if (task.Result.Success)
            {
                result.Success = true;
            }
            else
            {
                result.Success = false;
                result.ReturnInformation = task.Result.ReturnInformation;
            }
            return result;
        }

        /// <summary>
        /// Sends the new version for the given project id. The cached _projectVersion is refreshed
        /// only by InitThreadProc.
        /// </summary>
        [SpecialFunction("UpdateProjectVersion")]
        public MethodReturnInfo UpdateProjectVersion(string pid, int version)
        {
            UpdateProjectVersionData data = new UpdateProjectVersionData(version.ToString());
            var task = _airConnection.UpdateProjectVersion(AirConnection.ConvertToContent(data, ""), pid);
            task.Wait();
            return task.Result;
        }
    }
}
