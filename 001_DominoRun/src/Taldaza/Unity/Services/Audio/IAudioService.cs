using UnityEngine.Audio;

namespace Taldaza.Unity.Services.Audio
{
    /// <summary>
    /// The AudioService interface
    /// </summary>
    public interface IAudioService : IService
    {
        #region // Methods
        /// <summary>
        /// Loads the AudioMixer settings from the given path. If the path is null or does not exist, the mixer gets reset.
        /// </summary>
        /// <param name="audioMixerPath">The path to the AudioMixer preset</param>
        void LoadAudioMixer(string audioMixerPath);

        #endregion // Methods

        #region // Properties

        /// <summary>
        /// Gets the music controlling part of the service
        /// </summary>
        IMusic Music { get; }

        /// <summary>
        /// Gets the sound effect controlling part of the service
        /// </summary>
        ISound Sound { get; }

        /// <summary>
        /// Gets the volume controlling part of the service
        /// </summary>
        IVolumes Volumes { get; }

        /// <summary>
        /// Gets the AudioMixer used to apply effects and control the volumes
        /// </summary>
        AudioMixer AudioMixer { get; }

        #endregion // Properties
    }
}
