using System;
using UnityEngine;

namespace Zenvitia.Cinquillo
{
    /// <summary>
    /// Main menu; it keeps the chosen players and cards in AppController, where the table
    /// controllers read them.
    /// </summary>
    public class MainMenuController : MonoBehaviour
    {
        #region Atributtes

        private AppController appController;

        #endregion

        #region Monobehaviour

        void Start()
        {
            appController = AppController.GetInstance();

            // Nothing chosen yet: four players with all the cards dealt.
            if(appController.maxPlayer == 0)
            {
                appController.maxPlayer = 4;
                appController.cardDistribute = 40;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 2 to 4 players; with four every card is dealt, so there is no draw pile.
        /// </summary>
        public void OnButtonPlayersClick(int players)
        {
            appController.maxPlayer = Math.Clamp(players, 2, 4);

            if(appController.maxPlayer == 4)
                appController.cardDistribute = 40;
        }

        /// <summary>
        /// Cards dealt for 2 or 3 players; below 40 the rest make the draw pile.
        /// </summary>
        public void OnButtonCardsClick(int cards)
        {
            if(appController.maxPlayer < 4)
                appController.cardDistribute = Math.Clamp(cards, appController.maxPlayer, 40);
        }

        public void OnButtonPlayClick()
        {
            Application.LoadLevel("Table");
        }

        /// <summary>
        /// The player and a guest on this device, with the other seats for bots.
        /// </summary>
        public void OnButtonPlay2PlayerClick()
        {
            Application.LoadLevel("Table2Player");
        }

        public void OnButtonInstructionsClick()
        {
            Application.LoadLevel("Instructions");
        }

        /// <summary>
        /// Signs in first; the leaderboard shows once the sign-in succeeds.
        /// </summary>
        public void OnButtonLeaderboardClick()
        {
            appController.AuthenticateGoogle(true);
        }

        public void OnButtonExitClick()
        {
            Application.Quit();
        }

        #endregion
    }
}
