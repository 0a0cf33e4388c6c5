// The Unity player's part: it builds each scene the game loads with the objects and wiring that
// the controllers' public fields need, as the editor's scenes would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenvitia.Cinquillo;

namespace Zenvitia.Cinquillo.Start
{
    /// <summary>
    /// Each builder registered here lays out a scene's objects in code and keeps the controllers it
    /// adds in the static fields below, which TextScreen reads to drive and print the game.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The order matters: a suit's index plus 8 is its cards' layer, and ShowTable turns a
        /// layer back into a suit name by subtracting 8.
        /// </summary>
        public static readonly string[] suits = { "espadas", "oros", "bastos", "copas" };
        /// <summary>
        /// A rank's index, as a string, is its cards' tag; for example index 7 is sota with tag
        /// "7", which sorts after the seven, whose tag is "6".
        /// </summary>
        public static readonly string[] ranks = { "as", "2", "3", "4", "5", "6", "7", "sota", "caballo", "rey" };

        /// <summary>The pile's point on the screen.</summary>
        public static readonly Vector3 pilePoint = new Vector3(0, 200, 0);

        public static MainMenuController menu;
        public static InstructionsController instructions;
        /// <summary>
        /// The rules in the system language, picked by the same Spanish check TranslatorController
        /// uses.
        /// </summary>
        public static string rules;

        /// <summary>The table's controllers: LevelController and GuiController, or the hot-seat pair.</summary>
        public static dynamic level;
        /// <summary>
        /// Typed as dynamic so the same field assignments and calls work on either pair of
        /// controllers; a member the pair lacks fails only at run time.
        /// </summary>
        public static dynamic gui;

        public static void Register()
        {
            // The names here must match the strings MainMenuController passes to LoadLevel, or the
            // load finds no builder.
            PlayerLoop.AddScene("MainMenu", () => menu = Camera("MainMenu").AddComponent<MainMenuController>());
            PlayerLoop.AddScene("Instructions", BuildInstructions);
            PlayerLoop.AddScene("Table", () => BuildTable(false));
            PlayerLoop.AddScene("Table2Player", () => BuildTable(true));
        }

        /// <summary>
        /// Adds a camera object tagged MainCamera, then returns a separate empty object named after
        /// the scene, which carries the scene's controller.
        /// </summary>
        private static GameObject Camera(string name)
        {
            GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            return new GameObject(name);
        }

        private static void BuildInstructions()
        {
            instructions = Camera("Instructions").AddComponent<InstructionsController>();
            rules = Application.systemLanguage == SystemLanguage.Spanish
                ? "El cinco de oros abre la mesa.\n"
                  + "En tu turno pon una carta del mismo palo justo encima o debajo de las de la mesa, o un cinco para abrir otro palo.\n"
                  + "Si no puedes, coge una carta del mazo; si tampoco puedes, pasa.\n"
                  + "Gana quien se quede sin cartas: 5 puntos, uno menos por cada vez que pasaste, y nunca menos de 2."
                : "The five of oros opens the table.\n"
                  + "On your turn lay a card of a suit on the table just above or below its cards, or a five to open another suit.\n"
                  + "If you can't, draw a card from the pile; if you still can't, pass.\n"
                  + "The first to empty their hand wins: 5 points, one less for each of your passes, and never under 2.";
        }

