/*
 * Adds no behaviour of its own. All the mixer mapping comes from BaseVolumes, using the given
 * audio service.
 */
namespace Taldaza.Unity.Services.Audio.NullAudioService
{
    public class NullVolumes : BaseVolumes
    {
        #region Constructors

        public NullVolumes(IAudioService audioService)
            : base(audioService)
        {
        }

        #endregion Constructors
    }
}
