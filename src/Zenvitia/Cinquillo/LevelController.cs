/*
 * Runs a suit-building card round between the human, who is always player 1, and one to three bots
 * numbered 2 to 4. Start reads settings and services from AppController, names the bots and calls
 * Game, which deals the deck in rotation and gives the first turn to player 2. Turns chain through
 * Invoke on method names built as "Player" + n + "Play", wrapping past maxPlayer back to
 * Player1Play; that method only enables the clicks handled in Update and TurnPass. Each card is a
 * GameObject whose layer is its suit and whose tag is its rank, and every move is checked against
 * per-suit Max/Min strings that record the run on the table. CheckWiner ends the round on the
 * first empty hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Zenvitia.Cinquillo
{
    /// <summary>
    /// State is shared through fields rather than parameters. The Current* bounds, HandFirst,
    /// noFivetOros and the turn flags are read both by the bot logic in PlayersPlay and by the
    /// human input in Update, so a change to how one side updates them must be mirrored in the
    /// other.
    /// </summary>
    public class LevelController : MonoBehaviour
    {
        /// <summary>
        /// Suit constants are Unity layer indices compared with GameObject.layer. They must match
        /// the layers named "Espadas", "Oros", "Bastos" and "Copas" in Update's raycast mask, or
        /// clicked cards will fall into no suit branch.
        /// </summary>
        private const int ESPADAS = 8;
        private const int OROS = 9;
        private const int BASTOS = 10;
        private const int COPAS = 11;
        /// <summary>
        /// Layer index of the clickable draw pile; a hit on this layer means "draw a card" rather
        /// than "play a card".
        /// </summary>
        private const int REMAININGCARDS = 12;

        /// <summary>
        /// Receives the winner text and the panel toggles; ShowPanel and PanelShowAndAdvertising
        /// forward to it.
        /// </summary>
        public GuiController guiController;

        /// <summary>
        /// Single status line written by ShowText; every turn, draw and pass message replaces the
        /// previous one.
        /// </summary>
        public Text msg;
        public Text namePlayer;
        /// <summary>
        /// Card-count labels for the four seats, refreshed by ShowCartas from the four hand lists.
        /// </summary>
        public Text msgPlayer1;
        public Text msgPlayer2;
        public Text msgPlayer3;
        public Text msgPlayer4;

        /// <summary>
        /// Bot avatars. Start activates the first one for two or more players, the second for three
        /// or more, and the third only for four.
        /// </summary>
        public GameObject imagenPlayer2;
        public GameObject imagenPlayer3;
        public GameObject imagenPlayer4;

        public Text textBot1;
        public Text textBot2;
        public Text textBot3;

        /// <summary>
        /// Draw-pile visuals: remainingCards is hidden in four-player games, while PickLetter
        /// destroys remainingCards1 when one card is left in auxDeck and remainingCards2 when none
        /// is.
        /// </summary>
        public GameObject remainingCards;
        public GameObject remainingCards1;
        public GameObject remainingCards2;

        /// <summary>
        /// deck holds the card prefabs; Shuffle removes from it as it deals, and auxDeck is the
        /// pile that PickLetter later draws from.
        /// </summary>
        public List<GameObject> deck;
        private List<GameObject> auxDeck;
        /// <summary>
        /// Slot parents for the human's displayed cards: playerTwoHand is used with two or three
        /// players, playerHand with four, and PlayerHandShow indexes them by hand position.
        /// tableLetters holds one object per card on the table, shown by PlaceCard when that card
        /// is played.
        /// </summary>
        public GameObject[] playerHand;
        public GameObject[] playerTwoHand;
        public GameObject[] playerThreeHand;
        public GameObject[] tableLetters;

        /// <summary>
        /// Service references copied from AppController in Start; they stay null if no
        /// AppController instance exists.
        /// </summary>
        private AppController appController;
        private SoundController soundController;
        private PublicityController publicityController;
        private TranslatorController translatorController;
        private User user;
        private LeaderboardController leaderboardController;

        /// <summary>
        /// Hands hold the prefab references dealt from deck. The human's on-screen cards are
        /// clones, so removal from these lists goes by suit layer and rank tag rather than by
        /// reference.
        /// </summary>
        private List<GameObject> player1Hand;
        private List<GameObject> player2Hand;
        private List<GameObject> player3Hand;
        private List<GameObject> player4Hand;

        /// <summary>
        /// Display name of the human, used in messages and on the winner panel.
        /// </summary>
        private string name;

        /// <summary>
        /// True when no dealt hand holds the oros card tagged "4". The opening then cannot be made,
        /// and bots draw each turn until someone gets that card.
        /// </summary>
        private bool noFivetOros = false;
		/// <summary>
		/// True only during the human's turn; it gates both Update's click handling and TurnPass.
		/// </summary>
		private bool turn = false;
		/// <summary>
		/// Set when a human click lands a card, which tells Update to end the turn.
		/// </summary>
		private bool placeCard = false;
        /// <summary>
        /// Set during a bot's scan when it must open a suit with auxPlayCard; this overrides the
        /// random choice among candidates.
        /// </summary>
        private bool playCard = false;
        private GameObject auxPlayCard;
        /// <summary>
        /// Set by CheckWiner; the bot turn methods check it before playing.
        /// </summary>
        private bool finGame = false;

        /// <summary>
        /// Defaults used only if AppController is absent; Start overwrites both.
        /// </summary>
        private int maxPlayer = 4;
        private int cardDistribute = 40;
        /// <summary>
        /// Dealing cursor for Shuffle, cycling from 1 up to the player count.
        /// </summary>
        private int countPlayers = 1;

        /// <summary>
        /// Top and bottom rank tag placed for each suit, as strings; "-1" means the suit is not
        /// open yet. A card fits when its rank is Max + 1 or Min - 1, and the card tagged "4" opens
        /// an unopened suit by setting both bounds. Example: oros at Max "6" and Min "3" accepts
        /// tags 7 and 2.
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
        /// True until the opening oros card tagged "4" is placed; while it is set, only that card
        /// may be played.
        /// </summary>
        private bool HandFirst = true;

        /// <summary>
        /// Delay in seconds before a bot hands the turn on in the normal phase.
        /// </summary>
        private float timeTurn = 1.5f;
        /// <summary>
        /// Points for a human win. It starts at 5, Score lowers it by one on each human pass, and
        /// CheckWiner raises anything below 2 to 2. Example: four passes leave 1, so 2 points are
        /// awarded.
        /// </summary>
        private int score = 5;

        /// <summary>
        /// Pool of unused bot names; nameRandom removes each pick, so bots in three- or four-player
        /// games get different names.
        /// </summary>
        private List<string> auxName;
        private string bot1;
        private string bot2;
        private string bot3;
        /// <summary>
        /// takeCard and checkTakeCard stay true until the human draws in the current turn; playing
        /// or passing resets both.
        /// </summary>
        private bool takeCard = true;
        private bool checkTakeCard = true;
        /// <summary>
        /// Bot counterpart of the draw flags: true while the current bot may still draw once this
        /// turn.
        /// </summary>
        private bool pickletter = true;

        /// <summary>
        /// Offset from a bot's player number to its name: player 2 maps to 0 (bot1), player 3 to 1
        /// (bot2) and player 4 to 2 (bot3).
        /// </summary>
        private int restaName = 2;

        // Use this for initialization
        void Start()
        {
            appController = AppController.GetInstance();
            if (appController != null)
            {
                soundController = appController.soundController;
                publicityController = appController.publicityController;
                leaderboardController = appController.leaderboardController;
                translatorController = appController.translatorController;
                user = appController.user;               
                // maxPlayer is read before nameRandom, which decides from it how many bot names to
                // draw.
                maxPlayer = appController.maxPlayer;
                cardDistribute = appController.cardDistribute;
                // The translated default name is kept only when there is no user or the user name
                // is empty.
                name = translatorController.currentLanguage["Jugador"];
                nameRandom();
                if ( user != null && !string.IsNullOrEmpty(user.name) )
                {
                    name = user.name;
                    this.namePlayer.text = user.name;
                }
                else
                {
                    this.namePlayer.text = name;
                }                                            
            }

            // The hands must exist before Game runs, since Shuffle adds to them.
            this.player1Hand = new List<GameObject>();
            this.player2Hand = new List<GameObject>();
            this.player3Hand = new List<GameObject>();
            this.player4Hand = new List<GameObject>();
            
            if ( this.maxPlayer >= 2 )
            {
                imagenPlayer2.SetActive(true);
                if ( textBot1 != null)
                textBot1.text = bot1;
            }
            
            if ( this.maxPlayer >= 3 )
            {
                imagenPlayer3.SetActive(true);
                if (textBot2 != null)
                    textBot2.text = bot2;
            }
            
            // The draw-pile object is hidden only in four-player games.
            if ( this.maxPlayer == 4 )
            {
                remainingCards.SetActive(false);
                imagenPlayer4.SetActive(true);
                if (textBot3 != null)
                    textBot3.text = bot3;
            }
            // Deals and schedules the first bot turn; everything above must be set up first.
            Game();
        }

        /// <summary>
        /// Picks one name for two players, and two or three distinct names for three or four
        /// players. Each pick is removed from a copy, so AppController's list is left unchanged and
        /// no name repeats. Random.Range with int bounds excludes the upper bound, so the index
        /// stays valid as the copy shrinks.
        /// </summary>
        void nameRandom()
        {
            auxName = new List<string>(appController.nameList);
            
            if (this.maxPlayer == 2)
            {
                int x = Random.Range(0, auxName.Count);
                bot1 = auxName[x];
            }
            
            if ( this.maxPlayer == 3 )
            {
                int x = 0;
                x = Random.Range(0, auxName.Count);
                bot1 = auxName[x];
                auxName.RemoveAt(x);
                x = Random.Range(0, auxName.Count);
                bot2 = auxName[x];
                auxName.RemoveAt(x);
            }
            
            if ( this.maxPlayer == 4 )
            {
                int x = 0;
                x = Random.Range(0, auxName.Count);
                bot1 = auxName[x];
                auxName.RemoveAt(x);
                x = Random.Range(0, auxName.Count);
                bot2 = auxName[x];
                auxName.RemoveAt(x);
                x = Random.Range(0, auxName.Count);
                bot3 = auxName[x];
                auxName.RemoveAt(x);
            }
        }

        /// <summary>
        /// Public entry that asks guiController to show its panel.
        /// </summary>
        public void ShowPanel()
        {
            guiController.ShowPanel(true); 
        }

       
        /// <summary>
        /// Moves a random card from auxDeck into a hand chosen by a zero-based index: 0 for the
        /// human, 1 for player 2 and 2 for player 3. Only the human's display is rebuilt, because
        /// bot cards are never drawn on screen; the count labels are refreshed for all seats.
        /// </summary>
        void PickLetter( int player )
        {
            if (soundController != null)
            {                
                soundController.PlaySoundFlipCard();
            }
            
            int x = Random.Range(0, auxDeck.Count);
            GameObject card = auxDeck[x];
            if ( player == 0 )
            {                
                this.player1Hand.Add(card);
            }
            else if ( player == 1 )
            {                
                this.player2Hand.Add(card);
            }
            else if ( player == 2 )
            {                
                this.player3Hand.Add(card);
            }
            auxDeck.RemoveAt(x);

            // The pile visuals shrink as the deck empties: one image goes when one card is left,
            // the other at zero.
            if ( auxDeck.Count == 1 )
            {
                Destroy(remainingCards1);
            }
            else if ( auxDeck.Count == 0 )
            {
                Destroy(remainingCards2);
            }

            if ( player == 0 )
            {
                PlayerHandShow();
            }

            ShowCartas();
        }

        /// <summary>
        /// Lowers only the win reward; it is called on each human pass.
        /// </summary>
        void Score()
        {
            score--;
            
            
        }

        /// <summary>
        /// Lets other components ask whether the round is over.
        /// </summary>
        public bool GetFinGame()
        {
            return finGame;
        }

        /// <summary>
        /// Deals, shows the counts and the opening prompt, then gives player 2 the first turn after
        /// 1.5 seconds, so the human plays last in the first round.
        /// </summary>
        void Game()
        {
            Shuffle(this.maxPlayer, this.cardDistribute);
            ShowCartas();
            ShowText(translatorController.currentLanguage["Empieza5"]);            
            Invoke("Player2Play", 1.5f);
        }

        /// <summary>
        /// Retries a bot's turn after waitTime. PlayersPlay starts it after that bot drew a card,
        /// so the second pass sees the new card with pickletter already false.
        /// </summary>
        IEnumerator PlayerPlay( int player ,float waitTime )
        {
            yield return new WaitForSeconds(waitTime);
            if ( player == 2 )
            {
                PlayersPlay(this.player2Hand, player);
            }
            else if ( player == 3 )
            {
                PlayersPlay(this.player3Hand, player);
            }
        }

        /// <summary>
        /// Hands control to the human. No prompt is shown while the opening is pending and someone
        /// holds the opening card; otherwise the your-turn text appears. Clicks and TurnPass act
        /// only once turn is true.
        /// </summary>
        void Player1Play()
        {
            if ( !HandFirst || noFivetOros )
            {
                ShowText(translatorController.currentLanguage["Tetoca"]);
            }
            
            turn = true;
        }

        /// <summary>
        /// Bot turn for player 2. The turn announcement is skipped during the opening so the
        /// opening messages stay visible; Player3Play and Player4Play follow the same pattern for
        /// bot2 and bot3.
        /// </summary>
        void Player2Play()
        {
            if (!finGame)
            {
                if ( !HandFirst )
                {
                    ShowText(translatorController.currentLanguage["Turnopara"] + " " + bot1);
                }
            
                PlayersPlay(this.player2Hand, 2);
            }            
        }

        void Player3Play()
        {
            if (!finGame)
            {
                if ( !HandFirst )
                {
                    ShowText(translatorController.currentLanguage["Turnopara"] + " " + bot2);
                }
            
                PlayersPlay(this.player3Hand, 3);
            }
        }
        
        void Player4Play()
        {
            if (!finGame)
            {
                if ( !HandFirst )
                {
                    ShowText(translatorController.currentLanguage["Turnopara"] + " " + bot3);
                }
            
                PlayersPlay(this.player4Hand, 4);
            }
        }

        /// <summary>
        /// Delayed pass message for a bot that drew during the opening and still has no opening
        /// card. It only plays a sound and shows text; PlayersPlay schedules the next turn itself.
        /// </summary>
        IEnumerator PasarTurno(int player, float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (soundController != null)
            {                
                soundController.PlaySoundButtonClick();
            }
            
            if ( player - restaName == 0 )
            {
                ShowText(bot1 + " " + translatorController.currentLanguage["Pasaturno"]);
            }
            else if ( player - restaName == 1 )
            {
                ShowText(bot2 + " " + translatorController.currentLanguage["Pasaturno"]);
            }

            if ( player - restaName == 2 )
            {
                ShowText(bot3 + " " + translatorController.currentLanguage["Pasaturno"]);
            }
        }

        /// <summary>
        /// Plays one bot turn for the given hand and player number (2 to 4). During the opening it
        /// looks only for the oros card tagged "4". Afterwards it gathers every legal card, then
        /// plays a forced suit opening or a random legal card, or else draws once and retries or
        /// passes. Every call that does not draw and retry schedules the next turn itself.
        /// </summary>
        void PlayersPlay(List<GameObject> playerHand, int player)
        {    
            // The opening is still blocked, so the bot draws first; player - 1 converts its number
            // to PickLetter's index. If the drawn card is the opening one, the HandFirst block
            // below plays it in the same turn.
            if ( noFivetOros )
            {
                PickLetter(player-1);
                if ( player - restaName == 0 )
                {
                    ShowText(bot1 + " " + translatorController.currentLanguage["Cogecarta"]);
                }
                else if ( player - restaName == 1 )
                {
                    ShowText(bot2 + " " + translatorController.currentLanguage["Cogecarta"]);
                }
                else if ( player - restaName == 2 )
                {
                    ShowText(bot3 + " " + translatorController.currentLanguage["Cogecarta"]);
                }
                // Still no opening card after drawing: show the pass message later, while the turn
                // is handed on below.
                if ( Check5Oros(playerHand) == null )
                {
                    StartCoroutine(PasarTurno(player, 1.5f));
                }
           
            }
            
            // Opening phase: only the oros card tagged "4" may be placed.
            if ( HandFirst )
            {                
                GameObject card = Check5Oros(playerHand);
                bool oros5 = false;
                int time = 0;
                if ( card != null )
                {                
                    // Placing the card sets both oros bounds to "4", so the run can then grow up
                    // through tag 5 and down through tag 3.
                    PlaceCard(card.layer, card.tag);
                    DeleteCard(playerHand, card.layer, card.tag);
                    CurrentOrosMax = card.tag;
                    CurrentOrosMin = card.tag;
                    HandFirst = false;
                    noFivetOros = false;
                    oros5 = true;
                    soundController.PlaySoundDealingCard();
                    
                    if ( player - restaName == 0 )
                    {
                        ShowText(bot1 + " " + translatorController.currentLanguage["Empieza"]);
                    }
                    else if ( player - restaName == 1 )
                    {
                        ShowText(bot2 + " " + translatorController.currentLanguage["Empieza"]);
                    }
                    if ( player - restaName == 2 )
                    {
                        ShowText(bot3 + " " + translatorController.currentLanguage["Empieza"]);
                    }
                }

                // Delay before the next player: 2 seconds after an opening play so its message can
                // be read, 0 when nothing was played, and 3 while the opening is still blocked,
                // which leaves room for the 1.5-second pass message.
                if ( oros5 )
                {
                    oros5 = false;
                    time = 2;
                }

                // Turn order wraps: the player at maxPlayer hands on to Player1Play. Example with
                // three players: player 3 gives 4 > 3, so Player1Play runs next.
                if ( ( player + 1 ) > maxPlayer )
                {
                    if ( noFivetOros )
                    {
                        Invoke("Player" + 1 + "Play", 3);
                    }
                    else
                    {
                        Invoke("Player" + 1 + "Play", time);
                    }
                    
                }
                else
                {
                    if ( noFivetOros )
                    {
                        Invoke("Player" + ( player + 1 ) + "Play",  3);
                    }
                    else
                    {
                        Invoke("Player" + ( player + 1 ) + "Play",  time);
                    }
                    
                }
                ShowCartas();
            }
            else
            {
                bool play = false;
                // Candidates for this turn. Max + 1 and Min - 1 cannot both hold for one card
                // while Max is at or above Min, so each card enters at most once.
                List<GameObject> cartasPosibles = new List<GameObject>();
                for ( int i = 0 ; i < playerHand.Count; i++ )
                {
                    GameObject card = playerHand[i];
                    // The rank comes from the tag string, so every card object must carry a
                    // numeric tag.
                    int aux = System.Convert.ToInt16(card.tag);
                    if ( card.layer == ESPADAS)
                    {
                        if ( CurrentEspadasMax != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentEspadasMax) + 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        if ( CurrentEspadasMin != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentEspadasMin) - 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        
                        // In an unopened suit, the card tagged "4" is a candidate. Holding one of
                        // the listed ranks of the same suit makes the bot open the suit now
                        // instead of picking at random.
                        if ( CurrentEspadasMax == "-1" && aux == 4)
                        {
                            cartasPosibles.Add(card);
             
                            for (int h = 0; h < playerHand.Count; h++)
                            {
                                GameObject card2 = playerHand[h];
                                // True for a card of this suit tagged 8, 9, 0 or 1 (caballo,
                                // rey, as, 2) in the hand. That forces the five to be played.
                                if (card2.layer == ESPADAS && (System.Convert.ToInt16(card2.tag) == 8 ||
                                    System.Convert.ToInt16(card2.tag) == 9 ||
                                    System.Convert.ToInt16(card2.tag) == 0 ||
                                    System.Convert.ToInt16(card2.tag) == 1))
                                {
                                    playCard = true;
                                    auxPlayCard = card;
                                }
                            }
                        }
                        
                    }
                    // The oros, bastos and copas blocks repeat the espadas rules with their own
                    // bounds.
                    if ( card.layer == OROS)
                    {
                        if ( CurrentOrosMax != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentOrosMax) + 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        if ( CurrentOrosMin != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentOrosMin) - 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        
                        if ( CurrentOrosMax == "-1" && aux == 4)
                        {
                            cartasPosibles.Add(card);

                            for (int h = 0; h < playerHand.Count; h++)
                            {
                                GameObject card2 = playerHand[h];
                                if (card2.layer == OROS && (System.Convert.ToInt16(card2.tag) == 8 ||
                                    System.Convert.ToInt16(card2.tag) == 9 ||
                                    System.Convert.ToInt16(card2.tag) == 0 ||
                                    System.Convert.ToInt16(card2.tag) == 1))
                                {
                                    playCard = true;
                                    auxPlayCard = card;
                                }
                            }
                        }
                    }
                    if ( card.layer == BASTOS)
                    {
                        if ( CurrentBastosMax != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentBastosMax) + 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }

                        if ( CurrentBastosMin != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentBastosMin) - 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        
                        if ( CurrentBastosMax == "-1" && aux == 4)
                        {
                            cartasPosibles.Add(card);
                            for (int h = 0; h < playerHand.Count; h++)
                            {
                                GameObject card2 = playerHand[h];
                                if (card2.layer == BASTOS && (System.Convert.ToInt16(card2.tag) == 8 ||
                                    System.Convert.ToInt16(card2.tag) == 9 ||
                                    System.Convert.ToInt16(card2.tag) == 0 ||
                                    System.Convert.ToInt16(card2.tag) == 1))
                                {
                                    playCard = true;
                                    auxPlayCard = card;
                                }
                            }
                        }
                    }
                    if ( card.layer == COPAS)
                    {
                        if ( CurrentCopasMax != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentCopasMax) + 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        if ( CurrentCopasMin != "-1" )
                        {
                            if ( System.Convert.ToInt16(CurrentCopasMin) - 1 == aux )
                            {
                                cartasPosibles.Add(card);
                            }
                        }
                        
                        if ( CurrentCopasMax == "-1" && aux == 4)
                        {
                            cartasPosibles.Add(card);
                            for (int h = 0; h < playerHand.Count; h++)
                            {
                                GameObject card2 = playerHand[h];
                                if (card2.layer == COPAS && (System.Convert.ToInt16(card2.tag) == 8 ||
                                    System.Convert.ToInt16(card2.tag) == 9 ||
                                    System.Convert.ToInt16(card2.tag) == 0 ||
                                    System.Convert.ToInt16(card2.tag) == 1))
                                {
                                    playCard = true;
                                    auxPlayCard = card;
                                }
                            }
                        }
                    }
                    
                }
                
                // Random pick among the candidates unless a suit opening is forced. The loop only
                // locates the chosen card in the hand, and the tag then decides which bound moves:
                // tag 5 or more extends Max, tag 4 opens the suit, 3 or less extends Min. Example:
                // copas at Max "7" and a pick tagged 8 make CurrentCopasMax "8".
                if ( cartasPosibles.Count > 0 && !playCard )
                {
                    int x = Random.Range(0, cartasPosibles.Count);
                    for (int i = 0; i < playerHand.Count; i++)
                    {
                
                        if (playerHand[i] == cartasPosibles[x])
                        {
                            if (cartasPosibles[x].layer == ESPADAS)
                            {
                                if (System.Convert.ToInt16(cartasPosibles[x].tag) >= 5)
                                {
                                    CurrentEspadasMax = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) == 4)
                                {
                                    CurrentEspadasMax = cartasPosibles[x].tag;
                                    CurrentEspadasMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) <= 3)
                                {
                                    CurrentEspadasMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                            }

                            if (cartasPosibles[x].layer == OROS)
                            {
                                if (System.Convert.ToInt16(cartasPosibles[x].tag) >= 5)
                                {
                                    CurrentOrosMax = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) == 4)
                                {
                                    CurrentOrosMax = cartasPosibles[x].tag;
                                    CurrentOrosMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) <= 3)
                                {
                                    CurrentOrosMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                            }

                            if (cartasPosibles[x].layer == BASTOS)
                            {
                                if (System.Convert.ToInt16(cartasPosibles[x].tag) >= 5)
                                {
                                    CurrentBastosMax = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) == 4)
                                {
                                    CurrentBastosMax = cartasPosibles[x].tag;
                                    CurrentBastosMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) <= 3)
                                {
                                    CurrentBastosMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                            }

                            if (cartasPosibles[x].layer == COPAS)
                            {
                                if (System.Convert.ToInt16(cartasPosibles[x].tag) >= 5)
                                {
                                    CurrentCopasMax = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) == 4)
                                {
                                    CurrentCopasMax = cartasPosibles[x].tag;
                                    CurrentCopasMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                                else if (System.Convert.ToInt16(cartasPosibles[x].tag) <= 3)
                                {
                                    CurrentCopasMin = cartasPosibles[x].tag;
                                    PlaceCardAndDelete(cartasPosibles[x], playerHand);
                                    cartasPosibles.Clear();
                                    play = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if ( playCard )
                {
                    playCard = false;
                    if ( auxPlayCard.layer == ESPADAS )
                    {
                        CurrentEspadasMax = auxPlayCard.tag;
                        CurrentEspadasMin = auxPlayCard.tag;
                    }
                    else if ( auxPlayCard.layer == OROS )
                    {
                        CurrentOrosMax = auxPlayCard.tag;
                        CurrentOrosMin = auxPlayCard.tag;
                    }
                    else if ( auxPlayCard.layer == BASTOS )
                    {
                        CurrentBastosMax = auxPlayCard.tag;
                        CurrentBastosMin = auxPlayCard.tag;
                    }
                    else if ( auxPlayCard.layer == COPAS )
                    {
                        CurrentCopasMax = auxPlayCard.tag;
                        CurrentCopasMin = auxPlayCard.tag;
                    }
                    
                    PlaceCardAndDelete(auxPlayCard, playerHand);
                    cartasPosibles.Clear();
                    play = true;
                }

                // No play: draw once if the pile has cards and this bot has not drawn this turn,
                // then retry after 2 seconds through PlayerPlay. The retry runs with pickletter
                // false, so it ends in a pass if the new card does not fit.
                if ( !play && !HandFirst && auxDeck.Count > 0 && pickletter )
                {
                    pickletter = false;
                    PickLetter(player-1);
                    
                    if ( player - restaName == 0 )
                    {
                        ShowText(bot1 + " " + translatorController.currentLanguage["Cogecarta"]);
                    }
                    else if ( player - restaName == 1 )
                    {
                        ShowText(bot2 + " " + translatorController.currentLanguage["Cogecarta"]);
                    }
                    else if ( player - restaName == 2 )
                    {
                        ShowText(bot3 + " " + translatorController.currentLanguage["Cogecarta"]);
                    }

                    StartCoroutine(PlayerPlay(player, 2));
                }
                else if ( !HandFirst && !play )
                {
                    play = false;
                    pickletter = true;
                    soundController.PlaySoundButtonClick();
                    
                    if ( player - restaName  == 0 )
                    {
                        ShowText(bot1 + " " + translatorController.currentLanguage["Pasaturno"]);
                    }
                    else if ( player - restaName  == 1 )
                    {
                        ShowText(bot2 + " " + translatorController.currentLanguage["Pasaturno"]);
                    }

                    if ( player - restaName  == 2 )
                    {
                        ShowText(bot3 + " " + translatorController.currentLanguage["Pasaturno"]);
                    }
                    
                    if ( ( player + 1 ) > maxPlayer )
                    {
                        Invoke("Player" + 1 + "Play", timeTurn);
                    }
                    else
                    {
                        Invoke("Player" + ( player + 1 ) + "Play", timeTurn);
                    }                    
                }
                else
                {
                    pickletter = true;
                    soundController.PlaySoundDealingCard();

                    if ( ( player + 1 ) > maxPlayer )
                    {
                        Invoke("Player" + 1 + "Play", timeTurn);
                    }
                    else
                    {
                        Invoke("Player" + ( player + 1 ) + "Play", timeTurn);
                    }                    
                }
                
                // Checked after every bot move; a win cancels the Invoke scheduled just above.
                CheckWiner();
            }
        }

        /// <summary>
        /// Ends the round on the first empty hand, checked in order from the human to bot 3. The
        /// maxPlayer guards keep the empty hands of unused seats from counting. Only a human win
        /// records points, sends the leaderboard score and saves. CancelInvoke drops every pending
        /// Invoke on this component, which stops the turn chain, and the end panel and advert
        /// follow one second later.
        /// </summary>
        void CheckWiner()
        {
            if ( player1Hand.Count == 0 )
            {
                finGame = true;                                
                guiController.PanelGanador(this.name + " " + translatorController.currentLanguage["Esganador"]);
                if ( score < 2 )
                    score = 2;
                user.AddPoint(score);
                leaderboardController.SendScore();
                appController.SaveData();
                ShowText(string.Empty);
                CancelInvoke();
            }
            else if ( player2Hand.Count == 0 && maxPlayer >= 2 )
            {
                finGame = true;
                guiController.PanelGanador(bot1 + " " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }
            else if ( player3Hand.Count == 0 && maxPlayer >= 3 )
            {
                finGame = true;
                guiController.PanelGanador(bot2 + " " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }
            else if ( player4Hand.Count == 0 && maxPlayer >= 4 )
            {
                finGame = true;
                guiController.PanelGanador(bot3 + " " + translatorController.currentLanguage["Esganador"]);
                ShowText(string.Empty);
                CancelInvoke();
            }

            if ( finGame )
            {
                Invoke("PanelShowAndAdvertising", 1f);
            } 
           
            ShowCartas();
        }

        /// <summary>
        /// Starts the one-second delay before the interstitial and calls guiController.ShowPanel
        /// with false right away.
        /// </summary>
        void PanelShowAndAdvertising()
        {
            StartCoroutine(ShowAdvertising(1f));                                                            
            guiController.ShowPanel(false);
        }
        
        IEnumerator ShowAdvertising(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            publicityController.ShowInterstitial();
        }

        /// <summary>
        /// Always writes all four labels; the labels of unused seats read 0.
        /// </summary>
        void ShowCartas()
        {            
            msgPlayer1.text = player1Hand.Count.ToString();
            msgPlayer2.text = player2Hand.Count.ToString();
            msgPlayer3.text = player3Hand.Count.ToString();
            msgPlayer4.text = player4Hand.Count.ToString();
        }

        /// <summary>
        /// Removes cards that match the suit layer and rank tag rather than a reference, so a click
        /// on a displayed clone still finds the dealt prefab in the list.
        /// </summary>
        void DeleteCard( List<GameObject> playerHand, int Palo, string Tag )
        {
            for ( int i = 0; i < playerHand.Count; i++)
            {
                GameObject card = playerHand[i];
                if ( card.layer == Palo && card.tag == Tag )
                {
                    playerHand.RemoveAt(i);                    
                }
            }
        }

        /// <summary>
        /// Handles the human's click only during their turn. A 2D raycast at the pointer collects
        /// card and pile hits. The chosen object then draws from the pile, places the opening card,
        /// or is checked against the table bounds as the bots' cards are.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButtonDown(0) && this.turn == true)
            {
                RaycastHit2D hit = new RaycastHit2D();
                RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition),
                    Vector2.zero, 50f,
                    LayerMask.GetMask("Espadas", "Oros", "Bastos", "Copas", "RemainingCards"));

                if ( hits.Length > 0 )
                {
                    // Every branch assigns, so the hit kept is the last one the raycast returned.
                    foreach (RaycastHit2D data in hits)
                    {
                        if ( data.transform.gameObject.GetComponentInChildren<SpriteRenderer>().sortingOrder == 1 )
                        {
                            hit = data;
                        }
                        else if ( data.transform.gameObject.layer == REMAININGCARDS )
                        {
                            hit = data;
                        }
                        else
                        {
                            hit = data;
                        }
                    }
                }
                else
                {
                    // With no hits the default RaycastHit2D has no transform, so the click is
                    // ignored.
                    if ( hit.transform == null )
                    {
                        return;
                    }
                    else
                    {
                        hit = hits[0];
                    }
                }
                                      
                GameObject auxObject = hit.transform.gameObject;

                // Pile click: one draw per turn, allowed only when CheckHand finds no legal card;
                // otherwise a message tells the human why not.
                if ( auxObject.layer == REMAININGCARDS )
                {
                    if ( takeCard )
                    {
                        if ( !CheckHand() )
                        {
                            takeCard = false;
                            checkTakeCard = false;
                            PickLetter(0);
                        }
                        else
                        {
                            ShowText(translatorController.currentLanguage["Tienescartas"]);
                        }
                    }
                    else
                    {
                        if ( CheckHand() )
                        {
                            ShowText(translatorController.currentLanguage["Tienescartas"]);
                        }
                        else
                        {
                            ShowText(translatorController.currentLanguage["Tetoca"]);
                        }
                        
                    }
                }

                // During the opening, only a click on the oros card tagged "4" does anything; it
                // ends the human's turn, and player 2 follows after one second.
                if (this.HandFirst )
                {
                    if ( auxObject.layer == OROS && auxObject.tag == "4" )
                    {
                        this.HandFirst = false;
                        noFivetOros = false;
                        soundController.PlaySoundDealingCard();
                        PlaceCard(auxObject.layer, auxObject.tag);                        
                        DeleteCard(player1Hand, auxObject.layer, auxObject.tag);
                        // auxObject is the displayed clone. Its tag is still read below after
                        // Destroy, which Unity defers to the end of the frame.
                        Destroy(auxObject);
                        ShowCartas();
                        CurrentOrosMax = auxObject.tag;
                        CurrentOrosMin = auxObject.tag;
                        ShowText(name + " " + translatorController.currentLanguage["Empieza"]);

                        this.PlayerHandShow();
                        this.turn = false;
                        takeCard = true;
                        checkTakeCard = true;
                        Invoke("Player" + 2 + "Play", 1f);
                    }
                }
                else
                {
                    // Normal phase: the clicked card is tested in turn against its suit's Max + 1,
                    // Min - 1 and unopened "4" rules. A match updates the bound, removes the card
                    // from the hand and destroys the clone. Unlike the bots, the human may open a
                    // suit at any time.
                    if (auxObject.layer != REMAININGCARDS)
                    {
                        GameObject card = auxObject;
                        int aux = System.Convert.ToInt16(card.tag);
                        if ( card.layer == ESPADAS)
                        {
                            if ( CurrentEspadasMax != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentEspadasMax) + 1 == aux )
                                {
                                    CurrentEspadasMax = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                     
                                    placeCard = true;
                                }
                            }

                            if ( CurrentEspadasMin != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentEspadasMin) - 1 == aux )
                                {
                                    CurrentEspadasMin = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                       
                                    placeCard = true;
                                }
                            }
                        
                            if ( CurrentEspadasMax == "-1" && aux == 4 )
                            {
                                CurrentEspadasMax = card.tag;
                                CurrentEspadasMin = card.tag;
                                PlaceCardAndDelete(card, player1Hand, auxObject);                   
                                placeCard = true;
                            }                            
                        }
                        if ( card.layer == OROS)
                        {
                            if ( CurrentOrosMax != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentOrosMax) + 1 == aux )
                                {
                                    CurrentOrosMax = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                                                          
                                    placeCard = true;
                                }
                            }                        
                            if ( CurrentOrosMin != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentOrosMin) - 1 == aux )
                                {
                                    CurrentOrosMin = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                 
                                    placeCard = true;
                                }
                            }
                        
                            if ( CurrentOrosMax == "-1" && aux == 4 )
                            {
                                CurrentOrosMax = card.tag;
                                CurrentOrosMin = card.tag;
                                PlaceCardAndDelete(card, player1Hand, auxObject);                                                                            
                                placeCard = true;
                            }                            
                        }
                        if ( card.layer == BASTOS)
                        {
                            if ( CurrentBastosMax != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentBastosMax) + 1 == aux )
                                {
                                    CurrentBastosMax = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                                                          
                                    placeCard = true;
                                }
                            }                        
                            if ( CurrentBastosMin != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentBastosMin) - 1 == aux )
                                {
                                    CurrentBastosMin = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                                                              
                                    placeCard = true;
                                }
                            }
                        
                            if ( CurrentBastosMax == "-1" && aux == 4 )
                            {
                                CurrentBastosMax = card.tag;
                                CurrentBastosMin = card.tag;
                                PlaceCardAndDelete(card, player1Hand, auxObject);                                                                          
                                placeCard = true;
                            }                            
                        }
                        if ( card.layer == COPAS)
                        {
                            if ( CurrentCopasMax != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentCopasMax) + 1 == aux )
                                {
                                    CurrentCopasMax = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                                             
                                    placeCard = true;
                                }
                            }                        
                            if ( CurrentCopasMin != "-1" )
                            {
                                if ( System.Convert.ToInt16(CurrentCopasMin) - 1 == aux )
                                {
                                    CurrentCopasMin = card.tag;
                                    PlaceCardAndDelete(card, player1Hand, auxObject);                                                              
                                    placeCard = true;
                                }
                            }
                        
                            if ( CurrentCopasMax == "-1" && aux == 4 )
                            {
                                CurrentCopasMax = card.tag;
                                CurrentCopasMin = card.tag;
                                PlaceCardAndDelete(card, player1Hand, auxObject);                             
                                placeCard = true;
                            }                            
                        }

                        // A placed card ends the turn: check for a win first, reset the per-turn
                        // draw flags, redraw the hand and hand on to player 2 after one second.
                        if ( placeCard )
                        {
                            soundController.PlaySoundDealingCard();
                            CheckWiner();
                            placeCard = false;
                            turn = false;
                            takeCard = true;
                            checkTakeCard = true;
                            PlayerHandShow();
                            Invoke("Player" + 2 + "Play", 1f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pass button handler. With a legal card in hand, the human is told to play it. With none,
        /// they must first draw while the pile has cards and they have not drawn this turn. A pass
        /// is accepted after the opening, or during it when nobody holds the opening card, and it
        /// costs one point of score.
        /// </summary>
        public void TurnPass()
        {
            if ( turn )
            {
                if ( !CheckHand() )
                {
                    // A pile draw clears checkTakeCard, so a human with no legal card is sent to
                    // draw first and may pass only after that.
                    if ( auxDeck.Count > 0 && checkTakeCard )
                    {
                        ShowText(translatorController.currentLanguage["Tienescoger"]);
                    }
                    else
                    {
                        if ( !HandFirst || noFivetOros )
                        {                
                            ShowText(name + " " + translatorController.currentLanguage["Pasaturno"]);
                            Score();
                            Invoke("Player" + 2 + "Play", 1f);
                            placeCard = false;
                            turn = false;
                            takeCard = true;
                            checkTakeCard = true;
                        }                        
                    }                    
                }
                else
                {
                    ShowText(translatorController.currentLanguage["Tienescartas"]);
                }
                // The click sound plays on every press during the human's turn, whether the pass
                // is accepted or not.
                soundController.PlaySoundButtonClick();
            }
        }

        /// <summary>
        /// Shows the card on the table and removes it from the hand. aux is the clicked clone when
        /// the human plays and is left null by the bots, whose cards are never instantiated.
        /// </summary>
        void PlaceCardAndDelete(GameObject card, List<GameObject> playerHand, GameObject aux = null)
        {
            PlaceCard(card.layer, card.tag);                       
            DeleteCard(playerHand, card.layer, card.tag);                       
           
            if ( aux != null )
            {
                Destroy(aux);
            }
        }

        /// <summary>
        /// Deals letters cards one at a time to seats 1 to players in rotation, picking each card
        /// at random. Example: 40 cards among 3 players give 14 to the human and 13 to each bot.
        /// auxDeck refers to the same list as deck, so dealt cards leave deck too, and whatever is
        /// not dealt becomes the draw pile.
        /// </summary>
        void Shuffle(int players, int letters)
        {
            auxDeck = this.deck;
            for (int i = 0; i < letters; i++)
            {                
                int x = Random.Range(0, auxDeck.Count);
                GameObject card = auxDeck[x];
                if (countPlayers == 1) 
                {                    
                    this.player1Hand.Add(card);
                }
                else if ( countPlayers == 2 ) 
                {                    
                    this.player2Hand.Add(card);
                }
                else if ( countPlayers == 3 ) 
                {                    
                    this.player3Hand.Add(card);
                }
                else if ( countPlayers == 4 ) 
                {                    
                    this.player4Hand.Add(card);
                }
                auxDeck.RemoveAt(x);
                this.countPlayers++;
              
                // After the last seat, the next card goes to seat 1.
                if (this.countPlayers > players)
                {
                    countPlayers = 1;
                }
            }

            // With two or three players, the opening card may be left in the undealt pile. If no
            // hand holds it, noFivetOros puts the game into drawing until someone gets it.
            if ( this.maxPlayer == 2 )
            {
                GameObject card = Check5Oros(this.player1Hand);
                GameObject card2 = Check5Oros(this.player2Hand);
                
                if ( card == null && card2 == null )
                {
                    this.noFivetOros = true;
                }
            }
            
            if ( this.maxPlayer == 3 )
            {
                GameObject card = Check5Oros(this.player1Hand);
                GameObject card2 = Check5Oros(this.player2Hand);
                GameObject card3 = Check5Oros(this.player3Hand);   
                
                if ( card == null && card2 == null && card3 == null )
                {
                    this.noFivetOros = true;
                }
            }
            
            this.PlayerHandShow();                          
        }

        /// <summary>
        /// Rebuilds the human's on-screen hand: it clears the slots, then places a clone of each
        /// card at slot i of the layout for the player count. With 11 or more cards the clones get
        /// sorting order -2 instead of 1.
        /// </summary>
        void PlayerHandShow()
        {
            ClearCards();
            
            for (int i = 0; i < this.player1Hand.Count; i++)
            {
                GameObject card = Instantiate(this.player1Hand[i]);
                if ( player1Hand.Count >= 11 )
                {
                    card.GetComponentInChildren<SpriteRenderer>().sortingOrder = -2;
                }
                else
                {
                    card.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
                }
                
                if ( maxPlayer == 2 )
                {
                    // Two- and three-player games share the playerTwoHand layout.
                    card.transform.parent = this.playerTwoHand[i].transform;
                }
                else if ( maxPlayer == 3 )
                {
                    card.transform.parent = this.playerTwoHand[i].transform;
                }
                else if ( maxPlayer == 4 )
                {
                    card.transform.parent = this.playerHand[i].transform;
                }
              
                card.transform.localPosition = new Vector3(0,0,0);
            }
        }

        /// <summary>
        /// Destroys the displayed cards under every slot of the layout in use.
        /// GetComponentsInChildren includes each slot's own Transform, and objects tagged "Destroy"
        /// are the ones kept.
        /// </summary>
        void ClearCards()
        {
            GameObject[] aux;

            if ( maxPlayer == 4 )
            {
                aux = this.playerHand;
            }
            else
            {
                aux = this.playerTwoHand;
            }
            
            for (int i = 0; i < aux.Length; i++)
            {
                Transform[] cards = aux[i].GetComponentsInChildren<Transform>();
                for (int j = 0; j < cards.Length; j++)
                {
                    if ( cards[j].gameObject.tag != "Destroy" )
                    {
                        Destroy(cards[j].gameObject);
                    }
                }               
            }
        }

        /// <summary>
        /// Activates the table object that matches the suit layer and rank tag; the table cards
        /// exist in advance and are only shown.
        /// </summary>
        void PlaceCard(int Palo, string tag)
        {
            for (int i = 0; i < tableLetters.Length; i++) 
            {
                GameObject card = tableLetters[i];
                if ( card.layer == Palo && card.tag == tag ) 
                {
                    card.SetActive(true);
                }                         
            }
        }

        /// <summary>
        /// Returns the first oros card tagged "4" in the hand, or null. It is used both to find the
        /// opening card and to test whether a hand holds it.
        /// </summary>
        GameObject Check5Oros( List<GameObject> hand )
        {
            for ( int i = 0; i < hand.Count; i++)
            {
                GameObject card = hand[i];
                if ( card.layer == OROS && card.tag == "4" )
                {
                    return card;
                }
            }
            return null;
        }

        void ShowText( string texto )
        {
            this.msg.text = texto;
        }

        /// <summary>
        /// True if the human holds any card that is legal now; it returns on the first match. The
        /// espadas, bastos and copas openings require !HandFirst while the oros opening does not,
        /// so during the opening this is true only when the human holds the oros card tagged "4".
        /// </summary>
        bool CheckHand()
        {
            bool checkCard = false;
            
            foreach ( GameObject card in player1Hand )
            {
                int aux = System.Convert.ToInt16(card.tag);
                if ( card.layer == ESPADAS)
                {
                    if ( CurrentEspadasMax != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentEspadasMax) + 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }

                    if ( CurrentEspadasMin != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentEspadasMin) - 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }
                        
                    if ( CurrentEspadasMax == "-1" && aux == 4 && !HandFirst)
                    {
                        checkCard = true;
                        return checkCard;
                    }                            
                }
                if ( card.layer == OROS)
                {
                    if ( CurrentOrosMax != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentOrosMax) + 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }                        
                    if ( CurrentOrosMin != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentOrosMin) - 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }
                        
                    if ( CurrentOrosMax == "-1" && aux == 4 )
                    {
                       
                        checkCard = true;
                        return checkCard; 
                    }                            
                }
                if ( card.layer == BASTOS )
                {
                    if ( CurrentBastosMax != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentBastosMax) + 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }                        
                    if ( CurrentBastosMin != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentBastosMin) - 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }
                        
                    if ( CurrentBastosMax == "-1" && aux == 4 && !HandFirst )
                    {
                        
                        checkCard = true;
                        return checkCard;
                    }                            
                }
                if ( card.layer == COPAS)
                {
                    if ( CurrentCopasMax != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentCopasMax) + 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }                        
                    if ( CurrentCopasMin != "-1" )
                    {
                        if ( System.Convert.ToInt16(CurrentCopasMin) - 1 == aux )
                        {
                            checkCard = true;
                            return checkCard;
                        }
                    }
                        
                    if ( CurrentCopasMax == "-1" && aux == 4 && !HandFirst)
                    {
                       
                        checkCard = true;
                        return checkCard; 
                    }                            
                }
            }
            
            return checkCard;
        }
    }
}
