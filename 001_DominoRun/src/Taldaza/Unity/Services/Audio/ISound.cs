namespace Taldaza.Unity.Services.Audio
{
    /// <summary>
    /// The sound effect controlling inteface
    /// </summary>
    public interface ISound
    {
        /// <summary>
        /// Play a sound effect without stopping it later
        /// </summary>
        /// <param name="name">The name of the sound effect to play</param>
        void PlayAndForget(string name);

        /// <summary>
        /// Play a sound, stop is later possible through the ISoundClip interface
        /// </summary>
        /// <param name="name">The name of the sound effect to play</param>
        /// <returns>Interface providing stop functionality</returns>
        ISoundClip Play(string name);
    }
}
