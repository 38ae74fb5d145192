/*
 * Tracks the music state and the current track name without playing any audio.
 */
namespace Taldaza.Unity.Services.Audio.NullAudioService
{
    public class NullMusic : IMusic
    {
        #region Members

        private string _currentName = string.Empty;

        #endregion Members

        #region Constructors

        public NullMusic()
        {
        }

        #endregion Constructors
        
        #region Properties

        public bool IsPlaying { get { return State == MusicState.IsPlaying; } }
        public MusicState State { get; private set; }
        /// <summary>
        /// Starts empty. Only Start(name), Resume(name) and Set change it, and Stop leaves it
        /// unchanged.
        /// </summary>
        public string Current { get { return _currentName; } }

        #endregion Properties

        #region Methods

        public void Pause()
        {
            State = MusicState.IsPaused;
        }

        /// <summary>
        /// The name is ignored. Pause(name) and Stop(name) change the single shared state just like
        /// their parameterless forms.
        /// </summary>
        public void Pause(string name)
        {
            State = MusicState.IsPaused;
        }

        public void Resume()
        {
            State = MusicState.IsPlaying;
        }

        public void Resume(string name)
        {
            State = MusicState.IsPlaying;

            _currentName = name;
        }

        public void Start()
        {
            State = MusicState.IsPlaying;
        }

        public void Start(string name)
        {
            State = MusicState.IsPlaying;

            _currentName = name;
        }

        /// <summary>
        /// Changes the name without touching State.
        /// </summary>
        public void Set(string name)
        {
            _currentName = name;
        }

        public void Stop()
        {
            State = MusicState.IsStopped;
        }

        public void Stop(string name)
        {
            State = MusicState.IsStopped;
        }

        #endregion Methods
    }
}
