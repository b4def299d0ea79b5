/*
 * Contract for audio playback: MP3 files asynchronously, WAV files with a success flag, alarm
 * sounds, and stopping.
 */
using System.Threading.Tasks;

namespace QuitSmoking2018.Classes
{
    public interface IAudio
    {
        Task<bool> PlayMp3File(string fileName);
        bool PlayWavFile(string fileName);

        void PlayAlarm(string fileName);
        void Stop();
    }

}
