// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer), which does
// not exist here. It is a renderer and is not rebuilt: this control keeps the current playlist and
// media, the play state and a position clock, opens the next item at the end of one (loop and
// shuffle as set), and raises the control's events on the UI thread. It shows no picture (a black
// area) and plays no sound. Mouse input on it raises the control's own mouse events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    /// <summary>The event arguments carry only the fields that the player reads.</summary>
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
    }

    public class _WMPOCXEvents_OpenStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_OpenStateChangeEvent(int newState) { this.newState = newState; }
    }

    public class _WMPOCXEvents_WarningEvent
    {
        public string description;
        public _WMPOCXEvents_WarningEvent(string description) { this.description = description; }
    }

    public class _WMPOCXEvents_MouseDownEvent
    {
        public short nButton;
        /// <summary>
        /// Only the button is carried here. The real control's MouseDown event also carries
        /// nShiftState, fX and fY.
        /// </summary>
        public _WMPOCXEvents_MouseDownEvent(short nButton) { this.nButton = nButton; }
    }

    public class _WMPOCXEvents_MouseUpEvent
    {
        public short nButton;
        public int fX;
        public int fY;
        public _WMPOCXEvents_MouseUpEvent(short nButton, int fX, int fY)
        {
            this.nButton = nButton; this.fX = fX; this.fY = fY;
        }
    }

    public class _WMPOCXEvents_MouseMoveEvent
    {
    }

    public class _WMPOCXEvents_DoubleClickEvent
    {
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
    public delegate void _WMPOCXEvents_OpenStateChangeEventHandler(object sender, _WMPOCXEvents_OpenStateChangeEvent e);
    public delegate void _WMPOCXEvents_WarningEventHandler(object sender, _WMPOCXEvents_WarningEvent e);
    public delegate void _WMPOCXEvents_MouseDownEventHandler(object sender, _WMPOCXEvents_MouseDownEvent e);
    public delegate void _WMPOCXEvents_MouseUpEventHandler(object sender, _WMPOCXEvents_MouseUpEvent e);
    public delegate void _WMPOCXEvents_MouseMoveEventHandler(object sender, _WMPOCXEvents_MouseMoveEvent e);
    public delegate void _WMPOCXEvents_DoubleClickEventHandler(object sender, _WMPOCXEvents_DoubleClickEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        /// <summary>Open states that the player reacts to.</summary>
        private const int PLAYLIST_OPEN_NO_MEDIA = 7;
        private const int MEDIA_OPEN = 13;

        private IWMPPlaylist _playlist;
        private IWMPMedia _currentMedia;
        private WMPPlayState _playState = WMPPlayState.wmppsUndefined;
        private double _positionBase;
        private DateTime _playStart;
        private readonly Settings _settings;
        private readonly Controls _controls;
        private readonly Timer _clock = new Timer();
        private readonly Random _random = new Random();

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_OpenStateChangeEventHandler OpenStateChange;
        /// <summary>
        /// Nothing in this stub raises Warning, whereas the real control raises it when it reports
        /// a warning.
        /// </summary>
        public event _WMPOCXEvents_WarningEventHandler Warning;
        public event _WMPOCXEvents_MouseDownEventHandler MouseDownEvent;
        public event _WMPOCXEvents_MouseUpEventHandler MouseUpEvent;
        public event _WMPOCXEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _WMPOCXEvents_DoubleClickEventHandler DoubleClickEvent;

        public AxWindowsMediaPlayer()
        {
            _settings = new Settings(this);
            _controls = new Controls(this);
            _playlist = new Playlist();
            this.BackColor = Color.Black;
            _clock.Interval = 100;
            _clock.Tick += delegate { CheckEnd(); };
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The control's saved state; this stand-in keeps none.</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// URL can only be set here, unlike the real control, where it can also be read back.
        /// </summary>
        public string URL
        {
            set { ReplacePlaylist(Playlist.Load(value)); }
        }

        public WMPPlayState playState
        {
            get { return _playState; }
        }

        public IWMPMedia currentMedia
        {
            get { return _currentMedia; }
        }

        public IWMPPlaylist currentPlaylist
        {
            get { return _playlist; }
            set { ReplacePlaylist(value); }
        }

        public Settings settings
        {
            get { return _settings; }
        }

        public Controls Ctlcontrols
        {
            get { return _controls; }
        }

        public PlaylistCollection playlistCollection
        {
            get { return new PlaylistCollection(); }
        }

        public IWMPCdromCollection cdromCollection
        {
            get { return new CdromCollection(); }
        }

        public Dvd dvd
        {
            get { return new Dvd(); }
        }

        public IWMPMedia newMedia(string url)
        {
            return new Media(url);
        }

        public IWMPPlaylist newPlaylist(string name, string url)
        {
            return Playlist.Load(url);
        }

        public void close()
        {
            SetState(WMPPlayState.wmppsStopped);
            _currentMedia = null;
            _positionBase = 0;
        }

        #region playback, called by Settings and Controls
        internal double Position
        {
            get
            {
                double position = _positionBase;
                if (_playState == WMPPlayState.wmppsPlaying)
                {
                    position += (DateTime.Now - _playStart).TotalSeconds * _settings.rate;
                }
                double duration = _currentMedia == null ? 0 : _currentMedia.duration;
                return Math.Max(0, Math.Min(position, duration));
            }
            set
            {
                _positionBase = value;
                _playStart = DateTime.Now;
                _positionBase = Position;
            }
        }

        /// <summary>A new rate counts from now.</summary>
        internal void RestartClock()
        {
            _positionBase = Position;
            _playStart = DateTime.Now;
        }

        internal void Play()
        {
            if (_playState == WMPPlayState.wmppsPaused && _currentMedia != null)
            {
                _playStart = DateTime.Now;
                SetState(WMPPlayState.wmppsPlaying);
            }
            else if (_currentMedia != null && _playlist.count > 0 && IndexOfCurrent() >= 0)
            {
                Open(_currentMedia);
            }
            else if (_playlist.count > 0)
            {
                Open(_playlist[0]);
            }
        }

        internal void Pause()
        {
            if (_playState == WMPPlayState.wmppsPlaying)
            {
                _positionBase = Position;
                SetState(WMPPlayState.wmppsPaused);
            }
        }

        internal void Stop()
        {
            _positionBase = 0;
            SetState(WMPPlayState.wmppsStopped);
        }

        internal void Next()
        {
            if (_playlist.count > 0)
            {
                int index = _settings.getMode("shuffle") ? _random.Next(_playlist.count) : (IndexOfCurrent() + 1) % _playlist.count;
                Open(_playlist[index]);
            }
        }

        internal void Previous()
        {
            if (_playlist.count > 0)
            {
                int index = IndexOfCurrent() - 1;
                Open(_playlist[index < 0 ? _playlist.count - 1 : index]);
            }
        }

        /// <summary>Makes the item current, starts it from 0 and raises OpenStateChange 13.</summary>
        internal void Open(IWMPMedia media)
        {
            _currentMedia = media;
            _positionBase = 0;
            _playStart = DateTime.Now;
            SetState(WMPPlayState.wmppsPlaying);
            RaiseOpenState(MEDIA_OPEN);
        }
        #endregion

        private int IndexOfCurrent()
        {
            for (int i = 0; i < _playlist.count; i++)
            {
                if (ReferenceEquals(_playlist[i], _currentMedia))
                {
                    return i;
                }
            }
            return -1;
        }

        private void ReplacePlaylist(IWMPPlaylist list)
        {
            _playlist = list;
            RaiseOpenState(PLAYLIST_OPEN_NO_MEDIA);
            if (list.count == 0)
            {
                close();
            }
            else if (_settings.autoStart)
            {
                Open(list[0]);
            }
        }

        /// <summary>At the end of an item the next one opens (loop and shuffle as set), or playback stops.</summary>
        private void CheckEnd()
        {
            if (_playState != WMPPlayState.wmppsPlaying || _currentMedia == null
                || _currentMedia.duration <= 0 || Position < _currentMedia.duration)
            {
                return;
            }
            SetState(WMPPlayState.wmppsMediaEnded);
            int index = IndexOfCurrent();
            if (_settings.getMode("shuffle") && _playlist.count > 0)
            {
                Open(_playlist[_random.Next(_playlist.count)]);
            }
            else if (index >= 0 && index + 1 < _playlist.count)
            {
                Open(_playlist[index + 1]);
            }
            else if (_settings.getMode("loop") && _playlist.count > 0)
            {
                Open(_playlist[0]);
            }
            else
            {
                Stop();
            }
        }

        private void SetState(WMPPlayState state)
        {
            if (_playState == state)
            {
                return;
            }
            _playState = state;
            if (state == WMPPlayState.wmppsPlaying)
            {
                RunOnUiThread(delegate { _clock.Start(); });
            }
            Raise(delegate
            {
                // The argument carries no newState, unlike the real control's PlayStateChange
                // event, so the new state can only be read from playState.
                if (PlayStateChange != null) PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent());
            });
        }

        private void RaiseOpenState(int state)
        {
            Raise(delegate
            {
                if (OpenStateChange != null) OpenStateChange(this, new _WMPOCXEvents_OpenStateChangeEvent(state));
            });
        }

        /// <summary>Events are posted to the UI thread, as the real control raises them after the call.</summary>
        private void Raise(MethodInvoker handler)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(handler);
            }
            else
            {
                handler();
            }
        }

        private void RunOnUiThread(MethodInvoker action)
        {
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        #region mouse: the control's own events
        private static short Button(MouseButtons button)
        {
            return (short)((button & MouseButtons.Left) != 0 ? 1 : (button & MouseButtons.Right) != 0 ? 2 : (button & MouseButtons.Middle) != 0 ? 4 : 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MouseDownEvent != null) MouseDownEvent(this, new _WMPOCXEvents_MouseDownEvent(Button(e.Button)));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (MouseUpEvent != null) MouseUpEvent(this, new _WMPOCXEvents_MouseUpEvent(Button(e.Button), e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null) MouseMoveEvent(this, new _WMPOCXEvents_MouseMoveEvent());
        }

        /// <summary>The real control keeps its right clicks: no WM_CONTEXTMENU goes on to the form.</summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x7B) return;
            base.WndProc(ref m);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (DoubleClickEvent != null) DoubleClickEvent(this, new _WMPOCXEvents_DoubleClickEvent());
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _clock.Dispose();
            }
            base.Dispose(disposing);
        }

        public class Settings
        {
            private readonly AxWindowsMediaPlayer _player;
            private readonly System.Collections.Hashtable _modes = new System.Collections.Hashtable();
            private int _volume = 50;
            private double _rate = 1.0;

            internal Settings(AxWindowsMediaPlayer player)
            {
                _player = player;
                autoStart = true;
            }

            public bool autoStart { get; set; }

            public bool mute { get; set; }

            public int volume
            {
                get { return _volume; }
                set { _volume = Math.Max(0, Math.Min(100, value)); }
            }

            public double rate
            {
                get { return _rate; }
                set { _player.RestartClock(); _rate = value; }
            }

            public void setMode(string mode, bool value)
            {
                _modes[mode] = value;
            }

            internal bool getMode(string mode)
            {
                return _modes.Contains(mode) && (bool)_modes[mode];
            }
        }

        public class Controls
        {
            private readonly AxWindowsMediaPlayer _player;

            internal Controls(AxWindowsMediaPlayer player)
            {
                _player = player;
            }

            public double currentPosition
            {
                get { return _player.Position; }
                set { _player.Position = value; }
            }

            public void play() { _player.Play(); }
            public void pause() { _player.Pause(); }
            public void stop() { _player.Stop(); }
            public void next() { _player.Next(); }
            public void previous() { _player.Previous(); }
            public void playItem(IWMPMedia media) { _player.Open(media); }
        }

        public class PlaylistCollection
        {
            public IWMPPlaylist newPlaylist(string name)
            {
                return new Playlist();
            }

            /// <summary>
            /// This does nothing in this stub. In the real control, remove deletes the playlist
            /// from the library.
            /// </summary>
            public void remove(IWMPPlaylist playlist)
            {
            }
        }

        public class Dvd
        {
            /// <summary>
            /// Both menu calls are empty here. The real control navigates to the DVD's top menu and
            /// title menu.
            /// </summary>
            public void topMenu() { }
            public void titleMenu() { }
        }
    }
}
