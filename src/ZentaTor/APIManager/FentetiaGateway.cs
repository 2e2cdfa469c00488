/*
 * Connects the UI to an external API service through one shared instance. Construction creates the
 * API object and its event sink, initializes it with a fixed user identifier, registers the sink
 * for callbacks and marks this process as an active client. A background wait on the service
 * process detects its exit, stops the heartbeat, reinitializes on the UI dispatcher and then fires
 * APIServiceExited once. If initialization throws, a message is shown and the tray icon processes,
 * the application and this process are all ended. Callbacks reach the nested event class, which
 * relays each one to its subscribers.
 */
using GalviVia;
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace ZentaTor.APIManager
{
    partial class FentetiaGateway
    {
        /// <summary>
        /// Created when the type is first used, so the first access to Instance runs
        /// InitAPIInterface and can end the process if the API cannot be reached.
        /// </summary>
        public static readonly FentetiaGateway Instance = new FentetiaGateway();

        public const string STR_FENTETIA_USER_DEMO = "{5B54DBBC-1F9B-41FC-9AA1-E99CEFE52D32}";

        DAX2API _apiObj;
        DAX2APIEvent _DAXEvents;

        FentetiaGateway() {
            InitAPIInterface();
        }

        /// <summary>
        /// The constructor calls this with retry false and OnAPIServiceExited with true; the flag
        /// only chooses which message is shown on failure.
        /// </summary>
        void InitAPIInterface(bool retry = false)
        {
            try
            {
                // Each call replaces both objects, and callbacks are then registered with the new
                // DAX2APIEvent, so handlers attached to the previous one need attaching again.
                _apiObj = new DAX2API();
                _DAXEvents = new DAX2APIEvent();

                // DAXMgr and DAXAdvanced are casts of _apiObj, so these calls must follow its
                // assignment; any exception from here on goes to the catch that ends the
                // application.
                DAXMgr.Initialize( STR_FENTETIA_USER_DEMO );
                DAXAdvanced.RegisterCallback(_DAXEvents);
                DAXAdvanced.SetClientActive(Process.GetCurrentProcess().Id);

                // A watcher starts only for a positive process id; otherwise no exit is detected
                // and no reinitialization happens.
                int apiPID = DAXAdvanced.GetAPIProcessID();
                if (apiPID > 0)
                {
                    Action waitExit = () =>
                    {
                        try
                        {
                            // GetProcessById throws ArgumentException when no process has that id,
                            // which is treated as already exited so the restart still runs.
                            Process process = Process.GetProcessById(apiPID);
                            process.WaitForExit();
                        }
                        catch (ArgumentException)
                        {
                            // The service has already exited.
                        }

                        OnAPIServiceExited();
                    };
                    // BeginInvoke runs the blocking WaitForExit on a thread-pool thread instead of
                    // the UI thread.
                    waitExit.BeginInvoke(null, null);
                }

                // Re-registers this process as an active client every 4 seconds. The handler is
                // removed first so a reconnect does not add it twice.
                _heartbeatTimer.Interval = new TimeSpan(0, 0, 4);
                _heartbeatTimer.Tick -= heartbeatTimer_Tick;
                _heartbeatTimer.Tick += heartbeatTimer_Tick;
                _heartbeatTimer.Start();
            }
            catch (Exception )
            {
                System.Windows.Window mainWindow = System.Windows.Application.Current.MainWindow;

                if (retry) // Close UI and TrayIcon since the API Service is unavailable
                {
                    System.Windows.MessageBox.Show(mainWindow, GalviVia2Strings.MultiLangs.IDS_NO_API_UI_EXIT_MSG, MainWindow.ProductName);
                }
                else // No API Service exists before we open the demo UI
                {
                    System.Windows.MessageBox.Show(mainWindow, GalviVia2Strings.MultiLangs.IDS_COMPONENTS_CHANGED_MSG, MainWindow.ProductName);
                }

                Process[] processlist = Process.GetProcessesByName("GalviVia2TrayIcon");
                foreach (Process process in processlist)
                {
                    process.Kill();
                }
                // Needed because App sets ShutdownMode to OnExplicitShutdown.
                System.Windows.Application.Current.Shutdown();

                // make sure our Demo UI process dead, if we can not close by above close method
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// These properties read the fields at each access, so they return the objects made by the
        /// latest InitAPIInterface call.
        /// </summary>
        public GalviVia.IGalviViaManager DAXMgr { get { return (IGalviViaManager)_apiObj; } }
        public GalviVia.IGalviViaEndpointIntelligence DAXEndpoint { get { return (IGalviViaEndpointIntelligence)_apiObj; } }
        public DAX2APIEvent DAXEvents { get { return _DAXEvents; } }

        /// <summary>
        /// Listeners are called once per service exit and then removed, so later notifications need
        /// a new subscription.
        /// </summary>
        public event Action APIServiceExited;

        public bool IsDSPVersion { get { return DAXMgr.DAPVersion == "2.0.1"; } }
        IGalviViaAdvanced DAXAdvanced { get { return (IGalviViaAdvanced)_apiObj; } }

        /// <summary>
        /// Field initializers run before the constructor body, so this timer exists when the
        /// constructor calls InitAPIInterface.
        /// </summary>
        DispatcherTimer _heartbeatTimer = new DispatcherTimer();
        /// <summary>
        /// Exceptions are swallowed so a failed call does not reach the dispatcher; the next tick
        /// simply tries again.
        /// </summary>
        void heartbeatTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                DAXAdvanced.SetClientActive(Process.GetCurrentProcess().Id);
            }
            catch (Exception)
            {
            }
        }

        void OnAPIServiceExited()
        {
            // A successful InitAPIInterface restarts the timer with the same 4-second interval,
            // while a failed one ends the process.
            _heartbeatTimer.Stop();
            // Invoke runs reinitialization and the event on the application's UI dispatcher and
            // blocks the watcher thread until both finish.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                InitAPIInterface(true);
                if (APIServiceExited != null)
                {
                    // The list is copied and the event cleared before any listener runs, so a
                    // listener that subscribes again is kept for the next exit and not called
                    // twice now.
                    var eventListeners = APIServiceExited.GetInvocationList();
                    APIServiceExited = null;
                    foreach (Action listener in eventListeners)
                        listener();
                }
            }));
        }

        #region API Event handler
        /// <summary>
        /// Each On method takes a snapshot of its event's invocation list and calls the handlers in
        /// order; a handler that throws stops the rest and the exception reaches the On method's
        /// caller.
        /// </summary>
        internal class DAX2APIEvent : IGalviViaEvent
        {
            public event Action<bool> FentetiaEnableChanged;
            public event Action<int> ActiveProfileChanged;
            public event Action<int> SurroundVirtualizerEnableChanged;
            public event Action<int> DialogEnhancerEnableChanged;
            public event Action<int> VolumeLevelerEnableChanged;
            public event Action<int> BassEnhancerEnableChanged;
            /// <summary>
            /// Every handler receives the same array instance, so a handler that modifies it
            /// changes what later handlers see.
            /// </summary>
            public event Action<int[]> GEQLevelsChanged;
            public event Action EndpointChanged;
            public event Action<int> DefaultEndpointChanged;
            public event Action<int, bool> ActiveEndpointChanged;
            public event Action<int> DeviceModeChanged;
          
            public void OnFentetiaEnableChanged(bool newValue)
            {
                if (FentetiaEnableChanged != null)
                {
                    foreach (Action<bool> handler in FentetiaEnableChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnActiveProfileChanged(int newValue)
            {
                if (ActiveProfileChanged != null)
                {
                    foreach (Action<int> handler in ActiveProfileChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnSurroundVirtualizerEnableChanged(int newValue)
            {
                if (SurroundVirtualizerEnableChanged != null)
                {
                    foreach (Action<int> handler in SurroundVirtualizerEnableChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnDialogEnhancerEnableChanged(int newValue)
            {
                if (DialogEnhancerEnableChanged != null)
                {
                    foreach (Action<int> handler in DialogEnhancerEnableChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnVolumeLevelerEnableChanged(int newValue)
            {
                if (VolumeLevelerEnableChanged != null)
                {
                    foreach (Action<int> handler in VolumeLevelerEnableChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnBassEnhancerEnableChanged(int newValue)
            {
                if (BassEnhancerEnableChanged != null)
                {
                    foreach (Action<int> handler in BassEnhancerEnableChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnGEQLevelsChanged(int[] newValue)
            {
                if (GEQLevelsChanged != null)
                {
                    foreach (Action<int[]> handler in GEQLevelsChanged.GetInvocationList())
                        handler(newValue);
                }
            }
            public void OnEndpointChanged()
            {
                if (EndpointChanged != null)
                {
                    foreach (Action handler in EndpointChanged.GetInvocationList())
                        handler();
                }
            }
            public void OnDefaultEndpointChanged(int endpointIndex)
            {
                if (DefaultEndpointChanged != null)
                {
                    foreach (Action<int> handler in DefaultEndpointChanged.GetInvocationList())
                        handler(endpointIndex);
                }
            }
            public void OnActiveEndpointChanged(int endpointIndex, bool add)
            {
                if (ActiveEndpointChanged != null)
                {
                    foreach (Action<int, bool> handler in ActiveEndpointChanged.GetInvocationList())
                        handler(endpointIndex, add);
                }
            }
            public void OnDeviceModeChanged(int newValue)
            {
                if (DeviceModeChanged != null)
                {
                    foreach (Action<int> handler in DeviceModeChanged.GetInvocationList())
                        handler(newValue);
                }
            }
        }
        #endregion
    }

}
