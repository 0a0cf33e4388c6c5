/*
 * Runs the two-player table's pause and winner panels. The pause panel works as a toggle: opening
 * it sets Time.timeScale to 0 and closing it sets it back to 1, unless activeTime is false. Its
 * buttons show Play or Continue depending on Level2PlayerController's end-of-game flag. Button
 * handlers play AppController's click sound and use per-action flags so a double press does not
 * load a scene or quit twice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zenvitia.Cinquillo
{
    public class GuiPlayer2Controller : MonoBehaviour
    {
        #region Atributtes

        public GameObject panel;
        public GameObject panelGanador;
        public Text textGanador;
        public GameObject buttonPlay;
        public GameObject buttonContinue;

        public Level2PlayerController levelController;

        private AppController appController;
        private SoundController soundController;

        private bool activeExit;
        private bool activeRetry;
        private bool activeMenu;

        #endregion

        #region Monobehaviour

        void Start()
        {
            appController = AppController.GetInstance();

            if(appController != null)
            {
                // soundController stays null until this runs, and each click handler calls it.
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

                // Once the game has ended, Continue is hidden and Play is shown instead.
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
                Invoke("ActiveRetry", 2.0f);

                soundController.PlaySoundButtonClick();

                // Time.timeScale is global and outlives the scene load, so a game paused by the
                // panel would otherwise start frozen.
                Time.timeScale = 1;
                Application.LoadLevel("Table2Player");
            }

        }

        public void Menu()
        {
            if(!activeMenu)
            {

                activeMenu = true;
                // The menu flag is cleared by a name-based Invoke two seconds later, which blocks
                // repeat presses in the meantime.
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
                // This flag has no reset, so only the first exit press takes effect.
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
