using System;
using System.Runtime.InteropServices;

namespace CyraTec.PyDesk.Lib {
    /// <summary>
    /// Every instance uses the MCI alias "song", and play closes all devices, so only one Sound
    /// plays at a time.
    /// </summary>
    public class Sound {

        private double vol;
        private string lpstrReturnString;
        private bool _play;
        // Numbers each open of the alias; the instance holding the latest number owns it.
        private static int lastOpened;
        private int opened;

        public string Filename { get; set; }

        [DllImport("winmm.dll", EntryPoint = "mciSendStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int mciSendString(
            [MarshalAs(UnmanagedType.VBByRefStr)]
                ref String lpstrCommand,
            [MarshalAs(UnmanagedType.VBByRefStr)]
                ref String lpstrReturnString,
            Int32 uReturnLength,
            Int32 hwndCallback
        );

        public Sound(string path) {
            vol = 0.5;
            lpstrReturnString = "";
            Filename = path;
            _play = false;
        }
        
        public void CloseAudioDevices() {
            string command = "close all";
            mciSendString(ref command, ref lpstrReturnString, 0, 0);
        }

        /// <summary>
        /// The first call opens and plays the file; later calls resume it while no other Sound has
        /// opened the alias since. Volume is reapplied so a newly opened file gets the stored level.
        /// </summary>
        public void play() {
            if (_play && opened == lastOpened) {
                var command = "resume song";
                mciSendString(ref command, ref lpstrReturnString, 0, 0);
            } else {
                CloseAudioDevices();
                // Quotes are stripped because the name is embedded in a quoted MCI command.
                var safeName = (Filename ?? "").Replace("\"", "");
                var command = "open \"" + safeName + "\" alias song";
                mciSendString(ref command, ref lpstrReturnString, 0, 0);
                var cmd = "play song";
                mciSendString(ref cmd, ref lpstrReturnString, 0, 0);
                _play = true;
                opened = ++lastOpened;
            }
            
            set_volume(vol);
        }

        public void pause() {
            string command = "pause song";
            mciSendString(ref command, ref lpstrReturnString,
                           0, 0);
        }
        /// <summary>
        /// Clearing _play and closing the device makes the next play reopen the file from the
        /// start.
        /// </summary>
        public void rewind() {
            _play = false;
            CloseAudioDevices();
        }

        public  void set_volume(double level) {
            vol = level;
            // The level is scaled by 1000 and rounded to a whole number, so 0.5 becomes 500.
            string cmd = "setaudio song volume to "+((int)Math.Round(level*1000)).ToString();
            mciSendString(ref cmd, ref lpstrReturnString, 0, 0);
        }

        ~Sound() { if (_play && opened == lastOpened) CloseAudioDevices(); _play = false; }
    }
}
