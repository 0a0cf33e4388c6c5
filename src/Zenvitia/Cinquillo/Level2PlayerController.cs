/*
 * Runs a local card game for the user (seat 1), a guest on the same device (seat 2) and, with
 * three or four seats, one or two bots, in which each suit on the table grows one step at a time
 * up or down from its card tagged "4". Start reads settings from AppController and schedules Game,
 * whose Shuffle deals the hands and gives the first turn to whoever holds the oros "4". Turns then
 * pass through name-based Invoke calls: humans act through Update clicks and TurnPass, bots
 * through PlayersPlay, and placements lead to CheckWiner. All of these share the four hand lists,
 * the draw pile in auxDeck and the per-suit Max/Min bounds. No other card is accepted until the
 * oros "4" is placed and HandFirst is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zenvitia.Cinquillo
{
    public class Level2PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Layer indices compared against GameObject.layer: each card object sits on its suit's
        /// layer and carries its number as a tag string, so a card is identified only by the pair
        /// (layer, tag). REMAININGCARDS is the layer of the clickable draw pile.
        /// </summary>
        private const int ESPADAS = 8;
        private const int OROS = 9;
        private const int BASTOS = 10;
        private const int COPAS = 11;
        private const int REMAININGCARDS = 12;

        /// <summary>
        /// Receives the winner text and the end-of-game panel toggle.
        /// </summary>
        public GuiPlayer2Controller guiController;

        /// <summary>
        /// Shared status line; every ShowText call overwrites it.
        /// </summary>
        public Text msg;
        public Text namePlayer;
        public Text nameGuest;
        /// <summary>
        /// Card-count labels refreshed by ShowCartas; seats beyond maxPlayer keep empty hands, so
        /// their labels show 0.
        /// </summary>
        public Text msgPlayer1;
        public Text msgPlayer2;
        public Text msgPlayer3;
        public Text msgPlayer4;
        public GameObject imagenPlayer3;
        public GameObject imagenPlayer4;
        /// <summary>
        /// remainingCards is hidden at four seats; PickLetter destroys remainingCards1 when the
        /// pile drops to one card and remainingCards2 when it reaches zero.
        /// </summary>
        public GameObject remainingCards;
        public GameObject remainingCards1;
        public GameObject remainingCards2;
        /// <summary>
        /// Source cards. Shuffle assigns this same list to auxDeck, so dealing and drawing remove
        /// entries from deck itself.
        /// </summary>
        public List<GameObject> deck;
        private List<GameObject> auxDeck;
        /// <summary>
        /// Slot arrays for the shown hand: PlayerHandShow and ClearCards use playerHand at four
        /// seats and playerTwoHand at two or three.
        /// </summary>
        public GameObject[] playerHand;
        public GameObject[] playerTwoHand;
        public GameObject[] playerThreeHand;
        /// <summary>
        /// Table cards matched by suit layer and tag; PlaceCard activates the ones that match a
        /// played card.
        /// </summary>
        public GameObject[] tableLetters;
        /// <summary>
        /// Activated at the start of each human turn with whose turn it is; QuitPanelPlayer2
        /// deactivates it again.
        /// </summary>
        public GameObject panel2Player;
        public Text text2Player;
        public Text textInfo2Player;
        private AppController appController;
        private SoundController soundController;
        private PublicityController publicityController;
        private TranslatorController translatorController;
        private User user;
        private LeaderboardController leaderboardController;
        /// <summary>
        /// Hands for seats 1 to 4 hold deck entries, not the on-screen copies. Seats beyond
        /// maxPlayer stay empty, which is why CheckWiner guards the later seats with maxPlayer.
        /// </summary>
        private List<GameObject> player1Hand;
        private List<GameObject> player2Hand;
        private List<GameObject> player3Hand;
        private List<GameObject> player4Hand;
        /// <summary>
        /// Seat 1's display name, used in turn messages and the winner text.
        /// </summary>
        private string name;
        /// <summary>
        /// True when the deal left no hand with the oros "4"; while set, bots draw at the start of
        /// each turn and humans may pass during HandFirst until someone draws it.
        /// </summary>
        private bool noFivetOros = false;
        /// <summary>
        /// True only while a human seat may act; Update and TurnPass ignore input otherwise.
        /// </summary>
        private bool turn = false;
        /// <summary>
        /// Set by Update when a clicked card was legal, then read and cleared at the end of the
        /// same click.
        /// </summary>
        private bool placeCard = false;
        /// <summary>
        /// Bot choice that overrides the random pick: set when the bot holds the "4" of an unopened
        /// suit together with a same-suit card tagged 8, 9, 0 or 1, and cleared when that "4" is
        /// played.
        /// </summary>
        private bool playCard = false;
        private GameObject auxPlayCard;
        private bool finGame = false;

        /// <summary>
        /// Defaults that apply only when AppController is missing; Start replaces both with the app
        /// settings.
        /// </summary>
        private int maxPlayer = 4;
        private int cardDistribute = 40;
        private int countText = 0;
        /// <summary>
        /// Dealing cursor for Shuffle, 1-based and wrapping after the seat count; being a field, it
        /// keeps its position between calls.
        /// </summary>
        private int countPlayers = 1;

        /// <summary>
        /// Highest and lowest number placed in each suit, stored as tag strings; "-1" means the
        /// suit is not opened. A legal card is Max + 1 or Min - 1, e.g. with Oros at Min "3" and
        /// Max "6" only oros 2 and 7 fit.
        /// </summary>
        private string CurrentEspadasMax = "-1";
        private string CurrentEspadasMin = "-1";
        private string CurrentOrosMax = "-1";
        private string CurrentOrosMin = "-1";
        private string CurrentBastosMax = "-1";
        private string CurrentBastosMin = "-1";
        private string CurrentCopasMax = "-1";
        private string CurrentCopasMin = "-1";

        /// <summary>
        /// True until the oros "4" reaches the table; while set, only that card can be placed and
        /// CheckHand counts no other suit's "4" as playable.
        /// </summary>
        private bool HandFirst = true;
        /// <summary>
        /// Seconds before a bot hands the turn on after playing or passing.
        /// </summary>
        private float timeTurn = 1.5f;
        /// <summary>
        /// Points the local player earns for winning. Each pass made by a human lowers it by one,
        /// and CheckWiner raises a result below 2 to 2. For example, 3 passes give 2
        /// points, and 7 passes also give 2.
        /// </summary>
        private int score = 5;
        /// <summary>
        /// Per-turn draw flags for the human seats: both drop to false after one draw from the pile
        /// and are set back to true whenever the turn passes. takeCard blocks a second draw;
        /// checkTakeCard lets TurnPass insist on a draw before a pass.
        /// </summary>
        private bool takeCard = true;
        private bool checkTakeCard = true;
        /// <summary>
        /// Lets a bot draw at most once per turn before it must pass.
        /// </summary>
        private bool pickletter = true;
        /// <summary>
        /// Which human seat (1 or 2) Update and TurnPass act for; set by Player1ShowHand and
        /// Player2ShowHand.
        /// </summary>
        private int currendPlayer = 1;
        /// <summary>
        /// Seconds before the next human hand is shown after a human ends a turn.
        /// </summary>
        private int timeEntrePartida = 2;

        private string auxTexto = string.Empty;

        /// <summary>
        /// Copies services and settings from AppController, names seat 1 after the signed-in user
        /// when a name exists, shows the extra seat images and schedules Game one second later
        /// instead of dealing at once.
        /// </summary>
        private void Start()
        {
            appController = AppController.GetInstance();
            if (appController != null)
            {
                soundController = appController.soundController;
                publicityController = appController.publicityController;
                leaderboardController = appController.leaderboardController;
                translatorController = appController.translatorController;
                user = appController.user;
                // These replace the field defaults and drive every seat-count check in the class.
                maxPlayer = appController.maxPlayer;
                cardDistribute = appController.cardDistribute;
                // Falls back to the translated word for player when there is no user name.
                name = translatorController.currentLanguage["Jugador"];
                if (user != null && !string.IsNullOrEmpty(user.name))
                {
                    name = user.name;
                    namePlayer.text = user.name;
                }
                else
                {
                    namePlayer.text = name;
                }
                nameGuest.text = translatorController.currentLanguage["Invitado"];
            }
            player1Hand = new List<GameObject>();
            player2Hand = new List<GameObject>();
            player3Hand = new List<GameObject>();
            player4Hand = new List<GameObject>();
            // Seat 3's image appears from three seats upward and seat 4's only at four, when the
            // pile object remainingCards is hidden.
            if (maxPlayer >= 3)
            {
                imagenPlayer3.SetActive(true);
            }
            if (maxPlayer == 4)
            {
                remainingCards.SetActive(false);
                imagenPlayer4.SetActive(true);
            }
            ShowText(translatorController.currentLanguage["Empieza5"]);
            // Game is found by its name string, so renaming the method stops the deal without a
            // compile error.
            Invoke("Game", 1f);
        }

        /// <summary>
        /// Public entry that opens the GUI panel with true; PanelShowAndAdvertising calls the same
        /// panel with false at game end.
        /// </summary>
        public void ShowPanel()
        {
            guiController.ShowPanel(true);
        }

        /// <summary>
        /// Moves one random card from auxDeck into the hand for index 0, 1 or 2 (seats 1 to 3),
        /// removes the pile markers as the pile empties and redraws the shown hand for the two
        /// human seats. auxDeck must hold at least one card: with zero, Random.Range(0, 0) gives 0
        /// and the index throws.
        /// </summary>
        private void PickLetter(int player)
        {
            if (soundController != null)
            {
                soundController.PlaySoundFlipCard();
            }
            // The int overload of Random.Range excludes its upper bound, so aux is a valid index
            // whenever the pile is non-empty.
            int aux = Random.Range(0, auxDeck.Count);
            GameObject auxcard = auxDeck[aux];

            if (player == 0)
            {
                player1Hand.Add(auxcard);
            }
            else if (player == 1)
            {
                player2Hand.Add(auxcard);
            }
            else if (player == 2)
            {
                player3Hand.Add(auxcard);
            }

            auxDeck.RemoveAt(aux);
            // Checked after removal: one card left removes remainingCards1, none left removes
            // remainingCards2.
            if (auxDeck.Count == 1)
            {
                Destroy(remainingCards1);
            }
            else if (auxDeck.Count == 0)
            {
                Destroy(remainingCards2);
            }
            if (player == 0)
            {
                PlayerHandShow(player1Hand);
            }
            else if (player == 1)
            {
                PlayerHandShow(player2Hand);
            }
            ShowCartas();
        }

        /// <summary>
        /// Called once per accepted human pass in TurnPass; the floor of 2 is applied only when
        /// CheckWiner pays out.
        /// </summary>
        private void Score()
        {
            score--;
        }

        /// <summary>
        /// Lets other components know the round has ended; set by CheckWiner and not cleared
        /// anywhere in this class.
        /// </summary>
        public bool GetFinGame()
        {
            return finGame;
        }

        #region ShowHands

        /// <summary>
        /// Deals and fills the count labels; Shuffle itself starts the first turn.
        /// </summary>
        private void Game()
        {
            Shuffle(maxPlayer, cardDistribute);
            ShowCartas();
        }

        /// <summary>
        /// Re-runs a bot turn after waitTime, queued after a bot draws so it can try the new card;
        /// 2 is routed to player2Hand and 3 to player3Hand.
        /// </summary>
        private IEnumerator PlayerPlay(int player, float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (player == 2)
            {
                PlayersPlay(player2Hand, player);
            }
            else if (player == 3)
            {
                PlayersPlay(player3Hand, player);
            }
        }

        /// <summary>
        /// Targets of the name-built Invoke strings "Player" + n + "Play"; renaming any of the four
        /// breaks turn passing without a compile error. This one just shows seat 1's hand.
        /// </summary>
        private void Player1Play()
        {
            if (HandFirst && noFivetOros)
            {
            }
            Player1ShowHand();
        }

        /// <summary>
        /// Shows the guest's hand unless the round is over.
        /// </summary>
        private void Player2Play()
        {
            if (!finGame)
            {
                if (!HandFirst)
                {
                }
                Player2ShowHand();
            }
        }

        /// <summary>
        /// Runs seat 3 as the bot shown as BoT1; its turn message is shown only once the opening
        /// card is down.
        /// </summary>
        private void Player3Play()
        {
            if (!finGame)
            {
                if (!HandFirst)
                {
                    ShowText(translatorController.currentLanguage["Turnopara"] + " BoT1");
                }
                PlayersPlay(player3Hand, 3);
            }
        }

        /// <summary>
        /// Runs seat 4 as the bot shown as BoT2, under the same finGame and HandFirst checks as
        /// seat 3.
        /// </summary>
        private void Player4Play()
        {
            if (!finGame)
            {
                if (!HandFirst)
                {
                    ShowText(translatorController.currentLanguage["Turnopara"] + " BoT2");
                }
                PlayersPlay(player4Hand, 4);
            }
        }

        /// <summary>
        /// Shows a bot's pass message after a delay; player is the bot's display number, not its
        /// seat.
        /// </summary>
        private IEnumerator PasarTurno(int player, float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (soundController != null)
            {
                soundController.PlaySoundButtonClick();
            }
            ShowText("BoT" + player + " " + translatorController.currentLanguage["Pasaturno"]);
        }

        /// <summary>
        /// Takes one bot turn for seat player using playerHand. Before the opening card a bot only
        /// plays the oros "4" if it holds it. Afterwards it collects every legal card, plays the
        /// suit opening marked in playCard if any, else a random legal card; with nothing legal it
        /// draws once and queues PlayerPlay to retry after 2 s, and if it still cannot play it
        /// passes. The next seat is queued by name, wrapping past maxPlayer to seat 1.
        /// </summary>
        private void PlayersPlay(List<GameObject> playerHand, int player)
        {
            // While no one holds the oros "4", a bot turn starts by drawing; player - 1 maps seat
            // 3 to PickLetter's index 2 and player - 2 gives the BoT number. If the draw did not
            // bring the oros "4", a pass message follows 1.5 s later.
            if (noFivetOros)
            {
                PickLetter(player - 1);
                ShowText("BoT" + (player - 2) + " " + translatorController.currentLanguage["Cogecarta"]);
                if (Check5Oros(playerHand) == null)
                    StartCoroutine(PasarTurno(player - 2, 1.5f));
            }
            if (HandFirst)
            {

                GameObject auxObj = Check5Oros(playerHand);
                bool sitio = false;
                int auxTime = 0;

                // Placing the oros "4" opens Oros at 4 in both bounds and clears both start flags,
                // so later turns take the normal branch below.
                if (auxObj != null)
                {
                    PlaceCard(auxObj.layer, auxObj.tag);
                    DeleteCard(playerHand, auxObj.layer, auxObj.tag);
                    CurrentOrosMax = auxObj.tag;
                    CurrentOrosMin = auxObj.tag;
                    HandFirst = false;
                    noFivetOros = false;
                    sitio = true;
                    soundController.PlaySoundDealingCard();
                    ShowText("BoT" + (player - 2) + " " + translatorController.currentLanguage["Empieza"]);
                }

                // auxTime is 2 seconds after the bot opens and 0 when it could not, so control
                // moves on at once; while noFivetOros still holds, the delay is 3 seconds instead.
                if (sitio)
                {
                    sitio = false;
                    auxTime = 2;
                }
                // player + 1 > maxPlayer wraps the turn to seat 1, e.g. seat 3 at three seats or
                // seat 4 at four.
                if (player + 1 > maxPlayer)
                {
                    if (noFivetOros)
                    {
                        Invoke("Player" + 1 + "Play", 3f);
                    }
                    else
                    {
                        Invoke("Player" + 1 + "Play", auxTime);
                    }
                }
                else
                {
                    if (noFivetOros)
                    {
                        Invoke("Player" + (player + 1) + "Play", 3f);
                    }
                    else
                    {
                        Invoke("Player" + (player + 1) + "Play", auxTime);
                    }
                }
                ShowCartas();
            }
            else
            {
                // play records whether a card was laid this turn; auxHand gathers every legal card
                // before one is chosen.
                bool play = false;
                List<GameObject> auxHand = new List<GameObject>();

                for (int i = 0; i < playerHand.Count; i++)
                {
                    GameObject auxGo = playerHand[i];
                    // Tags hold card numbers; Convert.ToInt16 throws FormatException for a tag
                    // that is not numeric, so every card in a hand must be tagged with digits.
                    int auxNumber = System.Convert.ToInt16(auxGo.tag);

                    if (auxGo.layer == ESPADAS)
                    {

                        // A card fits if it is one above Max or one below Min of its suit; an
                        // unopened suit accepts only its "4". Example: Espadas at Min "4", Max "5"
                        // accepts espadas 3 and 6.
                        if (CurrentEspadasMax != "-1" && System.Convert.ToInt16(CurrentEspadasMax) + 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }
                        if (CurrentEspadasMin != "-1" && System.Convert.ToInt16(CurrentEspadasMin) - 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }

                        if (CurrentEspadasMax == "-1" && auxNumber == 4)
                        {
                            auxHand.Add(auxGo);

                            // When the bot can open this suit and also holds a same-suit card
                            // tagged 8, 9, 0 or 1, the "4" is marked in auxPlayCard and wins over
                            // the random pick below; the other three suits repeat this check.
                            for (int j = 0; j < playerHand.Count; j++)
                            {
                                GameObject auxGoOther = playerHand[j];
                                if (auxGoOther.layer == ESPADAS && (System.Convert.ToInt16(auxGoOther.tag) == 8 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 9 || System.Convert.ToInt16(auxGoOther.tag) == 0 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 1))
                                {

                                    playCard = true;
                                    auxPlayCard = auxGo;
                                }
                            }
                        }
                    }
                    if (auxGo.layer == OROS)
                    {
                        if (CurrentOrosMax != "-1" && System.Convert.ToInt16(CurrentOrosMax) + 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }
                        if (CurrentOrosMin != "-1" && System.Convert.ToInt16(CurrentOrosMin) - 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }

                        if (CurrentOrosMax == "-1" && auxNumber == 4)
                        {
                            auxHand.Add(auxGo);

                            for (int j = 0; j < playerHand.Count; j++)
                            {
                                GameObject auxGoOther = playerHand[j];
                                if (auxGoOther.layer == OROS && (System.Convert.ToInt16(auxGoOther.tag) == 8 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 9 || System.Convert.ToInt16(auxGoOther.tag) == 0 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 1))
                                {

                                    playCard = true;
                                    auxPlayCard = auxGo;
                                }
                            }
                        }
                    }

                    if (auxGo.layer == BASTOS)
                    {

                        if (CurrentBastosMax != "-1" && System.Convert.ToInt16(CurrentBastosMax) + 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }
                        if (CurrentBastosMin != "-1" && System.Convert.ToInt16(CurrentBastosMin) - 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }

                        if (CurrentBastosMax == "-1" && auxNumber == 4)
                        {
                            auxHand.Add(auxGo);

                            for (int j = 0; j < playerHand.Count; j++)
                            {
                                GameObject auxGoOther = playerHand[j];
                                if (auxGoOther.layer == BASTOS && (System.Convert.ToInt16(auxGoOther.tag) == 8 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 9 || System.Convert.ToInt16(auxGoOther.tag) == 0 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 1))
                                {

                                    playCard = true;
                                    auxPlayCard = auxGo;
                                }
                            }
                        }
                    }
                    if (auxGo.layer == COPAS)
                    {

                        if (CurrentCopasMax != "-1" && System.Convert.ToInt16(CurrentCopasMax) + 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }
                        if (CurrentCopasMin != "-1" && System.Convert.ToInt16(CurrentCopasMin) - 1 == auxNumber)
                        {
                            auxHand.Add(auxGo);
                        }

                        if (CurrentCopasMax == "-1" && auxNumber == 4)
                        {
                            auxHand.Add(auxGo);

                            for (int j = 0; j < playerHand.Count; j++)
                            {
                                GameObject auxGoOther = playerHand[j];
                                if (auxGoOther.layer == COPAS && (System.Convert.ToInt16(auxGoOther.tag) == 8 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 9 || System.Convert.ToInt16(auxGoOther.tag) == 0 ||
                                    System.Convert.ToInt16(auxGoOther.tag) == 1))
                                {

                                    playCard = true;
                                    auxPlayCard = auxGo;
                                }
                            }
                        }
                    }
                }
                // Random choice among legal cards. The chosen card is located in the hand and its
                // number decides which bound moves: 5 or above raises Max, 4 sets both, 3 or below
                // lowers Min. This matches the legality test because an opened suit keeps Min at
                // or below 4 and Max at or above 4; e.g. Oros at Min 3, Max 6 with a chosen oros 7
                // sets Max to "7".
                if (auxHand.Count > 0 && !playCard)
                {
                    int playCardAux = Random.Range(0, auxHand.Count);
                    for (int i = 0; i < playerHand.Count; i++)
                    {
                        if (playerHand[i] == auxHand[playCardAux])
                        {
                            if (auxHand[playCardAux].layer == ESPADAS)
                            {
                                if (System.Convert.ToInt16(auxHand[playCardAux].tag) >= 5)
                                {
                                    CurrentEspadasMax = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    // Stops the search once the card is down, so a bot plays one
                                    // card per turn.
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) == 4)
                                {
                                    CurrentEspadasMax = auxHand[playCardAux].tag;
                                    CurrentEspadasMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) <= 3)
                                {
                                    CurrentEspadasMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                            }
                            if (auxHand[playCardAux].layer == OROS)
                            {
                                if (System.Convert.ToInt16(auxHand[playCardAux].tag) >= 5)
                                {
                                    CurrentOrosMax = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) == 4)
                                {
                                    CurrentOrosMax = auxHand[playCardAux].tag;
                                    CurrentOrosMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) <= 3)
                                {
                                    CurrentOrosMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                            }
                            if (auxHand[playCardAux].layer == BASTOS)
                            {
                                if (System.Convert.ToInt16(auxHand[playCardAux].tag) >= 5)
                                {
                                    CurrentBastosMax = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) == 4)
                                {
                                    CurrentBastosMax = auxHand[playCardAux].tag;
                                    CurrentBastosMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) <= 3)
                                {
                                    CurrentBastosMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                            }
                            if (auxHand[playCardAux].layer == COPAS)
                            {
                                if (System.Convert.ToInt16(auxHand[playCardAux].tag) >= 5)
                                {
                                    CurrentCopasMax = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) == 4)
                                {
                                    CurrentCopasMax = auxHand[playCardAux].tag;
                                    CurrentCopasMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(auxHand[playCardAux].tag) <= 3)
                                {
                                    CurrentCopasMin = auxHand[playCardAux].tag;
                                    PlaceCardAndDelete(auxHand[playCardAux], playerHand);
                                    auxHand.Clear();
                                    play = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (playCard)
                {
                    // Plays the marked suit opening, setting both bounds of that suit to its tag.
                    playCard = false;
                    if (auxPlayCard.layer == ESPADAS)
                    {
                        CurrentEspadasMax = auxPlayCard.tag;
                        CurrentEspadasMin = auxPlayCard.tag;
                    }
                    else if (auxPlayCard.layer == OROS)
                    {
                        CurrentOrosMax = auxPlayCard.tag;
                        CurrentOrosMin = auxPlayCard.tag;
                    }
                    else if (auxPlayCard.layer == BASTOS)
                    {
                        CurrentBastosMax = auxPlayCard.tag;
                        CurrentBastosMin = auxPlayCard.tag;
                    }
                    else if (auxPlayCard.layer == COPAS)
                    {
                        CurrentCopasMax = auxPlayCard.tag;
                        CurrentCopasMin = auxPlayCard.tag;
                    }
                    PlaceCardAndDelete(auxPlayCard, playerHand);
                    auxHand.Clear();
                    play = true;
                }
                // No legal card: draw once if the pile has cards and this bot has not drawn yet
                // this turn, then PlayerPlay tries again in 2 seconds with the new card.
                if (!play && !HandFirst && auxDeck.Count > 0 && pickletter)
                {
                    pickletter = false;
                    PickLetter(player - 1);
                    ShowText("BoT" + (player - 2) + " " + translatorController.currentLanguage["Cogecarta"]);
                    StartCoroutine(PlayerPlay(player, 2f));
                }
                else if (!HandFirst && !play)
                {
                    // Reached when nothing fits after the draw or the pile is empty: the bot
                    // passes and pickletter is set back to true for its next turn.
                    play = false;
                    pickletter = true;
                    soundController.PlaySoundButtonClick();
                    ShowText("BoT" + (player - 2) + " " + translatorController.currentLanguage["Pasaturno"]);
                    if (player + 1 > maxPlayer)
                    {
                        Invoke("Player" + 1 + "Play", timeTurn);
                    }
                    else
                    {
                        Invoke("Player" + (player + 1) + "Play", timeTurn);
                    }
                }
                else
                {
                    // A card was played: pickletter is set back to true and the next seat follows
                    // after timeTurn.
                    pickletter = true;
                    soundController.PlaySoundDealingCard();
                    if (player + 1 > maxPlayer)
                    {
                        Invoke("Player" + 1 + "Play", timeTurn);
                    }
                    else
                    {
                        Invoke("Player" + (player + 1) + "Play", timeTurn);
                    }
                }
                // Runs after the next turn is already queued; a win drops that queued call through
                // CancelInvoke.
                CheckWiner();
            }
        }

        #endregion ShowHands

        /// <summary>
        /// Ends the round when a hand is empty, checking seats 1 to 4 in order and only seats that
        /// exist, since unused seats hold empty lists. Only a win by seat 1 is scored: the points
        /// go to the user, the leaderboard score is sent and the app data saved. The end panel and
        /// interstitial follow one second later.
        /// </summary>
        private void CheckWiner()
        {
            if (player1Hand.Count == 0)
            {
                finGame = true;
                guiController.PanelGanador(name + " " + translatorController.currentLanguage["Esganador"]);
                if(score < 2)
                {
                    score = 2;
                }
                user.AddPoint(score);
                leaderboardController.SendScore();
                appController.SaveData();
                ShowText(string.Empty);
                // Drops every pending Invoke on this component, including queued turns; it must
                // come before the Invoke below, which would otherwise be cancelled too.
                CancelInvoke();
            }
            else if (player2Hand.Count == 0 && maxPlayer >= 2)
            {
                finGame = true;
                guiController.PanelGanador(translatorController.currentLanguage["Invitado"] + " " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }
            else if (player3Hand.Count == 0 && maxPlayer >= 3)
            {
                finGame = true;
                guiController.PanelGanador("BoT1 " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }
            else if (player4Hand.Count == 0 && maxPlayer >= 4)
            {
                finGame = true;
                guiController.PanelGanador("BoT2 " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }
            if (finGame)
            {
                Invoke("PanelShowAndAdvertising", 1f);
            }
            ShowCartas();
        }

        /// <summary>
        /// Closes the panel at once and shows the interstitial one second later through the
        /// coroutine below.
        /// </summary>
        private void PanelShowAndAdvertising()
        {
            StartCoroutine(ShowAdvertising(1f));
            guiController.ShowPanel(false);
        }

        private IEnumerator ShowAdvertising(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            publicityController.ShowInterstitial();
        }

        /// <summary>
        /// Writes each seat's card count into its label.
        /// </summary>
        private void ShowCartas()
        {
            msgPlayer1.text = player1Hand.Count.ToString();
            msgPlayer2.text = player2Hand.Count.ToString();
            msgPlayer3.text = player3Hand.Count.ToString();
            msgPlayer4.text = player4Hand.Count.ToString();
        }

        /// <summary>
        /// Removes hand entries whose suit layer and tag match; this is how a clicked on-screen
        /// copy finds its deck entry, since Instantiate copies layer and tag.
        /// </summary>
        private void DeleteCard(List<GameObject> playerHand, int Palo, string Tag)
        {
            for (int i = 0; i < playerHand.Count; i++)
            {
                GameObject auxGo = playerHand[i];
                if (auxGo.layer == Palo && auxGo.tag == Tag)
                {
                    playerHand.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Handles a human click while turn is set, for the seat in currendPlayer. Clicking the
        /// pile draws one card if the hand has no legal move and none was drawn this turn. During
        /// HandFirst only the oros "4" is accepted; afterwards a card that extends its suit is
        /// placed, its on-screen copy destroyed, the winner checked and the next seat queued.
        /// </summary>
        private void Update()
        {
            if (Input.GetMouseButtonDown(0) && turn)
            {
                List<GameObject> auxHand = new List<GameObject>();
                if (currendPlayer == 1)
                {
                    // auxHand refers to the real hand list, so removals below change the seat's
                    // hand.
                    auxHand = player1Hand;
                }
                else if (currendPlayer == 2)
                {
                    auxHand = player2Hand;
                }
                RaycastHit2D hitObj = new RaycastHit2D();
                // A RaycastAll with zero direction returns the colliders under the pointer on the
                // card and pile layers.
                RaycastHit2D[] hits =
                    Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 50f,
                    LayerMask.GetMask("Espadas",
                    "Oros",
                    "Bastos",
                    "Copas",
                    "RemainingCards"));
                if (hits.Length > 0)
                {
                    // Every branch takes the current hit, so hitObj ends as the last element of
                    // hits.
                    foreach (RaycastHit2D auxObj in hits)
                    {
                        if (auxObj.transform.gameObject.GetComponentInChildren<SpriteRenderer>().sortingOrder == 1)
                        {
                            hitObj = auxObj;
                        }
                        else if (auxObj.transform.gameObject.layer == REMAININGCARDS)
                        {
                            hitObj = auxObj;
                        }
                        else
                        {
                            hitObj = auxObj;
                        }
                    }
                }
                else
                {
                    // With no hits hitObj is the default value, its transform is null and the
                    // click is ignored.
                    if (hitObj.transform == null) return;
                    hitObj = hits[0];
                }
                GameObject go = hitObj.transform.gameObject;
                if (go.layer == REMAININGCARDS)
                {
                    // One draw per turn, and only when no card in the hand fits; otherwise the
                    // player is told they have cards or that it is still their turn.
                    if (takeCard)
                    {
                        if (!CheckHand(auxHand))
                        {
                            takeCard = false;
                            checkTakeCard = false;
                            PickLetter(currendPlayer - 1);
                            PlayerHandShow(auxHand);
                            // Returns so the drawn card is not also handled as a play in the same
                            // click.
                            return;
                        }
                        else
                        {
                            Debug.Log("TTT Cartas 1");
                            ShowText(translatorController.currentLanguage["Tienescartas"]);
                        }
                    }
                    else if (CheckHand(auxHand))
                    {
                        Debug.Log("TTT Cartas 2");
                        ShowText(translatorController.currentLanguage["Tienescartas"]);
                    }
                    else
                    {
                        ShowText(translatorController.currentLanguage["Tetoca"]);
                    }
                }
                if (HandFirst)
                {
                    if (go.layer == OROS && go.tag == "4")
                    {
                        HandFirst = false;
                        noFivetOros = false;
                        soundController.PlaySoundDealingCard();
                        DeleteCard(auxHand, go.layer, go.tag);
                        PlaceCard(go.layer, go.tag);
                        // Unity defers Destroy to the end of the frame, so go.tag is still
                        // readable on the following lines.
                        Destroy(go);
                        ShowCartas();
                        // Oros opens with both bounds at 4, so oros 3 and 5 become playable.
                        CurrentOrosMax = go.tag;
                        CurrentOrosMin = go.tag;
                        takeCard = true;
                        checkTakeCard = true;
                        if (currendPlayer == 1)
                        {
                            ShowText(name + " " + translatorController.currentLanguage["Empieza"]);
                        }
                        else
                        {
                            ShowText(translatorController.currentLanguage["Invitado"] + " " + translatorController.currentLanguage["Empieza"]);
                        }
                        // Turn order among humans: seat 1 hands to the guest; the guest hands to
                        // bot seat 3 when there are more than two seats, else back to seat 1.
                        if (currendPlayer == 1)
                        {
                            Invoke("Player2ShowHand", timeEntrePartida);
                            turn = false;
                        }
                        else if (currendPlayer == 2 && maxPlayer > 2)
                        {
                            Invoke("Player" + 3 + "Play", 1f);
                            turn = false;
                        }
                        else if (currendPlayer == 2)
                        {
                            Invoke("Player1ShowHand", timeEntrePartida);
                            turn = false;
                        }
                        CheckWiner();
                    }
                }
                else if (go.layer != REMAININGCARDS)
                {
                    // Same legality rule as CheckHand, but here the bound moved is the end that
                    // was extended, and the clicked copy go is destroyed.
                    GameObject auxGo = go;
                    int auxGoNumber = System.Convert.ToInt16(auxGo.tag);

                    if (auxGo.layer == ESPADAS)
                    {
                        if (CurrentEspadasMax != "-1" && System.Convert.ToInt16(CurrentEspadasMax) + 1 == auxGoNumber)
                        {
                            CurrentEspadasMax = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentEspadasMin != "-1" && System.Convert.ToInt16(CurrentEspadasMin) - 1 == auxGoNumber)
                        {
                            CurrentEspadasMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentEspadasMax == "-1" && auxGoNumber == 4)
                        {
                            CurrentEspadasMax = auxGo.tag;
                            CurrentEspadasMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                    }
                    if (auxGo.layer == OROS)
                    {
                        if (CurrentOrosMax != "-1" && System.Convert.ToInt16(CurrentOrosMax) + 1 == auxGoNumber)
                        {
                            CurrentOrosMax = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentOrosMin != "-1" && System.Convert.ToInt16(CurrentOrosMin) - 1 == auxGoNumber)
                        {
                            CurrentOrosMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentOrosMax == "-1" && auxGoNumber == 4)
                        {
                            CurrentOrosMax = auxGo.tag;
                            CurrentOrosMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                    }

                    if (auxGo.layer == BASTOS)
                    {
                        if (CurrentBastosMax != "-1" && System.Convert.ToInt16(CurrentBastosMax) + 1 == auxGoNumber)
                        {
                            CurrentBastosMax = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentBastosMin != "-1" && System.Convert.ToInt16(CurrentBastosMin) - 1 == auxGoNumber)
                        {
                            CurrentBastosMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentBastosMax == "-1" && auxGoNumber == 4)
                        {
                            CurrentBastosMax = auxGo.tag;
                            CurrentBastosMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                    }
                    if (auxGo.layer == COPAS)
                    {
                        if (CurrentCopasMax != "-1" && System.Convert.ToInt16(CurrentCopasMax) + 1 == auxGoNumber)
                        {
                            CurrentCopasMax = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentCopasMin != "-1" && System.Convert.ToInt16(CurrentCopasMin) - 1 == auxGoNumber)
                        {
                            CurrentCopasMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                        if (CurrentCopasMax == "-1" && auxGoNumber == 4)
                        {
                            CurrentCopasMax = auxGo.tag;
                            CurrentCopasMin = auxGo.tag;
                            PlaceCardAndDelete(auxGo, auxHand, go);
                            placeCard = true;
                        }
                    }

                    // CheckWiner runs before the next turn is queued, so the !finGame guards stop
                    // a turn being scheduled after a win.
                    if (placeCard)
                    {
                        soundController.PlaySoundDealingCard();
                        CheckWiner();
                        placeCard = false;
                        turn = false;
                        takeCard = true;
                        checkTakeCard = true;
                        if (currendPlayer == 1 && !finGame)
                        {
                            Invoke("Player2ShowHand", timeEntrePartida);
                        }
                        else if (currendPlayer == 2 && !finGame && maxPlayer > 2)
                        {
                            Invoke("Player" + 3 + "Play", 1f);
                        }
                        else if (currendPlayer == 2 && !finGame)
                        {
                            Invoke("Player1ShowHand", timeEntrePartida);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public pass action for the current human seat. With a legal card the pass is refused;
        /// with none, the player must first draw while the pile has cards and no draw was made this
        /// turn. A pass is accepted once the opening card is down or while noFivetOros holds, and
        /// costs one point of score.
        /// </summary>
        public void TurnPass()
        {
            if (turn)
            {
                List<GameObject> auxHand = new List<GameObject>();
                if (currendPlayer == 1)
                {
                    auxHand = player1Hand;
                }
                else if (currendPlayer == 2)
                {
                    auxHand = player2Hand;
                }
                if (!CheckHand(auxHand))
                {
                    // Must draw first: the pile is not empty and no draw was made this turn.
                    if (auxDeck.Count > 0 && checkTakeCard)
                    {
                        ShowText(translatorController.currentLanguage["Tienescoger"]);
                    }
                    else if (!HandFirst || noFivetOros)
                    {
                        if (currendPlayer == 1)
                        {
                            ShowText(name + " " + translatorController.currentLanguage["Pasaturno"]);
                        }
                        else if (currendPlayer == 2)
                        {
                            ShowText(translatorController.currentLanguage["Invitado"] + " " + translatorController.currentLanguage["Pasaturno"]);
                        }
                        Score();
                        if (currendPlayer == 1)
                        {
                            Invoke("Player2ShowHand", timeEntrePartida);
                        }
                        else if (currendPlayer == 2 && maxPlayer > 2)
                        {
                            Invoke("Player" + 3 + "Play", 1f);
                        }
                        else if (currendPlayer == 2)
                        {
                            Invoke("Player1ShowHand", timeEntrePartida);
                        }
                        placeCard = false;
                        turn = false;
                        takeCard = true;
                        checkTakeCard = true;
                    }
                }
                else
                {
                    ShowText(translatorController.currentLanguage["Tienescartas"]);
                }
                soundController.PlaySoundButtonClick();
            }
        }

        /// <summary>
        /// Shows the card on the table, removes it from the hand and, for human clicks, destroys
        /// the on-screen copy passed as aux; bots pass none, and PlayerHandShow is only called for
        /// the two human hands.
        /// </summary>
        private void PlaceCardAndDelete(GameObject card, List<GameObject> playerHand, GameObject aux = null)
        {
            PlaceCard(card.layer, card.tag);
            DeleteCard(playerHand, card.layer, card.tag);
            if (aux != null)
            {
                Destroy(aux);
            }
        }

        #region Shuffle
        /// <summary>
        /// Deals letters cards one at a time round-robin, then finds who holds the oros "4" and
        /// starts the first holder in seat order. Example: three seats and 40 cards give seat 1
        /// fourteen cards and seats 2 and 3 thirteen each; any cards left over stay in auxDeck as
        /// the draw pile.
        /// </summary>
        private void Shuffle(int players, int letters)
        {
            // Same list object as deck, not a copy.
            auxDeck = deck;
            for (int i = 0; i < letters; i++)
            {
                // Each step takes a random card from what remains, so the deal itself does the
                // shuffling; the seat cursor advances after every card.
                int aux = Random.Range(0, auxDeck.Count);
                GameObject auxcard = auxDeck[aux];
                if (countPlayers == 1)
                {
                    player1Hand.Add(auxcard);
                }
                else if (countPlayers == 2)
                {
                    player2Hand.Add(auxcard);
                }
                else if (countPlayers == 3)
                {
                    player3Hand.Add(auxcard);
                }
                else if (countPlayers == 4)
                {
                    player4Hand.Add(auxcard);
                }
                auxDeck.RemoveAt(aux);
                countPlayers++;
                if (countPlayers > players)
                {
                    countPlayers = 1;
                }
            }
            GameObject p1 = null;
            GameObject p2 = null;
            GameObject p3 = null;
            GameObject p4 = null;
            // noFivetOros is set only when no dealt hand holds the oros "4".
            if (maxPlayer == 2)
            {
                p1 = Check5Oros(player1Hand);
                p2 = Check5Oros(player2Hand);
                if (p1 == null && p2 == null)
                {
                    noFivetOros = true;
                }
            }
            if (maxPlayer == 3)
            {
                p1 = Check5Oros(player1Hand);
                p2 = Check5Oros(player2Hand);
                p3 = Check5Oros(player3Hand);
                if (p1 == null && p2 == null && p3 == null)
                {
                    noFivetOros = true;
                }
            }
            if (maxPlayer == 4)
            {
                p1 = Check5Oros(player1Hand);
                p2 = Check5Oros(player2Hand);
                p3 = Check5Oros(player3Hand);
                p4 = Check5Oros(player4Hand);
                if (p1 == null && p2 == null && p3 == null && p4 == null)
                {
                    noFivetOros = true;
                }
            }
            // With no holder, two seats start at seat 1 and three seats at bot seat 3.
            if (noFivetOros && maxPlayer == 2)
            {
                Player1ShowHand();
            }
            else if (noFivetOros && maxPlayer == 3)
            {
                Player3Play();
            }
            // Otherwise the first holder in seat order takes the opening turn.
            if (p1 != null)
            {
                Player1ShowHand();
            }
            else if (p2 != null)
            {
                Player2ShowHand();
            }
            else if (p3 != null)
            {
                Player3Play();
            }
            else if (p4 != null)
            {
                Player4Play();
            }
        }
        #endregion Shuffle

        /// <summary>
        /// Hands control to seat 1: enables clicks, points Update and TurnPass at seat 1, shows the
        /// turn panel and lays out the hand.
        /// </summary>
        private void Player1ShowHand()
        {
            turn = true;
            currendPlayer = 1;
            panel2Player.SetActive(true);
            text2Player.text = translatorController.currentLanguage["Tetoca"] + " " + name;
            ShowText(translatorController.currentLanguage["Tetoca"] + " " + name);
            PlayerHandShow(player1Hand);
        }

        /// <summary>
        /// Same as Player1ShowHand for the guest in seat 2.
        /// </summary>
        private void Player2ShowHand()
        {
            turn = true;
            currendPlayer = 2;
            panel2Player.SetActive(true);
            text2Player.text = translatorController.currentLanguage["Tetoca"] + " " + translatorController.currentLanguage["Invitado"];
            ShowText(translatorController.currentLanguage["Tetoca"] + " " + translatorController.currentLanguage["Invitado"]);
            PlayerHandShow(player2Hand);
        }

        /// <summary>
        /// Public handler that deactivates the turn panel.
        /// </summary>
        public void QuitPanelPlayer2()
        {
            panel2Player.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the shown hand as fresh copies placed in the slot array used for this table
        /// size. A hand of 11 or more cards is drawn at sorting order -2, smaller hands at 1. The
        /// slot array needs at least as many entries as the hand has cards.
        /// </summary>
        private void PlayerHandShow(List<GameObject> baraja)
        {
            // Old copies are destroyed before the new ones are placed into the same slots.
            ClearCards();
            for (int i = 0; i < baraja.Count; i++)
            {
                GameObject go = Instantiate(baraja[i]);
                if (baraja.Count >= 11)
                {
                    go.GetComponentInChildren<SpriteRenderer>().sortingOrder = -2;
                }
                else
                {
                    go.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
                }
                // Two and three seats share playerTwoHand; four seats use playerHand, matching the
                // choice in ClearCards.
                if (maxPlayer == 2)
                {
                    go.transform.parent = playerTwoHand[i].transform;
                }
                else if (maxPlayer == 3)
                {
                    go.transform.parent = playerTwoHand[i].transform;
                }
                else if (maxPlayer == 4)
                {
                    go.transform.parent = playerHand[i].transform;
                }
                // Each copy sits exactly on its slot's position.
                go.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        /// <summary>
        /// Destroys every object under each slot of the current slot array except those tagged
        /// "Destroy". GetComponentsInChildren&lt;Transform&gt; includes the slot itself, so a slot
        /// must carry that tag to survive.
        /// </summary>
        private void ClearCards()
        {
            GameObject[] auxPlayerHand;
            if (maxPlayer == 4)
            {
                auxPlayerHand = playerHand;
            }
            else
            {
                auxPlayerHand = playerTwoHand;
            }
            for (int i = 0; i < auxPlayerHand.Length; i++)
            {
                Transform[] auxTransform = auxPlayerHand[i].GetComponentsInChildren<Transform>();
                for (int j = 0; j < auxTransform.Length; j++)
                {
                    if (auxTransform[j].gameObject.tag != "Destroy")
                    {
                        Destroy(auxTransform[j].gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Activates every table card whose layer and tag match the played card.
        /// </summary>
        private void PlaceCard(int Palo, string tag)
        {
            for (int i = 0; i < tableLetters.Length; i++)
            {
                GameObject auxGo = tableLetters[i];
                if (auxGo.layer == Palo && auxGo.tag == tag)
                {
                    auxGo.SetActive(true);
                }
            }
        }
        #region Util
        /// <summary>
        /// Returns the first oros card tagged "4" in the hand, or null; that card opens the game
        /// and settles who starts.
        /// </summary>
        private GameObject Check5Oros(List<GameObject> hand)
        {
            for (int i = 0; i < hand.Count; i++)
            {
                GameObject go = hand[i];
                if (go.layer == OROS && go.tag == "4")
                {
                    return go;
                }
            }
            return null;
        }
        #endregion Util


        private void ShowText(string texto)
        {
            msg.text = texto;
        }

        /// <summary>
        /// Reports whether any card in the hand fits the table now, by the same one-above-Max,
        /// one-below-Min rule used for placing. For an unopened suit only the oros "4" counts
        /// before the opening card, since the other suits' "4" checks require !HandFirst. Example:
        /// Bastos unopened, HandFirst false and a bastos 4 in hand gives true; an empty hand gives
        /// false.
        /// </summary>
        private bool CheckHand(List<GameObject> auxHand)
        {
            foreach (GameObject auxGo in auxHand)
            {
                int auxGoNumber = System.Convert.ToInt16(auxGo.tag);

                if (auxGo.layer == ESPADAS)
                {
                    if (CurrentEspadasMax != "-1" && System.Convert.ToInt16(CurrentEspadasMax) + 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentEspadasMin != "-1" && System.Convert.ToInt16(CurrentEspadasMin) - 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentEspadasMax == "-1" && auxGoNumber == 4 && !HandFirst)
                    {
                        return true;
                    }
                }
                if (auxGo.layer == OROS)
                {
                    if (CurrentOrosMax != "-1" && System.Convert.ToInt16(CurrentOrosMax) + 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentOrosMin != "-1" && System.Convert.ToInt16(CurrentOrosMin) - 1 == auxGoNumber)
                    {
                        return true;
                    }
                    // No HandFirst test here, so the oros "4" counts as playable both for the
                    // opening and whenever Oros is unopened.
                    if (CurrentOrosMax == "-1" && auxGoNumber == 4)
                    {
                        return true;
                    }
                }

                if (auxGo.layer == BASTOS)
                {
                    if (CurrentBastosMax != "-1" && System.Convert.ToInt16(CurrentBastosMax) + 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentBastosMin != "-1" && System.Convert.ToInt16(CurrentBastosMin) - 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentBastosMax == "-1" && auxGoNumber == 4 && !HandFirst)
                    {
                        return true;
                    }
                }
                if (auxGo.layer == COPAS)
                {
                    if (CurrentCopasMax != "-1" && System.Convert.ToInt16(CurrentCopasMax) + 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentCopasMin != "-1" && System.Convert.ToInt16(CurrentCopasMin) - 1 == auxGoNumber)
                    {
                        return true;
                    }
                    if (CurrentCopasMax == "-1" && auxGoNumber == 4 && !HandFirst)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
