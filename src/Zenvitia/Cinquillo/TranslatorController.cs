/*
 * Builds, once in Awake, the lookup of the game's on-screen texts. When Application.systemLanguage
 * is Spanish it fills currentLanguage with the Spanish strings, and for any other language with
 * the English ones. Both tables carry the same twelve keys, so indexing by key gives a text in
 * either language. The keys themselves are Spanish words and stay the same whichever table is
 * chosen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zenvitia.Cinquillo
{
    /// <summary>
    /// The game's texts by key, in Spanish when the system language is Spanish and in English
    /// otherwise.
    /// </summary>
    public class TranslatorController : MonoBehaviour
    {
        #region Properties

        /// <summary>
        /// Null until Awake runs; reading it with a key absent from the tables throws
        /// KeyNotFoundException, as Dictionary's indexer does.
        /// </summary>
        public Dictionary<string, string> currentLanguage { get; private set; }

        #endregion

        #region Monobehaviour

        void Awake()
        {
            // The language is read only here, so a later change of system language takes effect
            // only at the next Awake.
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                currentLanguage = new Dictionary<string, string>
                {
                    { "Jugador", "Jugador" },
                    { "Invitado", "Invitado" },
                    { "Empieza5", "Empieza quien tenga el cinco de oros" },
                    { "Empieza", "empieza" },
                    { "Tetoca", "Te toca" },
                    { "Turnopara", "Turno para" },
                    { "Pasaturno", "pasa turno" },
                    { "Cogecarta", "coge una carta" },
                    { "Tienescoger", "Tienes que coger una carta" },
                    { "Tienescartas", "Tienes cartas para jugar" },
                    { "Esganador", "es el ganador" },
                    { "NotificacionMsg", "¡Vuelve a jugar una partida de Cinquillo!" }
                };
            }
            else
            {
                currentLanguage = new Dictionary<string, string>
                {
                    { "Jugador", "Player" },
                    { "Invitado", "Guest" },
                    { "Empieza5", "Whoever has the five of oros starts" },
                    { "Empieza", "starts" },
                    { "Tetoca", "Your turn" },
                    { "Turnopara", "Turn for" },
                    { "Pasaturno", "passes" },
                    { "Cogecarta", "draws a card" },
                    { "Tienescoger", "You must draw a card" },
                    { "Tienescartas", "You have a card to play" },
                    { "Esganador", "is the winner" },
                    { "NotificacionMsg", "Come back for a game of Cinquillo!" }
                };
            }
        }

        #endregion
    }
}
