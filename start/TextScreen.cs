// The Unity player's part: typed commands stand for the player's taps, and the text screen shows
// what the scene shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Zenvitia.Cinquillo.Start
{
    /// <summary>
    /// Turns each typed line into the call a tap or button would make in the current scene, and
    /// renders that scene as text, both through the controllers Scenes keeps.
    /// </summary>
    public static class TextScreen
    {
        /// <summary>Carries out one typed command, then runs the game until it waits for the player.</summary>
        public static void Command(string line)
        {
            // Commands match in lower case, so "Players 3" and "players 3" are the same; extra
            // spaces are dropped.
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            if (!Do(words))
            {
                Console.WriteLine("Unknown command: " + line.Trim());
                return;
            }
            // Runs only after a command was carried out, so its effects, such as a scene load at
            // the end of the frame, play out before the screen is printed again.
            PlayerLoop.RunUntilIdle();
        }

        private static bool Do(string[] words)
        {
            int number = 0;
            // A numeric argument counts only as the second of exactly two words: "cards 30" has
            // one, while "cards" or "cards 30 x" fall through to an unknown command.
            bool hasNumber = words.Length == 2 && int.TryParse(words[1], out number);
            // The scene name is part of the key, so menu commands match only in their own scene:
            // "play" on the main menu loads the table, but on a table it reaches the switch below.
            switch (PlayerLoop.sceneName + " " + words[0])
            {
                case "MainMenu players" when hasNumber: Scenes.menu.OnButtonPlayersClick(number); return true;
                case "MainMenu cards" when hasNumber: Scenes.menu.OnButtonCardsClick(number); return true;
                case "MainMenu play": Scenes.menu.OnButtonPlayClick(); return true;
                case "MainMenu hotseat": Scenes.menu.OnButtonPlay2PlayerClick(); return true;
                case "MainMenu instructions": Scenes.menu.OnButtonInstructionsClick(); return true;
                case "MainMenu leaderboard": Scenes.menu.OnButtonLeaderboardClick(); return true;
                case "MainMenu exit": Scenes.menu.OnButtonExitClick(); return true;
                case "Instructions menu": Scenes.instructions.OnButtonMenuClick(); return true;
            }
            if (words[0] == "background" || words[0] == "foreground")
            {
                PlayerLoop.Pause(words[0] == "background");
                return true;
            }
            if (!PlayerLoop.sceneName.StartsWith("Table"))
                return false;
            List<GameObject> hand = Hand();
            // A leading number picks a card, 1-based over the hand as listed, so "3" clicks the
            // third card shown; numbers outside 1 to the hand's size match nothing below.
            if (int.TryParse(words[0], out number) && number >= 1 && number <= hand.Count)
            {
                PlayerLoop.Click(hand[number - 1].transform.position);
                return true;
            }
            switch (words[0])
            {
                // Drawing is a click at the point where BuildTable placed the pile.
                case "draw": PlayerLoop.Click(Scenes.pilePoint); return true;
                case "pass": Scenes.level.TurnPass(); return true;
                case "pause": Scenes.level.ShowPanel(); return true;
                case "continue": Scenes.gui.Continue(); return true;
                case "play":
                case "retry": Scenes.gui.Retry(); return true;
                case "menu": Scenes.gui.Menu(); return true;
                case "exit": Scenes.gui.ExitGame(); return true;
                // Only the hot-seat table has the hand-over panel, so "ready" is unknown on the
                // bot table.
                case "ready" when PlayerLoop.sceneName == "Table2Player": Scenes.level.QuitPanelPlayer2(); return true;
            }
            return false;
        }

        /// <summary>The hand's cards as shown, one in each used slot.</summary>
        public static List<GameObject> Hand()
        {
            // Four players use the ten-slot row, fewer use the forty-slot row. Empty slots drop
            // out, so cards in slots 0 and 2 are listed as 1 and 2.
            GameObject[] slots = AppController.GetInstance().maxPlayer == 4 ? Scenes.level.playerHand : Scenes.level.playerTwoHand;
            return slots.Select(s => s.GetComponentsInChildren<SpriteRenderer>().LastOrDefault())
                .Where(c => c != null).Select(c => c.gameObject).ToList();
        }

        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            AppController app = AppController.GetInstance();
            switch (PlayerLoop.sceneName)
            {
                case "MainMenu":
                    screen.AppendLine("== Cinquillo ==  score " + app.user.score);
                    screen.AppendLine("Players " + app.maxPlayer + ", cards dealt " + app.cardDistribute);
                    screen.AppendLine("> players 2-4 | cards N | play | hotseat | instructions | leaderboard | exit");
                    break;
                case "Instructions":
                    screen.AppendLine(Scenes.rules);
                    screen.AppendLine("> menu");
                    break;
                default:
                    ShowTable(screen);
                    break;
            }
            return screen.ToString();
        }

        private static void ShowTable(StringBuilder screen)
        {
            dynamic level = Scenes.level;
            dynamic gui = Scenes.gui;
            bool hotSeat = PlayerLoop.sceneName == "Table2Player";
            screen.AppendLine("-- " + level.msg.text);
            screen.Append(level.namePlayer.text + ": " + level.msgPlayer1.text);
            // In hot seat the second seat is the guest; on the bot table it shows only while its
            // image is active, under the first bot's name.
            screen.Append(hotSeat ? " | " + level.nameGuest.text + ": " + level.msgPlayer2.text
                : level.imagenPlayer2.activeSelf ? " | " + level.textBot1.text + ": " + level.msgPlayer2.text : "");
            if (level.imagenPlayer3.activeSelf)
                screen.Append(" | " + (hotSeat ? "BoT1" : level.textBot2.text) + ": " + level.msgPlayer3.text);
            if (level.imagenPlayer4.activeSelf)
                screen.Append(" | " + (hotSeat ? "BoT2" : level.textBot3.text) + ": " + level.msgPlayer4.text);
            screen.AppendLine();
            // Each suit with laid cards is one row, ranks ordered by numeric tag, so sota (7)
            // follows 7 (6); rows come in suit order because GroupBy keeps first-seen order.
            foreach (IGrouping<int, GameObject> suit in ((GameObject[])level.tableLetters).Where(c => c.activeSelf).GroupBy(c => c.layer))
                screen.AppendLine("Table " + Scenes.suits[suit.Key - 8] + ": "
                    + string.Join(" ", suit.OrderBy(c => int.Parse(c.tag)).Select(c => Scenes.ranks[int.Parse(c.tag)])));
            // The pile counts as present while its object is active and at least one of its two
            // images is still set.
            bool pile = level.remainingCards.activeSelf && (level.remainingCards1 != null || level.remainingCards2 != null);
            screen.AppendLine(pile ? "Pile: face down" : "Pile: none");
            // While the hand-over panel is up only the prompt prints, not the hand.
            if (hotSeat && level.panel2Player.activeSelf)
            {
                screen.AppendLine("[" + level.text2Player.text + "] hand the device over, then: ready");
            }
            else
            {
                List<GameObject> hand = Hand();
                // Names lose any "(Clone)" suffix, so an instantiated card prints as, for example,
                // "as de oros".
                screen.AppendLine("Hand: " + string.Join("  ", hand.Select((c, i) => (i + 1) + ") " + c.name.Replace("(Clone)", ""))));
            }
            if (gui.panelGanador.activeSelf)
                screen.AppendLine("** " + gui.textGanador.text + " **");
            // The first choice is play while buttonPlay is active and continue otherwise; Do
            // handles both.
            if (gui.panel.activeSelf)
                screen.AppendLine("[Panel] " + (gui.buttonPlay.activeSelf ? "play" : "continue") + " | retry | menu | exit");
            screen.AppendLine("> N (card) | draw | pass | pause" + (hotSeat ? " | ready" : "") + " | background | foreground");
        }
    }
}
