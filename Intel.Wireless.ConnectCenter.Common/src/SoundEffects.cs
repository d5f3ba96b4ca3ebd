using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media;
using System.Windows.Controls;
using System.Media;
using System.Reflection;


namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Class used for performing all sound effects.
    /// </summary>
    public class SoundEffects
    {
        /// <summary>
        /// A single player is shared by all calls, so a new sound replaces one that is still
        /// playing.
        /// </summary>
        private static MediaPlayer _myMP;

        public enum SoundEffectsEnum
        {
            Joined,
            Failed,
            Left,
            Received,
            Send,
            Buzz
        }

        /// <summary>
        /// Plays the requested sound effect if sound effects are enabled.
        /// </summary>
        /// <param name="st">Sound to play.</param>
        public static void Play(SoundEffectsEnum st)
        {
            // Check to see if sound is enabled
            if (!RegistryCurrentUserSettings.EnableApplicationSoundEffects)
            {
                // Sound effects are disabled
                return;
            }

            // Check thread access
            if (Application.Current.Dispatcher.CheckAccess())
            {
                try
                {
                    // Get reference to sound path
                    string strSoundPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    if (_myMP == null)
                    {
                        // Instantiate
                        _myMP = new MediaPlayer();
                    }

                    // Select sound to play
                    switch (st)
                    {
                        case SoundEffectsEnum.Joined:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\entering.wav", UriKind.Absolute));
                            break;
                        case SoundEffectsEnum.Failed:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\failed.wav", UriKind.Absolute));
                            break;
                        case SoundEffectsEnum.Left:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\Leave.wav", UriKind.Absolute));
                            break;
                        case SoundEffectsEnum.Received:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\received.wav", UriKind.Absolute));
                            break;
                        case SoundEffectsEnum.Send:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\send.wav", UriKind.Absolute));
                            break;
                        case SoundEffectsEnum.Buzz:
                            _myMP.Open(new Uri(strSoundPath + @"\Sound\ringing.wav", UriKind.Absolute));
                            break;
                        default:
                            break;
                    }                    

                    // Set Position
                    _myMP.Position = TimeSpan.Zero;

                    // Set Media Volume
                    _myMP.Volume = 100;

                    // Play Sound
                    _myMP.Play();
                }
                // Should have exception that playing from this thread is not acceptable
                catch (Exception)
                { }      
            }
            else
            {
                // Forward a request to the UI thread
                Application.Current.Dispatcher.BeginInvoke(new Action<SoundEffectsEnum>(Play), st);
            }

        }



    }
}
