/*
 * Loads the MainMenu scene when the instructions screen's menu button is pressed.
 */
using UnityEngine;

namespace Zenvitia.Cinquillo
{
    public class InstructionsController : MonoBehaviour
    {
        #region Methods

        public void OnButtonMenuClick()
        {
            Application.LoadLevel("MainMenu");
        }

        #endregion
    }
}
