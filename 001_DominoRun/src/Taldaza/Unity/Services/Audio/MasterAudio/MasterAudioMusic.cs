/*
 * Controls music through MasterAudio's single playlist controller. State maps the controller's
 * playlist state onto MusicState. Pause, resume, start and stop each check IsPlaying first, so a
 * call that would not change the state does nothing. Start only plays when the service's music
 * volume is above zero; otherwise it just switches to the playlist without playing it.
 */
using DarkTonic.MasterAudio;

namespace Taldaza.Unity.Services.Audio.MasterAudio
{
    public class MasterAudioMusic : IMusic
    {
        /// <summary>
        /// Cache for the controller, filled on first access by PlaylistController.
        /// </summary>
        private PlaylistController _playlistController;

        public MasterAudioMusic(IAudioService audioService)
        {
            AudioService = audioService;
        }

        private IAudioService AudioService { get; set; }

        private PlaylistController PlaylistController
        {
            get
            {
                // The controller is looked up on first access and not in the constructor, and it
                // is looked up again on each access while the cache is still null.
                if (_playlistController == null)
                {
                    _playlistController = DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController;
                }

                return _playlistController;
            }
        }

        public MusicState State
        {
            get
            {
                // Crossfading counts as playing, and any state other than Playing, Crossfading or
                // Paused reads as stopped.
                if (PlaylistController.PlaylistState == PlaylistController.PlaylistStates.Playing || PlaylistController.PlaylistState == PlaylistController.PlaylistStates.Crossfading)
                {
                    return MusicState.IsPlaying;
                }
                else if (PlaylistController.PlaylistState == PlaylistController.PlaylistStates.Paused)
                {
                    return MusicState.IsPaused;
                }
                else
                {
                    return MusicState.IsStopped;
                }
            }
        }

        public bool IsPlaying
        {
            get { return State == MusicState.IsPlaying; }
        }

        public string Current
        {
            get { return PlaylistController.PlaylistName; }
        }

        public void Pause()
        {
            // Only acts while playing, so pausing a paused or stopped playlist does nothing.
            if (IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.PausePlaylist();                
            }
        }

        public void Pause(string name)
        {
            if (IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.PausePlaylist(name);             
            }
        }

        public void Resume()
        {
            // Runs whenever the music is not playing, including when stopped, not only when
            // paused.
            if (!IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.ResumePlaylist();
            }
        }

        public void Resume(string name)
        {
            if (!IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.ResumePlaylist(name);

                return;
            }
        }

        public void Start()
        {
            // Starts whatever playlist name the controller currently holds.
            Start(PlaylistController.PlaylistName);
        }

        public void Start(string name)
        {
            if (!IsPlaying)
            {
                // At a music volume of 0 the playlist is only switched through Set, so it becomes
                // current without sounding.
                if (AudioService.Volumes.MusicVolume > 0)
                {
                    DarkTonic.MasterAudio.MasterAudio.StartPlaylist(name);
                } else {
                    Set(name);
                }
            }
        }

        public void Set(string name)
        {
            // Passes the controller's object name and false so the new playlist is selected
            // without playing its first clip.
            DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName(PlaylistController.name, name, false);
        }

        public void Stop()
        {
            // Only acts while playing, so stopping music that is already paused or stopped does
            // nothing.
            if (IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.StopPlaylist();          
            }
        }

        public void Stop(string name)
        {
            if (IsPlaying)
            {
                DarkTonic.MasterAudio.MasterAudio.StopPlaylist(name);
            }
        }        
    }
}
