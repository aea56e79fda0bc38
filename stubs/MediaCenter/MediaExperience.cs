// Stand-in of the Windows Media Center host for running tubeCore here: the media experience and
// its transport, whose play state and position change and notify (no renderer: playing only
// counts the time, up to the media's length as ffprobe reads it).
using System;
using System.Threading;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;

namespace Microsoft.MediaCenter
{
    public enum MediaType
    {
        Video
    }

    public enum PlayState
    {
        Undefined,
        Playing,
        Paused,
        Finished
    }

    public class MediaExperience
    {
        internal MediaExperience()
        {
            Transport = new MediaTransport();
        }

        public MediaTransport Transport { get; private set; }

        public void GoToFullScreen()
        {
            AddInHost.Tell("full screen video");
        }
    }

    /// <summary>
    /// PlayRate 0 stops and closes the media (PlayState Undefined), 1 pauses, 2 or more plays.
    /// While playing, Position grows by a second each second; at the media's end the play state is
    /// Finished, with Position back at zero and PlayRate 0.
    /// </summary>
    public class MediaTransport : IPropertyObject
    {
        private readonly object _lock = new object();
        private readonly Timer _clock;
        private float _playRate;
        private TimeSpan _position;
        private PlayState _playState;
        private string _media;
        private TimeSpan? _length;

        internal MediaTransport()
        {
            _clock = new Timer(state => Tick(), null, 1000, 1000);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public float PlayRate
        {
            get
            {
                return _playRate;
            }

            set
            {
                lock (_lock)
                {
                    if (_playRate == value)
                    {
                        return;
                    }

                    _playRate = value;
                }

                Fire("PlayRate");
                SetPlayState(value <= 0 ? PlayState.Undefined : value < 2 ? PlayState.Paused : PlayState.Playing);
            }
        }

        public TimeSpan Position
        {
            get
            {
                lock (_lock)
                {
                    return _position;
                }
            }

            set
            {
                lock (_lock)
                {
                    _position = value;
                }

                Fire("Position");
            }
        }

        public PlayState PlayState
        {
            get
            {
                lock (_lock)
                {
                    return _playState;
                }
            }
        }

        /// <summary>
        /// Host side: new media plays from the start.
        /// </summary>
        internal void Start(string media)
        {
            lock (_lock)
            {
                _media = media;
                _length = null;
            }

            Position = TimeSpan.Zero;
            PlayRate = 2;
        }

        private void SetPlayState(PlayState state)
        {
            lock (_lock)
            {
                if (_playState == state)
                {
                    return;
                }

                _playState = state;
            }

            Fire("PlayState");
            AddInHost.Tell("play state: " + state);
        }

        private void Tick()
        {
            bool finished;
            lock (_lock)
            {
                if (_playState != PlayState.Playing)
                {
                    return;
                }

                _position += TimeSpan.FromSeconds(1);

                // The length is read again when the position reaches it (or while it is not
                // known): a file being converted still grows.
                if (_length == null || _position >= _length)
                {
                    _length = MediaServer.Ffprobe.Duration(_media);
                }

                finished = _position >= _length;
                if (finished)
                {
                    _position = TimeSpan.Zero;
                    _playRate = 0;
                    _playState = PlayState.Finished;
                }
            }

            Fire("Position");
            if (finished)
            {
                Fire("PlayRate");
                Fire("PlayState");
                AddInHost.Tell("play state: " + PlayState.Finished);
            }
        }

        private void Fire(string property)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, property);
            }
        }
    }
}
