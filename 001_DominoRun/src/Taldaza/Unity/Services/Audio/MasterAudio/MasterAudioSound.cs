/*
 * Plays sound effects through MasterAudio, either fire-and-forget or with a clip handle that can
 * stop the sound later.
 */
using DarkTonic.MasterAudio;

namespace Taldaza.Unity.Services.Audio.MasterAudio
{
    public class MasterAudioSound : ISound
    {      
        public MasterAudioSound()
        {
        }
  
        public void PlayAndForget(string name)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget(name);
        }

        public ISoundClip Play(string name)
        {
            // The result is wrapped even when it is null, because the clip checks for null before
            // stopping.
            PlaySoundResult playSoundResult = DarkTonic.MasterAudio.MasterAudio.PlaySound(name);
            
            return new MasterAudioSoundClip(playSoundResult);
        }
    }
}
