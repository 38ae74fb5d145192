namespace Taldaza.Unity.Services.Audio
{
    using UnityEngine.Audio;
    using UnityEngine;

    public abstract class BaseAudioService : IAudioService
    {
        #region Constructors

        protected BaseAudioService()
        {
        }

        #endregion Constructors

        #region Properties

        public IMusic Music { get; protected set; }
        public ISound Sound { get; protected set; }
        public IVolumes Volumes { get; protected set; }
        public AudioMixer AudioMixer { get; protected set; }

        #endregion Properties

        #region Methods

        public void LoadAudioMixer( string audioMixerPath )
        {
            AudioMixer = Resources.Load<AudioMixer>( audioMixerPath );
        }

        /// <summary>
        /// Handles the Start event of the service to perform one-off Start based tasks.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Handles the Update event of the service to perform continuous per-frame based tasks.
        /// </summary>
        /// <param name="deltaTime">The delta time.</param>
        public virtual void Update( float deltaTime )
        {
        }

        /// <summary>
        /// Handles the FixedUpdate event of the service to perform fixed tick based tasks.
        /// </summary>
        /// <param name="deltaTime">The delta time.</param>
        public void FixedUpdate( float deltaTime )
        {
        }

        /// <summary>
        /// Handles the LateUpdate event of the service to perform continuous late per-frame based tasks.
        /// </summary>
        /// <param name="deltaTime">The delta time.</param>
        public void LateUpdate( float deltaTime )
        {
        }

        #endregion Methods
    }
}
