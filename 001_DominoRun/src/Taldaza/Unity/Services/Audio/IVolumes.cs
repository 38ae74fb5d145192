namespace Taldaza.Unity.Services.Audio
{
    /// <summary>
    /// The volume controlling interface
    /// </summary>
    public interface IVolumes
    {
        #region // Properties

        /// <summary>
        /// Gets or sets the master volume
        /// </summary>
        int MasterVolume { get; set; }

        /// <summary>
        /// Gets or sets the music volume
        /// </summary>
        int MusicVolume { get; set; }

        /// <summary>
        /// Gets or sets the sound volume
        /// </summary>
        int SoundVolume { get; set; }

        /// <summary>
        /// Gets or sets the ambience volume
        /// </summary>
        int AmbienceVolume { get; set; }

        /// <summary>
        /// Gets or sets the voice volume
        /// </summary>
        int VoiceVolume { get; set; }

        /// <summary>
        /// Gets or sets the gui volume
        /// </summary>
        int GuiVolume { get; set; }

        #endregion // Properties

        /// <summary>
        /// Convenience method to set the volume for the given group
        /// </summary>
        /// <param name="name">Name of the mix group</param>
        /// <param name="volume">Volume to set</param>
        void SetVolume(string name, float volume);
    }
}
