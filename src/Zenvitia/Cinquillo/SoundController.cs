using UnityEngine;

namespace Zenvitia.Cinquillo
{
    /// <summary>
    /// Plays the game's sounds; the clips load from Resources/Sounds.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        #region Atributtes

        private AudioSource audioSource;
        private AudioClip buttonClick;
        private AudioClip flipCard;
        private AudioClip dealingCard;

        #endregion

        #region Monobehaviour

        void Awake()
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            buttonClick = Resources.Load<AudioClip>("Sounds/ButtonClick");
            flipCard = Resources.Load<AudioClip>("Sounds/FlipCard");
            dealingCard = Resources.Load<AudioClip>("Sounds/DealingCard");
        }

        #endregion

        #region Methods

        public void PlaySoundButtonClick()
        {
            PlaySound(buttonClick);
        }

        /// <summary>
        /// A card drawn from the pile.
        /// </summary>
        public void PlaySoundFlipCard()
        {
            PlaySound(flipCard);
        }

        /// <summary>
        /// A card laid on the table.
        /// </summary>
        public void PlaySoundDealingCard()
        {
            PlaySound(dealingCard);
        }

        private void PlaySound(AudioClip clip)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }

        #endregion
    }
}
