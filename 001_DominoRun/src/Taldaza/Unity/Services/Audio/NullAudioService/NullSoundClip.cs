/*
 * A sound clip whose Stop does nothing. NullSound.Play returns it, so callers can call Stop
 * without checks.
 */
namespace Taldaza.Unity.Services.Audio.NullAudioService
{

    public class NullSoundClip : ISoundClip
    {
        #region Constructors

        public NullSoundClip()
        {
        }

        #endregion Constructors

        #region Methods

        public void Stop()
        {
        }

        #endregion Methods
    }
}
