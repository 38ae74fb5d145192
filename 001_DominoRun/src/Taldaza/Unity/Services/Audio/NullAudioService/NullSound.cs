/*
 * Plays nothing. PlayAndForget does nothing, and Play returns a new NullSoundClip on each call, so
 * callers get a clip they can stop.
 */
namespace Taldaza.Unity.Services.Audio.NullAudioService
{

    public class NullSound : ISound
    {
        #region Constructors

        public NullSound()
        {
        }

        #endregion Constructors

        #region Methods

        public void PlayAndForget(string name)
        {
        }

        public ISoundClip Play(string name)
        {
            return new NullSoundClip();
        }

        #endregion Methods
    }
}
