// Stand-in for MasterAudio (namespace DarkTonic.MasterAudio), the audio library: it keeps the
// music state that the project reads back (current playlist, playing, paused, stopped) and plays
// no sound. There is one playlist controller, made on first use.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class AudioEventGroup
    {
    }

    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates
        {
            Stopped,
            Playing,
            Paused,
            Crossfading
        }

        public string PlaylistName { get; internal set; }

        public PlaylistStates PlaylistState { get; internal set; }
    }

    public class SoundGroupVariation
    {
        public void Stop(bool stopEndDetection)
        {
        }
    }

    public class PlaySoundResult
    {
        public bool SoundPlayed { get; internal set; }

        public SoundGroupVariation ActingVariation { get; internal set; }
    }

    public class MasterAudio
    {
        private static PlaylistController _playlistController;

        public static PlaylistController OnlyPlaylistController
        {
            get
            {
                if (_playlistController == null)
                {
                    _playlistController = new GameObject("PlaylistController").AddComponent<PlaylistController>();
                }
                return _playlistController;
            }
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }

        // Selects the playlist; it plays only when asked to start.
        public static void ChangePlaylistByName(string playlistControllerName, string playlistName, bool playFirstClip)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            if (playFirstClip) OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }

        public static void PausePlaylist() { Change(PlaylistController.PlaylistStates.Playing, PlaylistController.PlaylistStates.Paused); }

        /// <summary>
        /// The controller name is ignored in this stub: each overload taking one acts on the single
        /// controller, where MasterAudio acts on the controller with that name.
        /// </summary>
        public static void PausePlaylist(string playlistControllerName) { PausePlaylist(); }

        public static void ResumePlaylist() { Change(PlaylistController.PlaylistStates.Paused, PlaylistController.PlaylistStates.Playing); }

        public static void ResumePlaylist(string playlistControllerName) { ResumePlaylist(); }

        public static void StopPlaylist() { OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped; }

        public static void StopPlaylist(string playlistControllerName) { StopPlaylist(); }

        private static void Change(PlaylistController.PlaylistStates from, PlaylistController.PlaylistStates to)
        {
            if (OnlyPlaylistController.PlaylistState == from) OnlyPlaylistController.PlaylistState = to;
        }

        public static PlaySoundResult PlaySound(string soundGroupName)
        {
            return new PlaySoundResult { SoundPlayed = true, ActingVariation = new SoundGroupVariation() };
        }

        public static bool PlaySoundAndForget(string soundGroupName) { return true; }
    }
}
