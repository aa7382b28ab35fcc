using System;

namespace Ixberex
{
    /// <summary>
    /// Plays music and sound effects by name. There is no sound device: what would play is
    /// written to the log, and nothing is written while the channel is off.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private bool m_IsMusicEnable = true;
        private bool m_IsSoundEnable = true;
        private string m_CurrentBg;
        private bool m_IsBgLoop;

        /// <summary>
        /// Turning music off stops the current music; turning it on again restarts it.
        /// </summary>
        public bool isMusicEnable
        {
            get { return m_IsMusicEnable; }
            set
            {
                if (m_IsMusicEnable == value)
                {
                    return;
                }
                m_IsMusicEnable = value;
                if (m_CurrentBg == null)
                {
                    return;
                }
                if (value)
                {
                    PlayCurrentBg();
                }
                else
                {
                    Log.i(string.Format("AudioMgr: stop music {0}", m_CurrentBg));
                }
            }
        }

        public bool isSoundEnable
        {
            get { return m_IsSoundEnable; }
            set { m_IsSoundEnable = value; }
        }

        /// <summary>
        /// Name of the current music, kept while music is off so it can restart; null before any.
        /// </summary>
        public string currentBg
        {
            get { return m_CurrentBg; }
        }

        /// <summary>
        /// The callback and event id belong to the sound device's end-of-play report, which
        /// never comes here.
        /// </summary>
        public void PlaySound(string name, bool loop = false, Action<int> callback = null, int customEventId = -1)
        {
            if (!m_IsSoundEnable)
            {
                return;
            }
            Log.i(string.Format("AudioMgr: play sound {0}{1}", name, loop ? " (loop)" : ""));
        }

        /// <summary>
        /// Replaces the current music.
        /// </summary>
        public void PlayBg(string name, bool loop = true)
        {
            m_CurrentBg = name;
            m_IsBgLoop = loop;
            if (m_IsMusicEnable)
            {
                PlayCurrentBg();
            }
        }

        private void PlayCurrentBg()
        {
            Log.i(string.Format("AudioMgr: play music {0}{1}", m_CurrentBg, m_IsBgLoop ? " (loop)" : ""));
        }
    }
}
