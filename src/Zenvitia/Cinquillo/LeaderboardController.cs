/*
 * Posts the user's score to a single Google Play Games leaderboard and opens its UI, both only
 * once the player is signed in.
 */
using GooglePlayGames;
using UnityEngine;

namespace Zenvitia.Cinquillo
{
    public class LeaderboardController : MonoBehaviour
    {
        #region Atributtes

        private AppController appController;
        /// <summary>
        /// Read once in Start, so if AppController.user is later replaced this keeps the earlier
        /// object.
        /// </summary>
        private User user;

        #endregion

        #region Monobehaviour

        void Start()
        {
            appController = AppController.GetInstance();

            if(appController != null)
            {
                user = appController.user;
            }
        }

        #endregion

        #region Methods
        
        public void SendScore()
        {
            // The cast assumes Play Games is the active social platform, which AppController
            // activates in Awake.
            if(((PlayGamesPlatform)Social.Active).IsAuthenticated() && user != null)
            {
                int value = user.score;
        	
        	    Social.ReportScore(value, "LEADERBOARD_ID", (bool success) => {
        	    });
            }
        }
        

        public void ShowLeaderboar()
        {
            if(((PlayGamesPlatform)Social.Active).IsAuthenticated())
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
        }

        #endregion

    }
}