        /// <summary>
        /// The hot-seat pair gets the guest's name and hand-over panel, the bot table gets the
        /// second seat's image and three bot names; both get the shared texts, panels, pile, deck
        /// and hand slots.
        /// </summary>
        private static void BuildTable(bool hotSeat)
        {
            GameObject board = Camera("Level");
            if (hotSeat)
            {
                level = board.AddComponent<Level2PlayerController>();
                gui = board.AddComponent<GuiPlayer2Controller>();
                level.nameGuest = Text("NameGuest");
                level.panel2Player = Hidden("Panel2Player");
                level.text2Player = Text("Text2Player");
            }
            else
            {
                level = board.AddComponent<LevelController>();
                gui = board.AddComponent<GuiController>();
                level.imagenPlayer2 = Hidden("ImagenPlayer2");
                level.textBot1 = Text("TextBot1");
                level.textBot2 = Text("TextBot2");
                level.textBot3 = Text("TextBot3");
            }
            // The two controllers point at each other: gui to level here, level to gui a few lines
            // below.
            gui.levelController = level;
            gui.panel = Hidden("Panel");
            gui.panelGanador = Hidden("PanelGanador");
            gui.textGanador = Text("TextGanador");
            gui.buttonPlay = new GameObject("ButtonPlay");
            gui.buttonContinue = new GameObject("ButtonContinue");
            level.guiController = gui;
            level.msg = Text("Msg");
            level.namePlayer = Text("NamePlayer");
            level.msgPlayer1 = Text("MsgPlayer1");
            level.msgPlayer2 = Text("MsgPlayer2");
            level.msgPlayer3 = Text("MsgPlayer3");
            level.msgPlayer4 = Text("MsgPlayer4");
            level.imagenPlayer3 = Hidden("ImagenPlayer3");
            level.imagenPlayer4 = Hidden("ImagenPlayer4");

            // Two stacked images make the pile; each goes as the pile runs down.
            GameObject pile = new GameObject("RemainingCards");
            pile.transform.localPosition = pilePoint;
            level.remainingCards = pile;
            // Both pile images sit on layer 12, outside the suit layers 8 to 11 used by the deck.
            level.remainingCards1 = Card("RemainingCards1", 12, "Untagged", pile.transform);
            level.remainingCards2 = Card("RemainingCards2", 12, "Untagged", pile.transform);

            // The deck's cards stand as prefabs, out of the scene; the table's are hidden until laid.
            GameObject prefabs = Hidden("Prefabs");
            List<GameObject> deck = new List<GameObject>();
            // One table entry per card at suit * 10 + rank: the five of oros is suit 1, rank 4, so
            // index 14, layer 9, tag "4".
            GameObject[] table = new GameObject[40];
            for (int suit = 0; suit < 4; suit++)
            {
                for (int rank = 0; rank < 10; rank++)
                {
                    string name = ranks[rank] + " de " + suits[suit];
                    // Deck cards get the clickable Card shape under the inactive Prefabs parent;
                    // table cards are bare objects with only a name, layer and tag.
                    deck.Add(Card(name, 8 + suit, rank.ToString(), prefabs.transform));
                    table[suit * 10 + rank] = new GameObject(name) { layer = 8 + suit, tag = rank.ToString() };
                    table[suit * 10 + rank].SetActive(false);
                }
            }
            level.deck = deck;
            level.tableLetters = table;

            // Hand slots, tagged "Destroy" so clearing the hand keeps them: ten for four players,
            // forty otherwise, where the hand grows by drawing.
            level.playerHand = Slots(10, true);
            // Both rows exist on either table; which one holds the hand depends on the player
            // count, as TextScreen.Hand picks.
            level.playerTwoHand = Slots(40, false);
        }

        /// <summary>A hand slot's point on the screen.</summary>
        public static Vector3 SlotPoint(int slot, bool fourPlayers)
        {
            // Slots run left to right 20 apart from x = 100, the ten-slot row at y = 0 and the
            // forty-slot row at y = 100, so slot 3 is (160, 0) or (160, 100).
            return new Vector3(100 + 20 * slot, fourPlayers ? 0 : 100, 0);
        }

        private static GameObject[] Slots(int count, bool fourPlayers)
        {
            GameObject[] slots = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                slots[i] = new GameObject("Slot" + i) { tag = "Destroy" };
                slots[i].transform.localPosition = SlotPoint(i, fourPlayers);
            }
            return slots;
        }

        /// <summary>A clickable card: a collider and a sprite on the suit's layer, the rank as the tag.</summary>
        private static GameObject Card(string name, int layer, string tag, Transform parent)
        {
            // The collider is 10 by 10 and the sprite renderer carries no sprite; TextScreen.Hand
            // finds hand cards by this renderer.
            GameObject card = new GameObject(name) { layer = layer, tag = tag };
            card.transform.parent = parent;
            card.AddComponent<BoxCollider2D>().size = new Vector2(10, 10);
            card.AddComponent<SpriteRenderer>();
            return card;
        }

        private static GameObject Hidden(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        private static Text Text(string name)
        {
            // Returned as the component, so it goes straight into a Text field.
            return new GameObject(name).AddComponent<Text>();
        }
    }
}
