/*
 * Holds the result of one MasterAudio PlaySound call so that the sound can be stopped later.
 */
using DarkTonic.MasterAudio;

namespace Taldaza.Unity.Services.Audio.MasterAudio
{
    public class MasterAudioSoundClip : ISoundClip
    {
        private PlaySoundResult _playSoundResult;

        public MasterAudioSoundClip(PlaySoundResult playSoundResult)
        {
            _playSoundResult = playSoundResult;
        }

        public void Stop()
        {
            // With a null result Stop does nothing; otherwise it stops the variation that played
            // the sound.
            if (_playSoundResult != null) _playSoundResult.ActingVariation.Stop(true);
        }
    }
}
