/*
 * Plays the system beep or a WAV file chosen with SoundFile, at most about once a second. Play
 * compares the time now with the last sound to drop repeated calls, and a WAV alarm whose file
 * could not be opened falls back to the beep.
 */
using System;
using System.Media;

namespace ZalviVo
{
    public class SoundAlarm
    {
        #region プロパティ
        public SoundType Type { get; set; }
        #endregion

        #region 変数

        SoundPlayer m_player;
        DateTime m_wait;

        #endregion

        #region コンストラクタ

        public SoundAlarm()
        {
            m_player = null;
            m_wait = DateTime.MinValue;
            Type = SoundType.Beep;
        }

        #endregion

        #region パブリック

        /// <summary>
        /// If the player cannot be created for the path, the player is cleared, so Play falls back
        /// to the beep.
        /// </summary>
        public void SoundFile(string path)
        {
            try
            {
                m_player = new SoundPlayer(path);
            }
            catch (Exception)
            {
                m_player = null;
            }
        }

        public void Play()
        {
            // Calls less than one second after the last sound are dropped; m_wait starts at
            // MinValue, so the first call always plays.
            if ((DateTime.Now - m_wait).TotalSeconds < 1.0)
            {
                return;
            }
            switch (Type)
            {
                case SoundType.Beep:
                    SystemSounds.Beep.Play();
                    break;
                case SoundType.WavFile:
                    if (m_player != null)
                    {
                        // SoundPlayer.Play loads the file if needed and plays it without blocking
                        // the caller.
                        m_player.Play();
                    }
                    else
                    {
                        SystemSounds.Beep.Play();
                    }
                    break;
            }
            // Updated even when Type matches no case, so such a call still starts a new one-second
            // wait.
            m_wait = DateTime.Now;
        }

        #endregion
    }
}
