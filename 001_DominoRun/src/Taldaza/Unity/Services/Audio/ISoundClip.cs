namespace Taldaza.Unity.Services.Audio
{
    /// <summary>
    /// The interface through which a stopping of a sound effect is possible
    /// </summary>
    public interface ISoundClip
    {
        /// <summary>
        /// Stops a the sound effect it was created for
        /// </summary>
        void Stop();
    }
}
