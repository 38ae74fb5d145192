namespace Taldaza.Unity.Services.Audio
{
    /// <summary>
    /// State of the music component
    /// </summary>
    public enum MusicState
    {
        /// <summary>
        /// Music is stopped
        /// </summary>
        IsStopped,

        /// <summary>
        /// Music is paused
        /// </summary>
        IsPaused,

        /// <summary>
        /// Music is currently playing
        /// </summary>
        IsPlaying
    }

    /// <summary>
    /// The music controlling interface
    /// </summary>
    public interface IMusic
    {
        /// <summary>
        /// Gets the current state of the music components state machine
        /// </summary>
        MusicState State { get; }

        /// <summary>
        /// Gets a value whether music is currently playing
        /// </summary>
        bool IsPlaying { get; }

        /// <summary>
        /// Gets the name of the current music
        /// </summary>
        string Current { get; }

        /// <summary>
        /// Pause the currently playing music
        /// </summary>
        void Pause();

        /// <summary>
        /// Set and pause the given music
        /// </summary>
        /// <param name="name">The name of the music to pause</param>
        void Pause(string name);

        /// <summary>
        /// Resume the currently paused music
        /// </summary>
        void Resume();

        /// <summary>
        /// Set and resume the given music
        /// </summary>
        /// <param name="name">The name of the music to resume</param>
        void Resume(string name);

        /// <summary>
        /// Start the currently set music
        /// </summary>
        void Start();

        /// <summary>
        /// Set and start the given music
        /// </summary>
        /// <param name="name">The name of the music to play</param>
        void Start(string name);

        /// <summary>
        /// Sets the music with the given name
        /// </summary>
        /// <param name="name"></param>
        void Set(string name);

        /// <summary>
        /// Stop the currently playing music
        /// </summary>
        void Stop();

        /// <summary>
        /// Set and stop the given music
        /// </summary>
        /// <param name="name">The name of the music to stop</param>
        void Stop(string name);
    }
}
