/*
 * Maps volume levels from 0 to 100 onto exposed audio mixer parameters in decibels, and back
 * again. SetVolume bends the level along y = 1 - (1 - v)^4 and stores -(1 - y) * 80, so 0 maps to
 * -80 and 100 maps to 0. GetVolume inverts that mapping. Each property reads or writes the
 * parameter of its own name, and MusicVolume also pauses, starts or resumes the music.
 */
namespace Taldaza.Unity.Services.Audio
{
    using UnityEngine;

    public abstract class BaseVolumes : IVolumes
    {
        #region Constructors

        protected BaseVolumes( IAudioService audioService )
        {
            AudioService = audioService;
        }

        #endregion Constructors

        #region Properties

        public IAudioService AudioService { get; protected set; }

        public int MasterVolume
        {
            get
            {
                return GetVolume( "MasterVolume" );

            } set
            {
                SetVolume( "MasterVolume", value );
            }
        }

        public int MusicVolume
        {
            get
            {
                return GetVolume( "MusicVolume" );
            }
            set
            {
                SetVolume( "MusicVolume", value );

                // A level of zero pauses the music. Any other level starts it if it is stopped,
                // resumes it if it is paused, and leaves playing music alone.
                if ( value == 0 )
                {
                    AudioService.Music.Pause();
                }
                else if ( AudioService.Music.State == MusicState.IsStopped )
                {
                    AudioService.Music.Start();
                }
                else if ( AudioService.Music.State == MusicState.IsPaused )
                {
                    AudioService.Music.Resume();
                }
            }
        }

        public int SoundVolume
        {
            get
            {
                return GetVolume( "SoundVolume" );

            } set
            {
                SetVolume( "SoundVolume", value );
            }
        }

        public int AmbienceVolume
        {
            get
            {
                return GetVolume( "AmbienceVolume" );

            } set
            {
                SetVolume( "AmbienceVolume", value );
            }
        }

        public int VoiceVolume
        {
            get
            {
                return GetVolume( "VoiceVolume" );

            } set
            {
                SetVolume( "VoiceVolume", value );
            }
        }

        public int GuiVolume
        {
            get
            {
                return GetVolume( "GuiVolume" );

            } set
            {
                SetVolume( "GuiVolume", value );
            }
        }

        #endregion Properties

        #region Methods

        public int GetVolume( string name )
        {
            // Until a mixer is loaded through LoadAudioMixer, reads return 0 and writes do
            // nothing.
            if ( AudioService.AudioMixer == null )
                return 0;

            // get audio mixer value 
            float audioMixerVolume = 0;
            // A stored -5 dB gives 5/80 = 0.0625, whose fourth root is 0.5, so 100 * (1 - 0.5) =
            // 50, the level that produced -5. A failed GetFloat, such as for a name the mixer does
            // not expose, returns 0.
            if ( AudioService.AudioMixer.GetFloat( name, out audioMixerVolume ) )
            {
                Debug.Log( "Volume: " + name + " - " + audioMixerVolume );
                // invert the formula of SetVolume: x = -((1 - y) * 80), y = 1 - (1 - volume)^4
                return Mathf.RoundToInt( 100.0f * (1.0f - Mathf.Pow( -audioMixerVolume / 80.0f, 0.25f )) );
            }

            return 0;
        }

        /// <summary>
        /// Takes a fraction from 0 to 1, with other values clamped first. For example, 0.5 gives (1
        /// - 0.5)^4 = 0.0625, then y = 0.9375, then -(1 - 0.9375) * 80 = -5 dB.
        /// </summary>
        public void SetVolume( string name, float volume )
        {
            if ( AudioService.AudioMixer == null )
                return;

            // clamp volume 0 - 1.0f
            volume = Mathf.Clamp( volume, 0, 1.0f );

            // apply formula: YA(x,C,F)=1-(1-x)^F
            // http://math.stackexchange.com/questions/384855/how-to-determine-attenuation-follow-the-given-audio-attenuation-curve

            // Y Position
            var y = 1.0f - Mathf.Pow( 1.0f - volume, 4.0f );
            // X Position
            var x = -((1.0f - y) * 80.0f);

            AudioService.AudioMixer.SetFloat( name, x );
        }

        /// <summary>
        /// The property setters pass ints and land here. For example, 150 becomes 1.5, is clamped
        /// to 1.0 and is stored as 0 dB.
        /// </summary>
        public void SetVolume( string name, int volume )
        {
            SetVolume( name, volume / 100.0f );
        }

        #endregion Methods
    }
}
