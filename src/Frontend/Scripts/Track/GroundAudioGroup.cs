using UnityEngine;

namespace PelneviaIndustries
{
    /// <summary>
    /// Holds the clips for one ground type. Any group left unassigned is returned as null.
    /// </summary>
    [CreateAssetMenu(fileName = "newGroudAudio", menuName = "Pelnevia Industries/Ground Audio Group", order = 161)]
    public class GroundAudioGroup : ScriptableObject
    {
        /// <summary>
        /// The audio for the vehicle to make while on this ground type.
        /// </summary>
        [SerializeField]
        private Audio.AudioClipGroup m_rollAudio;

        /// <summary>
        /// The audio for when the vehicle slides on this ground.
        /// </summary>
        [SerializeField]
        private Audio.AudioClipGroup m_slideAudio;

        /// <summary>
        /// The audio for when a vehicle crashes in this ground.
        /// </summary>
        [SerializeField]
        private Audio.AudioClipGroup m_crashAudio;

        /// <summary>
        /// Played while the vehicle rolls on this ground.
        /// </summary>
        public Audio.AudioClipGroup rollAudio
        {
            get
            {
                return m_rollAudio;
            }
        }

        /// <summary>
        /// Played while the vehicle slides on this ground.
        /// </summary>
        public Audio.AudioClipGroup slideAudio
        {
            get
            {
                return m_slideAudio;
            }
        }

        /// <summary>
        /// Played when a vehicle crashes on this ground.
        /// </summary>
        public Audio.AudioClipGroup crashAudio
        {
            get
            {
                return m_crashAudio;
            }
        }
    }
}
