/*
 * Drives the single-player table's pause and winner panels. ShowPanel opens or closes the pause
 * panel, stopping game time while it is open, and picks Play or Continue from the
 * LevelController's end-of-game flag. Retry, Menu and ExitGame play the click sound from
 * AppController's SoundController, then reload the table, go to the main menu or quit. Each is
 * guarded by a flag so repeated presses are ignored, and Invoke clears the Retry and Menu flags
 * after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zenvitia.Cinquillo
{
    public class GuiController : MonoBehaviour
    {
        #region Atributtes

        public GameObject panel;
        public GameObject panelGanador;
        public Text textGanador;
        public GameObject buttonPlay;
        public GameObject buttonContinue;

        public LevelController levelController;

        private AppController appController;
        private SoundController soundController;

        private bool activeExit;
        private bool activeRetry;
        private bool activeMenu;

        #endregion

        #region Monobehaviour

        /// <summary>
        /// GetInstance creates the AppController on first use, so this reference is always set; the
        /// click handlers depend on Start having run.
        /// </summary>
        void Start()
        {
            appController = AppController.GetInstance();

            if(appController != null)
            {
                soundController = appController.soundController;
            }            
        }

        void Update()
        {
        }

        #endregion

        #region Methods

        public void PanelGanador(string texto)
        {
            panelGanador.SetActive(true);
            textGanador.text = texto;
        }

        public void ShowPanel(bool activeTime = true)
        {
            soundController.PlaySoundButtonClick();

            // With activeTime false the panel still toggles but Time.timeScale is left as it is.
            if (panel.activeSelf)
            {
                if(activeTime)
                    Time.timeScale = 1.0f;


                panel.SetActive(false);

            }
            else
            {
                if(activeTime)
                    Time.timeScale = 0.0f;

                // An ended game offers only Play, a running one only Continue.
                if(levelController.GetFinGame())
                {
                    buttonPlay.SetActive(true);
                    buttonContinue.SetActive(false);
                }
                else
                {
                    buttonPlay.SetActive(false);
                    buttonContinue.SetActive(true);
                }

                panel.SetActive(true);
            }
        }

        public void Continue()
        {
            soundController.PlaySoundButtonClick();

            Time.timeScale = 1;
            panel.SetActive(false);
        }

        public void Retry()
        {
            if(!activeRetry)
            {
                activeRetry = true;
                // Invoke finds ActiveRetry by its name, so renaming that method leaves the flag
                // set for good.
                Invoke("ActiveRetry", 2.0f);

                soundController.PlaySoundButtonClick();

                Time.timeScale = 1;
                Application.LoadLevel("Table");
            }

        }

        public void Menu()
        {
            if(!activeMenu)
            {

                activeMenu = true;
                Invoke("ActiveMenu", 2.0f);

                soundController.PlaySoundButtonClick();

                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
            }

        }

        public void ExitGame()
        {
            if(!activeExit)
            {
                // This flag is never cleared, so after the first press later presses do nothing.
                activeExit = true;

                soundController.PlaySoundButtonClick();

                Application.Quit();
            
            }

        }

        public void ActiveRetry()
        {
            activeRetry = false;
        }

        public void ActiveMenu()
        {
            activeMenu = false;
        }

        #endregion
        
    }
}
