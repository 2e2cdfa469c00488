/*
 * Holds the state the main window binds to: the media list, the chosen item, the mode text, the
 * effect flag, playback state, and the position and length of the current clip. Each setter raises
 * PropertyChanged for its own name and for the derived properties computed from it, so the time
 * labels, second counts and bar width refresh together. The window writes these values from its
 * player events and timers, and it listens for IsPlaying to start or stop its position polling.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace ZentaTor
{
    public class MainWinViewModel:INotifyPropertyChanged
    {
        #region INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot leave it null. Setters call this without comparing old and new
        /// values, so assigning the same value still notifies.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Model Zone
        private MediaItemInfo _curPlayItem;
        /// <summary>
        /// Returns the loaded list itself, not a copy, and raises no change notification; _items is
        /// assigned only in the constructor.
        /// </summary>
        public System.Collections.Generic.List<MediaItemInfo> AllMediaItems
        {
            get{
                return _items.ItemsGroup;
            }
        }


        public MediaItemInfo CurPlayItem
        {
            get { return _curPlayItem; }
            set {
                _curPlayItem = value;
                OnPropertyChanged("CurPlayItem");
            }
        }

        /// <summary>
        /// Starts as "Auto", so the window begins in timed switching mode; IsAutoMode tests this
        /// exact, case-sensitive text.
        /// </summary>
        string _curModeStr ="Auto";
        public string CurModeStr
        {
            get { return _curModeStr; }
            set {
                _curModeStr = value;
                OnPropertyChanged("CurModeStr");
                OnPropertyChanged("IsAutoMode");
            }
        }

        public bool IsAutoMode
        {
            get { return CurModeStr == "Auto"; }
        }
        private bool _isDolbyOn;
        public bool IsDolbyOn
        {
            get { return _isDolbyOn; }
            set { _isDolbyOn = value;
            OnPropertyChanged("IsDolbyOn");
            }
        }


        private bool _isPlaying;
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { _isPlaying = value;
            OnPropertyChanged("IsPlaying");
            }
        }


        private TimeSpan _curPosition;
        public TimeSpan CurPosition
        {
            get { return _curPosition; }
            set {
                _curPosition = value;
                OnPropertyChanged("CurPosition");
                OnPropertyChanged("DispPosition");
                OnPropertyChanged("PositionSecs");
                OnPropertyChanged("PositionWidth");
            }
        }

        public string DispPosition
        {
            // Only minutes and seconds are formatted, so 68 s shows as 01:08.
            get { return CurPosition.ToString(@"mm\:ss"); }
        }

        public double PositionSecs
        {
            get { return CurPosition.TotalSeconds; }
        }

        /// <summary>
        /// Width of the filled part of the seek bar, scaled from the track's current width: a
        /// 400-wide track at 30 s of 120 s gives 100. It is 0 until a duration is known. It
        /// refreshes only when CurPosition or Duration raise it, because a change in the track
        /// width raises nothing here.
        /// </summary>
        public double PositionWidth
        {
            get {
                if (_thisWnd == null || this.DurationSecs == 0) return 0;
                double maxWidth = _thisWnd.SliderTrack.ActualWidth;
                return maxWidth * this.PositionSecs / this.DurationSecs;
            }
        }

        private TimeSpan _duration;
        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value;
            OnPropertyChanged("Duration");
            OnPropertyChanged("DispDuration");
            OnPropertyChanged("DurationSecs");
            OnPropertyChanged("PositionWidth");
            }
        }

        public string DispDuration
        {
            get { return Duration.ToString(@"mm\:ss"); }
        }
        public double DurationSecs
        {
            get { return Duration.TotalSeconds; }
        }

        #endregion

        MediaItems _items;
        MainWindow _thisWnd;

        public MainWinViewModel(MainWindow wnd)
        {
            _thisWnd = wnd;
            Initialize();
        }

        /// <summary>
        /// A failure to build the list is raised with its cause, so it is not mistaken for a later
        /// null reference.
        /// </summary>
        private void Initialize()
        {
            try
            {
                _items = MediaItems.LoadInStoreDemoContent();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Loading the demo content failed.", ex);
            }
        }

    }
}
