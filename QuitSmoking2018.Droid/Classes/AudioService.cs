/*
 * Plays the bundled alarm tones through Android MediaPlayer, and is exposed through the
 * DependencyService and used directly by the alarm receiver. Each instance keeps one player, and a
 * tone name from "1" to "3" selects a raw resource.
 */
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Media;
using Java.Lang;
using QuitSmoking2018.Classes;

[assembly: Xamarin.Forms.Dependency(typeof(QuitSmoking2018.Droid.Classes.AudioService))]

namespace QuitSmoking2018.Droid.Classes
{
    public class AudioService : IAudio
    {
        /// <summary>
        /// One player per instance. Each Play call releases the previous player before it makes the
        /// next, so Stop affects only the most recent one.
        /// </summary>
        MediaPlayer _mediaPlayer;
        /// <summary>
        /// Returns true as soon as playback starts, so awaiting it does not wait for the tone to
        /// finish.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> PlayMp3File(string fileName)
        {
            _mediaPlayer?.Release();
            _mediaPlayer = MediaPlayer.Create(Android.App.Application.Context, GetMp3Name(fileName));
            _mediaPlayer.Start();
            return true;
        }

        /// <summary>
        /// Loops the tone until Stop is called on this same instance.
        /// </summary>
        public void PlayAlarm(string fileName)
        {
            _mediaPlayer?.Release();
            _mediaPlayer = MediaPlayer.Create(Android.App.Application.Context, GetMp3Name(fileName));
            _mediaPlayer.Looping = true;
            _mediaPlayer.Start();
        }

        public void Stop()
        {
            _mediaPlayer.Stop();
        }

        public bool PlayWavFile(string fileName)
        {
            return true;
        }

        /// <summary>
        /// Maps "1", "2" and "3" to the three raw tones; any other name, including null, falls back
        /// to the first tone.
        /// </summary>
        private int GetMp3Name(string fileName)
        {
            switch (fileName)
            {
                case "1":
                    return Resource.Raw.tone1;
                case "2":
                    return Resource.Raw.tone2;
                case "3":
                    return Resource.Raw.tone3;
                default:
                    return Resource.Raw.tone1;
            }
        }
    }
}
