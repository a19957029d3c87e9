/*
 * Gives one shared object that plays a system beep and two Kernel32 tone sequences for hover entry
 * and exit. A flag lets the entry tones sound once until HoverExitBeep or PlayBeep1 re-arms it.
 */
using System;
using System.Media;
using System.Runtime.InteropServices;



namespace Telritix.Generic
{
    /// <summary>
    ///  http://msdn.microsoft.com/en-us/library/4wd381s3.aspx
    /// </summary>
    public class AudioClass
    {
        private System.Media.SoundPlayer player;

        public static AudioClass Instance
        {
            get
            {
                return m_instance;
            }
        }

        [DllImport("Kernel32.dll")]
        public static extern bool Beep(UInt32 frequency, UInt32 duration);

        private AudioClass()
        {
            player = new System.Media.SoundPlayer(global::DataClass.Properties.Resources.beep1);
        }

        public void PlayBeep1()
        {
            SystemSounds.Beep.Play();
                playHoverBeep = true;
         }

        /// <summary>
        /// Kernel32 Beep is synchronous, so the two tones hold the calling thread for about 400 ms.
        /// The flag is cleared even when nothing played.
        /// </summary>
        public void HoverEnterBeep()
        {
            if (playHoverBeep)
            {
                // play low tone 
                Beep(400, 200);
                // play high tone
                Beep(800, 200);
            }
            playHoverBeep = false; 

        }

        bool playHoverBeep = true; 

        public void HoverExitBeep()
        {
            // play high tone 
                Beep(800, 100);
                playHoverBeep = true; 

        }
        /// <summary>
        /// Created during type initialization; the private constructor loads the beep1 resource
        /// into player.
        /// </summary>
        private static readonly AudioClass m_instance = new AudioClass();     
      
    }
}
