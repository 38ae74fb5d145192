/*
 * Builds the audio service on MasterAudio. It loads a mixer from a path, which defaults to
 * "Audio/MainMixer", then creates the music, sound and volume parts.
 */
using DarkTonic.MasterAudio;

namespace Taldaza.Unity.Services.Audio.MasterAudio
{
    public class MasterAudioAudioService : BaseAudioService
    {
        public MasterAudioAudioService() : this("Audio/MainMixer")
        {
        }

        public MasterAudioAudioService(string audioMixerPath)
        {
            LoadAudioMixer(audioMixerPath);

            // Music and volumes receive this service so they can reach the other parts through it;
            // music reads the music volume this way.
            Music = new MasterAudioMusic(this);
            Sound = new MasterAudioSound();
            Volumes = new MasterAudioVolumes(this);
        }
    }
}
