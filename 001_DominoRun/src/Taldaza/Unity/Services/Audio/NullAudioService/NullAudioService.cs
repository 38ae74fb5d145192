/*
 * An audio service whose music, sound and volume parts play nothing. The volumes get this service
 * so they can look up the mixer.
 */
namespace Taldaza.Unity.Services.Audio.NullAudioService
{
    public class NullAudioService : BaseAudioService
    {
        #region Constructors

        public NullAudioService()
        {
            Music = new NullMusic();
            Sound = new NullSound();
            Volumes = new NullVolumes(this);
        }

        #endregion Constructors
    }
}
