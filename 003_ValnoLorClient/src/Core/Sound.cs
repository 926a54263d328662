/*
 * Plays one of the embedded alert sounds, chosen by name, by index or by the user's configured
 * alert slot. A name is turned into an index through SoundNames, and that index then selects the
 * matching resource stream, so the list order and the index chain in PlaySound(int) must stay
 * aligned. Unknown names and out-of-range indexes fall back to a default sound and log an error,
 * and playback failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using ValnoLor.Client.Properties;
using ValnoLor.Logging;

namespace ValnoLor.Client.Core
{
    public class Sound
    {
        /// <summary>
        /// A name's position in this list is the index PlaySound(int) uses to pick a resource; for
        /// example "Piano1" is at index 11 and plays Resources.Piano1. Adding or reordering names
        /// needs a matching change in that method.
        /// </summary>
        public static readonly List<String> SoundNames = new List<string>
                                                             {
                                                                 "Ding1",
                                                                 "Ding2",
                                                                 "Ding3",
                                                                 "Ding4",
                                                                 "Ding5",
                                                                 "Ding6",
                                                                 "Flute1",
                                                                 "Flute2",
                                                                 "Guitar1",
                                                                 "Guitar2",
                                                                 "Guitar3",
                                                                 "Piano1",
                                                                 "Piano2",
                                                                 "Soft1",
                                                                 "Soft2",
                                                                 "Soft3",
                                                                 "Soft4"
                                                             };

        /// <summary>
        /// The default sound is "Ding5", which sits at index 4 and so plays Resources.Ding5.
        /// </summary>
        public static void PlaySound()
        {
            PlaySound("Ding5");
        }

        public static void PlaySound(string name)
        {
            // IndexOf is an exact, case-sensitive match, and a name not in the list gives -1.
            int index = SoundNames.IndexOf(name);
            if (index >= 0)
            {
                PlaySound(index);
            }
            else
            {
                // An unknown name still produces a sound, the default one, before the error is
                // logged.
                PlaySound();
                Log.Print("Sound not found: " + name, LogLevel.Error);
            }
        }

        public static void PlaySound(int nr)
        {
            // Valid indexes run from 0 to Count - 1, here 0 to 16; anything else is replaced by
            // index 5, which plays Resources.Ding6.
            if (nr < 0 || nr > SoundNames.Count - 1)
            {
                nr = 5;
                Log.Print("Sound not found: " + nr, LogLevel.Error);
            }

            SoundPlayer player = new SoundPlayer();

            // Each index selects the resource stream named like the entry at that position in
            // SoundNames.
            if (nr == 0)
                player.Stream = Resources.Ding1;
            else if (nr == 1)
                player.Stream = Resources.Ding2;
            else if (nr == 2)
                player.Stream = Resources.Ding3;
            else if (nr == 3)
                player.Stream = Resources.Ding4;
            else if (nr == 4)
                player.Stream = Resources.Ding5;
            else if (nr == 5)
                player.Stream = Resources.Ding6;
            else if (nr == 6)
                player.Stream = Resources.Flute1;
            else if (nr == 7)
                player.Stream = Resources.Flute2;
            else if (nr == 8)
                player.Stream = Resources.Guitar1;
            else if (nr == 9)
                player.Stream = Resources.Guitar2;
            else if (nr == 10)
                player.Stream = Resources.Guitar3;
            else if (nr == 11)
                player.Stream = Resources.Piano1;
            else if (nr == 12)
                player.Stream = Resources.Piano2;
            else if (nr == 13)
                player.Stream = Resources.Soft1;
            else if (nr == 14)
                player.Stream = Resources.Soft2;
            else if (nr == 15)
                player.Stream = Resources.Soft3;
            else if (nr == 16)
                player.Stream = Resources.Soft4;


            if (player != null)
            {
                // Exceptions raised when starting playback are logged here instead of reaching the
                // caller.
                try
                {
                    player.Play();
                }
                catch (Exception ex)
                {
                    Log.Print("Error when playing sound " + nr + ": " + ex.Message, LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Plays the sound that the current profile's alert settings assign to alert slot 1, 2 or
        /// 3, while any other number only logs an error. The settings are read at call time, so a
        /// changed choice takes effect on the next call.
        /// </summary>
        public static void PlaySoundNr(int nr)
        {
            if (nr == 1)
                PlaySound(Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice);
            else if (nr == 2)
                PlaySound(Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice2);
            else if (nr == 3)
                PlaySound(Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice3);
            else
                Log.Print("PlaySoundNr: There is no sound nr " + nr + "!", LogLevel.Error);
        }
    }
}
