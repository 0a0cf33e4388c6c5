/*
 * Plays whole games through the text screen that the start builds, by typing commands and clicking
 * card positions, and checks the table, panels, sounds, scores and leaderboard. Run's Play seeds
 * UnityEngine.Random before the table scene loads, so the same seed gives the same deal. Hand
 * rewrites a seat's cards through the table controller's private lists, and Get and Set reach its
 * private state, such as turn and score. Most checks read TextScreen.Show or the console output
 * that Run keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Zenvitia.Cinquillo.Start;

namespace Zenvitia.Cinquillo.Tests
{
    /// <summary>
    /// The game as the start builds its scenes and as a player types. Seed 1 for two players and
    /// 20 cards: the bot opens with the five of oros, so the table is open on the player's first turn.
    /// </summary>
    public class GameTests : Run
    {
        [Fact]
        public void GameAgainstABotEndsWithThePlayersWinSavedAndSentToTheLeaderboard()
        {
            Start();
            // Opening the leaderboard first signs the player in, so the end of the game can send
            // the score.
            Type("leaderboard");
            Play(2, 40, 8);

            int passes = PlayToTheEnd();

            string screen = TextScreen.Show();
            Assert.Equal(2, passes);
            Assert.Contains("** Player is the winner **", screen);
            Assert.Contains("[Panel] play", screen);
            Assert.Contains("[Ad] Interstitial shows", Output.ToString());
            // The score is 5 less one for each pass: with 2 passes, 5 - 2 = 3. A fresh Start must
            // read it back.
            Assert.Equal(5 - passes, Start().user.score);
            Type("leaderboard");
            // The last indented line printed is the leaderboard's row for the local user.
            Assert.EndsWith(Environment.UserName + "  3", Output.ToString().Split('\n').Last(l => l.StartsWith("  ")).TrimEnd());
        }

        [Fact]
        public void HotSeatOpensOnlyWithTheFiveOfOrosThenHandsTheDeviceToTheGuest()
        {
            Play(2, 40, 1, "hotseat");
            Assert.Contains("[Your turn Player] hand the device over", TextScreen.Show());
            Type("ready");
            List<string> hand = TextScreen.Hand().Select(c => c.name).ToList();
            // Card names carry the (Clone) suffix of Instantiate, and the screen numbers cards
            // from 1, hence the + 1.
            int five = hand.IndexOf("5 de oros(Clone)") + 1;

            // Counting down keeps each number on the same card even if one were played, since only
            // later cards would shift.
            for (int card = hand.Count; card > 0; card--)
                if (card != five)
                    Assert.DoesNotContain("Table", Type(card.ToString()));
            // All 20 cards are still held, so every card but the five was refused.
            Assert.Equal(20, TextScreen.Hand().Count);
            string screen = Type(five.ToString());

            Assert.Contains("Table oros: 5", screen);
            Assert.Contains("[Your turn Guest] hand the device over", screen);
            // The guest's hand stays hidden until the guest types ready.
            Assert.DoesNotContain("Hand:", screen);
            Type("ready");
            Assert.Equal(20, TextScreen.Hand().Count);
            // The guest's first card is not one of the player's, so the hand shown really changed
            // seats.
            Assert.DoesNotContain(TextScreen.Hand()[0].name, hand);
            Type("pause");
            Type("retry");
            // A retry from hot seat reloads the same two-player table scene.
            Assert.Equal("Table2Player", PlayerLoop.sceneName);
        }

        [Fact]
        public void PanelPausesTheGameContinuesRetriesGoesToTheMenuAndExits()
        {
            Play(2, 20, 1);
            object game = Scenes.level;
            Hand(1, "6 de oros", "rey de copas");
            // Clicking the card's position plays the six of oros beside the bot's opening five,
            // which gives the turn to the bot.
            PlayerLoop.Click(TextScreen.Hand()[0].transform.position);

            Assert.Contains("[Panel] continue", Type("pause"));
            // Ten seconds pass with the panel open, and the turn is still not the player's.
            PlayerLoop.Step(10);
            Assert.False(Get<bool>("turn"));
            Type("continue");
            Assert.True(Get<bool>("turn"));

            Type("retry");
            Assert.NotSame(game, Scenes.level);
            // The retry deals again, and the player's counter shows 10, since 20 cards are split
            // between 2 seats.
            Assert.Equal("10", Scenes.level.msgPlayer1.text);
            Type("pause");
            Type("menu");
            Assert.Equal("MainMenu", PlayerLoop.sceneName);
            // Leaving for the menu from the paused panel puts the time scale back to 1.
            Assert.Equal(1f, Time.timeScale);
            Type("play");
            Type("pause");
            Type("exit");
            Assert.False(PlayerLoop.running);
            // Exiting quits the app, and the quit prints a reminder.
            Assert.Contains("[Notification]", Output.ToString());
        }

        [Fact]
        public void InstructionsShowTheRulesAndGoBackToTheMenu()
        {
            Start();
            Assert.Contains("The five of oros opens the table.", Type("instructions"));
            Type("menu");
            Assert.Equal("MainMenu", PlayerLoop.sceneName);
        }

        /// <summary>
        /// The first start is not signed in; the next Start clears Social.Active yet finds the
        /// player signed in.
        /// </summary>
        [Fact]
        public void LeaderboardSignsInAndTheNextStartSignsInSilently()
        {
            Start();
            Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
            Type("leaderboard");
            Assert.Contains("[Play Games] Leaderboard", Output.ToString());

            Start();
            Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        }

        [Fact]
        public void ButtonDrawAndPlaySoundTheirClips()
        {
            // The clip's name on the sound controller's AudioSource tells which sound played last.
            AudioSource audio = Play(2, 20, 1).soundController.gameObject.GetComponentInChildren<AudioSource>();
            Type("pause");
            Assert.Equal("ButtonClick", audio.clip.name);
            Type("continue");
            // With only the king of copas nothing fits the table, so the draw is accepted and
            // plays FlipCard.
            Hand(1, "rey de copas");
            Type("draw");
            Assert.Equal("FlipCard", audio.clip.name);
            Hand(1, "6 de oros", "rey de copas");
            PlayerLoop.Click(TextScreen.Hand()[0].transform.position);
            Assert.Equal("DealingCard", audio.clip.name);
        }

        [Fact]
        public void DrawAndPassAreRefusedWhileACardFitsAndPassBeforeDrawingWhileThePileHasCards()
        {
            Play(2, 20, 1);
            // The five of espadas can open its suit, so both draw and pass are refused and both
            // cards stay in the hand.
            Hand(1, "5 de espadas", "rey de copas");
            Assert.Contains("-- You have a card to play", Type("draw"));
            Assert.Equal(2, TextScreen.Hand().Count);
            Assert.Contains("-- You have a card to play", Type("pass"));

            Hand(1, "rey de copas");
            // With no playable card and cards left in the pile, the pass is refused and the turn
            // stays the player's.
            Assert.Contains("-- You must draw a card", Type("pass"));
            Assert.True(Get<bool>("turn"));
        }

        [Fact]
        public void WinScoreIsTwoOnceThePassesWearItToZero()
        {
            AppController app = Play(2, 20, 1);
            // Set wears the private score down to 0, as passes would, and playing the only card
            // then wins 2.
            Set("score", 0);
            Hand(1, "6 de oros");
            Type("1");
            Assert.Equal(2, app.user.score);
        }

        [Fact]
        public void BotOpensASuitOnlyForFarCardsOfThatSuit()
        {
            Play(2, 20, 1);
            Hand(2, "5 de espadas", "6 de oros", "rey de copas");
            // Picks the first seed from 0 whose first Range(0, 2) gives 1, so the next such draw
            // after seeding is 1; the bot must still play the six of oros and leave espadas
            // unopened.
            int seed = Enumerable.Range(0, 100).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(0, 2) == 1; });
            UnityEngine.Random.InitState(seed);

            ((MonoBehaviour)Scenes.level).Invoke("Player2Play", 0f);
            PlayerLoop.Frame();
            string screen = TextScreen.Show();

            Assert.Contains("Table oros: 5 6", screen);
            Assert.DoesNotContain("Table espadas", screen);
        }
    }
}
