/*
 * Plays one of a fixed set of embedded sounds, chosen by name, by list index, or by one of three
 * alert slots whose sound names come from the settings. Names resolve to an index through
 * SoundNames, and the index picks the resource stream. An unknown name falls back to Ding5, while
 * an out-of-range index falls back to index 5, which is Ding6.
 */
using System;
using System.Collections.Generic;

using System.Media;

using ValnoLor.Client.Properties;
using ValnoLor.Logging;
using System.IO;

namespace ValnoLor.Client.Core
{
    public class Sound
    {
        /// <summary>
        /// The list order is the index used by PlaySound(int), so adding or moving a name needs a
        /// matching resource branch there.
        /// </summary>
        public static readonly List<string> SoundNames = new List<string>() {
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

        public static void PlaySound()
        {
            
            PlaySound("Ding5");
        }
        public static void PlaySound(string name)
        {
            // IndexOf is an exact, case-sensitive match: "ding5" gives -1, so the default sound
            // plays and an error is logged.
            var nr = SoundNames.IndexOf(name);

            if (nr >= 0)
                PlaySound(nr);
            else
            {
                PlaySound();
                Log.Print("Sound not found: " + name, LogLevel.Error);
            }
        }
        public static void PlaySound(int nr)
        {
            // For example, 17 or -1 is logged and replaced by 5, which plays Ding6 rather than the
            // Ding5 of the parameterless overload.
            if (nr < 0 || nr > SoundNames.Count - 1)
            {
                Log.Print("Sound not found: " + nr, LogLevel.Error);
                nr = 5;
            }

            // A new player is made for each call, and SoundPlayer.Play loads and plays the stream
            // asynchronously.
            var myPlayer = new System.Media.SoundPlayer();

            if (nr == 0)
                myPlayer.Stream = Resources.Ding1;
            else if (nr == 1)
                myPlayer.Stream = Resources.Ding2;
            else if (nr == 2)
                myPlayer.Stream = Resources.Ding3;
            else if (nr == 3)
                myPlayer.Stream = Resources.Ding4;
            else if (nr == 4)
                myPlayer.Stream = Resources.Ding5;
            else if (nr == 5)
                myPlayer.Stream = Resources.Ding6;
            else if (nr == 6)
                myPlayer.Stream = Resources.Flute1;
            else if (nr == 7)
                myPlayer.Stream = Resources.Flute2;
            else if (nr == 8)
                myPlayer.Stream = Resources.Guitar1;
            else if (nr == 9)
                myPlayer.Stream = Resources.Guitar2;
            else if (nr == 10)
                myPlayer.Stream = Resources.Guitar3;
            else if (nr == 11)
                myPlayer.Stream = Resources.Piano1;
            else if (nr == 12)
                myPlayer.Stream = Resources.Piano2;
            else if (nr == 13)
                myPlayer.Stream = Resources.Soft1;
            else if (nr == 14)
                myPlayer.Stream = Resources.Soft2;
            else if (nr == 15)
                myPlayer.Stream = Resources.Soft3;
            else if (nr == 16)
                myPlayer.Stream = Resources.Soft4;

            if (myPlayer != null)
            {
                try
                {
                    // Load or play errors are logged and not rethrown, so a bad sound never stops
                    // the caller.
                    myPlayer.Play();
                }
                catch (Exception e)
                {
                    Log.Print("Error when playing sound " + nr + ": " + e.Message, LogLevel.Error);
                }
            }
        }
        /// <summary>
        /// Maps alert slots 1 to 3 to the sound names chosen in settings; any other number is only
        /// logged and nothing plays.
        /// </summary>
        public static void PlaySoundNr(int nr)
        {


            if (nr == 1)
                PlaySound(Settings.Current.AlertSoundChoice);
            else if (nr == 2)
                PlaySound(Settings.Current.AlertSoundChoice2);
            else if (nr == 3)
                PlaySound(Settings.Current.AlertSoundChoice3);
            else
                Log.Print("PlaySoundNr: There is no sound nr " + nr + "!", LogLevel.Error);
        }



    }
}
