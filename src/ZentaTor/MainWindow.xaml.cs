/*
 * Plays the demo clips in a MediaElement and drives an audio effect through the API object from
 * FentetiaGateway, switching its enable flag as the clip plays. On startup it records the effect's
 * enabled state and active profile, and OnClosed writes them back before shutting down. Player
 * events, three DispatcherTimers and the mouse and key handlers all write into the shared view
 * model; an IsPlaying change starts or stops the 500 ms position poll. API calls go through
 * ShieldAction, which ends the program on a COM failure.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ZentaTor.APIManager;
using GalviVia2Strings;

namespace ZentaTor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static readonly string ProductName = "Dolby Audio In-Store Demo";

        private const string WindowsMediaPlayerDownloadPage = "http://go.microsoft.com/fwlink/?LinkId=159730";
        private const string ScriptCommandType = "DolbyDemo";

        private GalviVia.IGalviViaManager _api;
        private bool isShuttingDown;

        private DispatcherTimer _toolbarTimer;
        private DispatcherTimer _playUpdatTimer;
        private DispatcherTimer _switchToAutoModeTimer;

        /// <summary>
        /// The profile and enabled flag read from the API on the first Initialize; OnClosed writes
        /// them back.
        /// </summary>
        int profileActiveAtStartup;
        bool enabledStateAtStartup;

        private MainWinViewModel _viewModel;
        /// <summary>
        /// Counts toggles made at a 10-second mark; a nonzero value makes the next poll skip
        /// toggling and reset it, so two polls in the same second do not switch twice.
        /// </summary>
        private int switchDiscard;
        public MainWindow()
        {
            // The view model is created and set as DataContext before InitializeComponent, so the
            // elements inherit it as the XAML builds them; the view model keeps this window to
            // read the seek track's width.
            _viewModel = new MainWinViewModel(this);
            this.DataContext = _viewModel;

            InitializeComponent();

            demoPlayer.MediaFailed += demoPlayer_MediaFailed;
            demoPlayer.MediaEnded += demoPlayer_MediaEnded;
            demoPlayer.MediaOpened += demoPlayer_MediaOpened;
        }

        protected override void OnInitialized(EventArgs e)
        {
            Initialize();

            base.OnInitialized(e);

            #region 工具条新
            // This constructor overload starts the timer at once. Its tick hides the toolbar only
            // while playing, and ShowToolbar restarts it, so during playback the toolbar hides 2 s
            // after the last mouse move or key.
            _toolbarTimer = new System.Windows.Threading.DispatcherTimer(
                TimeSpan.FromSeconds(2),
                DispatcherPriority.Input,
                OnToolbarTimerTick,
                Dispatcher);

            Storyboard hideStoryboard = this.Resources["HideToolbarStoryboard"] as Storyboard;
            hideStoryboard.Begin(); hideStoryboard.Stop();
            Storyboard showStoryboard = this.Resources["ShowToolbarStoryboard"] as Storyboard;
            showStoryboard.Begin(); showStoryboard.Stop();

            _playUpdatTimer = new DispatcherTimer();
            _playUpdatTimer.Interval = TimeSpan.FromMilliseconds(500);
            _playUpdatTimer.Tick += new EventHandler(_playUpdatTimer_Tick);

            // Not started here; each manual on/off click restarts it, and its single tick sets the
            // mode back to Auto.
            _switchToAutoModeTimer = new DispatcherTimer();
            _switchToAutoModeTimer.Interval = TimeSpan.FromSeconds(20);
            _switchToAutoModeTimer.Tick += new EventHandler(_switchToAutoModeTimer_Tick);
            // After this subscription, every IsPlaying assignment in the media methods also starts
            // or stops the 500 ms position poll.
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;

            #endregion
        }

        void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsPlaying")
            {
                if (_viewModel.IsPlaying)
                    _playUpdatTimer.Start();
                else
                    _playUpdatTimer.Stop();
            }
        }
        /// <summary>
        /// Initializes the state of the window and its controls. On a reconnect the state captured
        /// at startup is kept, so closing restores it and not what the demo set.
        /// </summary>
        void Initialize(bool reconnect = false)
        {
            _api = FentetiaGateway.Instance.DAXMgr;

            // Start listening to API events to take care of dolby api server crashes
            FentetiaGateway.Instance.APIServiceExited += new Action(Instance_APIServiceExited);

            if (!reconnect)
            {
                ShieldAction(() => enabledStateAtStartup = _api.FentetiaEnable);
                ShieldAction(() => profileActiveAtStartup = _api.ActiveProfile);
            }

          
            ShieldAction(() => _viewModel.IsDolbyOn = _api.FentetiaEnable);

        }


        void Instance_APIServiceExited()
        {
            Initialize(true);
        }


        void _MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Selects the first item, or null when the list is empty, and goes straight to the
            // play panel.
            _viewModel.CurPlayItem = _viewModel.AllMediaItems.FirstOrDefault();
            NavigateToPlay();
        }
        void demoPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            _viewModel.Duration = demoPlayer.NaturalDuration.TimeSpan;
           
            _viewModel.CurPosition = demoPlayer.Position;

            // Runs each time a new source opens, including after Prev and Next. The item's Profile
            // name is mapped by ProfileValue to a LocalProfile number ("Movie" gives 3) and made
            // active, then the effect is switched on, so every clip starts with it enabled in
            // either mode.
            ShieldAction(() => { _api.ActiveProfile = _viewModel.CurPlayItem.ProfileValue; });

            _viewModel.IsDolbyOn = true;
            ShieldAction(() => _api.FentetiaEnable = true);

        }

        void demoPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stopping rewinds to the start and shows the toolbar; playing again loops the clip.
            StopMedia();
            PlayMedia();
        }

        void demoPlayer_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            _viewModel.IsPlaying = false;

            // Only an outdated player version is handled; any other failure just clears IsPlaying.
            if (e.ErrorException != null && e.ErrorException is System.Windows.Media.InvalidWmpVersionException && !isShowingMessageBox)
            {
                // MessageBox uses a modal loop which in combination with MediaElement.MediaFailed may cause reentrancy
                // issues if we do not check for isShowingMessageBox
                string messageBoxText = string.Format(CultureInfo.CurrentCulture, MultiLangs.IDS_ERROR_05, "Dolby Audio");
                MessageBoxResult messageBoxResult = ShowMessageBox(messageBoxText, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                // Choosing OK opens the player download page; the program exits with code 5 either
                // way.
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    System.Diagnostics.Process.Start(WindowsMediaPlayerDownloadPage);
                }
                Shutdown(5);

                e.Handled = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Moving over the effect state images does not bring the toolbar back.
            if (!DolbyStateImages.IsMouseOver)
                ShowToolbar();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Any click that is not directly on the mode menu closes it.
            if (!ModeSelectMenu.IsMouseDirectlyOver)
                ModeSelectMenu.Visibility = Visibility.Collapsed;
        }
        void OnToolbarTimerTick(object sender, EventArgs e)
        {
            if (_viewModel.IsPlaying)
            {
                HideToolbar();
            }
        }
        void ShowToolbar()
        {
            _toolbarTimer.Stop();
            Storyboard hideStoryboard = this.Resources["HideToolbarStoryboard"] as Storyboard;
            hideStoryboard.Stop();
            Storyboard showStoryboard = this.Resources["ShowToolbarStoryboard"] as Storyboard;
            // An active show animation is not restarted, so repeated mouse moves do not replay it;
            // restarting the timer resets the 2 s countdown.
            if (showStoryboard.GetCurrentState() != ClockState.Active)
            {
                showStoryboard.Begin();
            }
            _toolbarTimer.Start();
        }
        void HideToolbar()
        {
            _toolbarTimer.Stop();
            Storyboard showStoryboard = this.Resources["ShowToolbarStoryboard"] as Storyboard;
            showStoryboard.Stop();

            Storyboard hideStoryboard = this.Resources["HideToolbarStoryboard"] as Storyboard;
            hideStoryboard.Begin();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            switch (e.Key)
            {
                // Escape quits; L and Space are taken without effect, and every other key shows
                // the toolbar.
                case Key.Escape:
                    Quit();
                    break;
                case Key.L:
                    break;
                case Key.Space:                    
                    break;
                default:
                    ShowToolbar();
                    break;
            }
        }
        void Quit()
        {            
            StopMedia();
            Close();
        }
        #region Media function Zone
        private void LoadMedia()
        {
            if (_viewModel.CurPlayItem == null || !_viewModel.CurPlayItem.IsMediaFileExist)
                return;

            demoPlayer.Source = new Uri(_viewModel.CurPlayItem.MediaFileFullPath);
        }
        private void PlayMedia()
        {
            demoPlayer.Play();
            _viewModel.IsPlaying = true;
        }
        private void PauseMedia()
        {
            demoPlayer.Pause();
            _viewModel.IsPlaying = false;
        }
        private void StopMedia()
        {
            demoPlayer.Stop();
            _viewModel.IsPlaying = false;
            // After Stop the player is back at the start, so reading Position here resets the
            // shown time and bar.
            _viewModel.CurPosition = demoPlayer.Position;
            ShowToolbar();
        }

        void _playUpdatTimer_Tick(object sender, EventArgs e)
        {
            // A tick still queued after the timer stopped, or one arriving during a slider drag,
            // must not overwrite the position.
            if (!_playUpdatTimer.IsEnabled || PlaySlider.IsMouseCaptured)
                return;

            _viewModel.CurPosition = demoPlayer.Position;
            // In Auto mode the effect flips whenever the position reaches a multiple of 10 s;
            // TotalSeconds > 1 skips the start, where Seconds is also 0. Example: a poll at 20.3 s
            // toggles and sets switchDiscard to 1, the poll at 20.8 s falls through and resets it,
            // and 21.3 s does not match. Seconds is the 0–59 component, so 70 s also matches.
            if (_viewModel.IsAutoMode && _viewModel.CurPosition.TotalSeconds > 1)
            {
                if (_viewModel.CurPosition.Seconds % 10 == 0 && switchDiscard == 0)
                {
                    _viewModel.IsDolbyOn = !_viewModel.IsDolbyOn;
                    ShieldAction(() => _api.FentetiaEnable = _viewModel.IsDolbyOn);
                    switchDiscard++;
                    return;
                }
            }
            switchDiscard = 0;
        }
        #endregion
        private void btnItem_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            _viewModel.CurPlayItem = (MediaItemInfo)btn.Content;
            NavigateToPlay();
        }

        private void NavigateToPlay()
        {
            ContentPanel.Visibility = Visibility.Hidden;
            PlayPanel.Visibility = Visibility.Visible;
            LoadMedia();
            PlayMedia();
        }
        private void NavigateToContentList()
        {
            PlayPanel.Visibility = Visibility.Hidden;
            ContentPanel.Visibility = Visibility.Visible;
            StopMedia();
        }
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            StopMedia();
            NavigateToContentList();
        }
        void _switchToAutoModeTimer_Tick(object sender, EventArgs e)
        {
            // Returns to timed switching 20 s after the last manual click, then stops, so it fires
            // once per series of clicks.
            _viewModel.CurModeStr = "Auto";
            _switchToAutoModeTimer.Stop();
        }
        private void auto_off_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking an effect image in Auto mode switches to Manual and applies the opposite
            // state through the manual handler, which also starts the revert timer; the off image
            // turns the effect on.
            _viewModel.CurModeStr = "Manual";
            manual_off_MouseDown(null, null);
        }
        private void auto_on_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _viewModel.CurModeStr = "Manual";
            manual_on_MouseDown(null, null);
        }
        private void manual_off_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _viewModel.IsDolbyOn = true;
            ShieldAction(() => _api.FentetiaEnable = true);
            _switchToAutoModeTimer.Stop();
            // Stop followed by Start restarts the 20 s countdown from this click.
            _switchToAutoModeTimer.Start();
        }
        private void manual_on_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _viewModel.IsDolbyOn = false;
            ShieldAction(() => _api.FentetiaEnable = false);
            _switchToAutoModeTimer.Stop();
            _switchToAutoModeTimer.Start();
        }
        private void btnSelectMode_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The button's text becomes the mode, and only exact "Auto" counts as auto. Choosing a
            // mode here does not start the revert timer.
            _viewModel.CurModeStr = btn.Content.ToString();
            ModeSelectMenu.Visibility = Visibility.Collapsed;
        }

        private void btnModeMenu_Click(object sender, RoutedEventArgs e)
        {
            if (ModeSelectMenu.Visibility == Visibility.Visible)
                ModeSelectMenu.Visibility = Visibility.Collapsed;
            else
                ModeSelectMenu.Visibility = Visibility.Visible;
        }

        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            PlayMedia();
        }

        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            PauseMedia();
        }


        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            // The clip is stopped first, so at the first item, or when no item has the previous
            // Index, playback stays stopped at the start of the current clip. Items are found by
            // their Index value, not by list position.
            StopMedia();
            int curIndex = _viewModel.CurPlayItem.Index;
            if (curIndex == 1)
            {
                return;
            }
            MediaItemInfo prevItem = _viewModel.AllMediaItems.FirstOrDefault(t => t.Index == curIndex - 1);
            if (prevItem == null)
            {
                return;
            }
            _viewModel.CurPlayItem = prevItem;
            LoadMedia();
            PlayMedia();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            StopMedia();
            int curIndex = _viewModel.CurPlayItem.Index;
            // 8 is the highest Index stepped to; at 8, or with no item at the next Index, the
            // current clip stays stopped.
            if (curIndex == 8)
            {
                return;
            }
            MediaItemInfo nextItem = _viewModel.AllMediaItems.FirstOrDefault(t => t.Index == curIndex + 1);
            if (nextItem == null)
            {
                return;
            }
            _viewModel.CurPlayItem = nextItem;
            LoadMedia();
            PlayMedia();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (_api != null)
            {
                // The as cast gives null when the API object is not IDisposable, which using
                // accepts; otherwise it is disposed after the restore.
                using (_api as IDisposable)
                {
                    try
                    {
                        // The startup profile and enabled state are written back; any failure is
                        // swallowed so closing carries on.
                        _api.ActiveProfile = profileActiveAtStartup;
                        _api.FentetiaEnable = enabledStateAtStartup;
                    }
                    catch /* ignored */
                    {
                    }
                }

                _api = null;
            }

            this.Shutdown(0);
        }
        void OnExitButtonClick(object sender, RoutedEventArgs e)
        {
            this.Quit();
        }
        /// <summary>
        /// Only COMException is caught; it shows an error box and requests shutdown with code 2.
        /// Control still returns to the caller, and other exceptions propagate.
        /// </summary>
        void ShieldAction(Action action)
        {
            try
            {
                action();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                ShowMessageBox(MultiLangs.IDS_LOWLEVEL_EXCEPTION_MSG, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(2);
            }
        }

        void Shutdown(int exitCode)
        {
            // Acts once. A 0 exit code is refused while a message box is open, but nonzero codes
            // such as 2 and 5 from the error paths still go through.
            if (!this.isShuttingDown && (!this.isShowingMessageBox || exitCode != 0))
            {
                this.isShuttingDown = true;
                System.Windows.Application app = System.Windows.Application.Current;
                if (app != null)
                {
                    app.Shutdown(exitCode);
                }
            }
        }
        bool isShowingMessageBox;
        MessageBoxResult ShowMessageBox(string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            // Topmost is dropped so the box can appear above this window, and restored afterwards.
            // The box is owned by a zero-size, borderless window kept off the taskbar, and
            // isShowingMessageBox marks the modal span for MediaFailed and Shutdown.
            this.Topmost = false;

            this.isShowingMessageBox = true;
            Window dummyWindow = new Window() { Width = 0, Height = 0, ShowInTaskbar = false, WindowStyle = WindowStyle.None, Focusable = false, ResizeMode = ResizeMode.NoResize };
            dummyWindow.Show();
            MessageBoxResult result = MessageBox.Show(dummyWindow, messageBoxText, ProductName, button, icon);
            dummyWindow.Close();
            this.isShowingMessageBox = false;

            this.Topmost = true;

            return result;
        }


        #region 滑块处理

        private void PlaySlider_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capture can fail; only when it succeeds is polling stopped, so the timer does not
            // overwrite the dragged position.
            PlaySlider.CaptureMouse();
            if (PlaySlider.IsMouseCaptured)
            {
                _playUpdatTimer.Stop();   
                MousePosToMediaPos(e);
            }
        }
        private void PlaySlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (PlaySlider.IsMouseCaptured)
            {                
                PlaySlider.ReleaseMouseCapture();
                MousePosToMediaPos(e);
                // Pressing and dragging change only the view model; the player seeks here on
                // release, and polling resumes only if a clip is still playing.
                demoPlayer.Position = _viewModel.CurPosition;
                if(_viewModel.IsPlaying)
                    _playUpdatTimer.Start();                
            }
        }

        private void PlaySlider_MouseMove(object sender, MouseEventArgs e)
        {
            if (PlaySlider.IsMouseCaptured)
            {
                MousePosToMediaPos(e);
            }
        }
        
        private void MousePosToMediaPos(MouseEventArgs e)
        {
            Point point = e.GetPosition(SliderTrack);
            // X is clamped to the track and then scaled by the length: on a 400-wide track, X 100
            // in a 68 s clip gives 17 s, and X -20 gives 0.
            double curX = Math.Max(0, Math.Min(point.X, SliderTrack.ActualWidth));
            double curSec = _viewModel.DurationSecs * curX / SliderTrack.ActualWidth;
            _viewModel.CurPosition = TimeSpan.FromSeconds(curSec);            
        }

        #endregion




    }

}
