using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Zenvitia.Cinquillo.Start;

// The engine stand-in is one player loop for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenvitia.Cinquillo.Tests
{
    /// <summary>
    /// Each test is a new install of the game: its own data folder, English unless it says
    /// otherwise, the screen's lines kept in Output.
    /// </summary>
    public abstract class Run : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        protected readonly StringWriter Output = new StringWriter();

        protected Run()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "cinquillo-tests", Guid.NewGuid().ToString()));
            Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
            Console.SetOut(Output);
            Scenes.Register();
        }

        /// <summary>Starts the app at the main menu, as a new start of the program.</summary>
        protected static AppController Start()
        {
            PlayerLoop.Start("MainMenu");
            PlayerLoop.RunUntilIdle();
            return AppController.GetInstance();
        }

        protected static string Type(string command)
        {
            TextScreen.Command(command);
            return TextScreen.Show();
        }

        /// <summary>A game against bots with the random draws seeded, up to the player's first turn.</summary>
        protected static AppController Play(int players, int cards, int seed, string scene = "play")
        {
            AppController app = Start();
            Type("players " + players);
            Type("cards " + cards);
            UnityEngine.Random.InitState(seed);
            Type(scene);
            return app;
        }

        /// <summary>Plays the first card that fits, else draws, else passes, until the game ends; returns the passes.</summary>
        protected static int PlayToTheEnd()
        {
            int passes = 0;
            while (!Scenes.gui.panelGanador.activeSelf)
            {
                if (PlayerLoop.sceneName == "Table2Player" && Scenes.level.panel2Player.activeSelf)
                    Type("ready");
                int held = TextScreen.Hand().Count;
                for (int card = 1; card <= held && TextScreen.Hand().Count == held; card++)
                    Type(card.ToString());
                if (TextScreen.Hand().Count != held || Scenes.gui.panelGanador.activeSelf)
                    continue;
                Type("draw");
                Scenes.level.TurnPass();
                passes += Scenes.level.msg.text.EndsWith("passes") ? 1 : 0;
                PlayerLoop.RunUntilIdle();
            }
            return passes;
        }

        /// <summary>The table controller's private field, as the game's own code sees it.</summary>
        protected static T Get<T>(string field)
        {
            return (T)Field(field).GetValue((object)Scenes.level);
        }

        protected static void Set(string field, object value)
        {
            Field(field).SetValue((object)Scenes.level, value);
        }

        private static FieldInfo Field(string field)
        {
            return ((object)Scenes.level).GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>The seat's hand (1 is the player's) becomes the named cards, taken from the other hands or the pile.</summary>
        protected static void Hand(int seat, params string[] names)
        {
            List<GameObject>[] lists = { Get<List<GameObject>>("player1Hand"), Get<List<GameObject>>("player2Hand"),
                Get<List<GameObject>>("player3Hand"), Get<List<GameObject>>("player4Hand"), Scenes.level.deck };
            List<GameObject> hand = names.Select(n => lists.SelectMany(l => l).First(c => c.name == n)).ToList();
            foreach (List<GameObject> list in lists)
                list.RemoveAll(hand.Contains);
            Set("player" + seat + "Hand", hand);
            Scenes.level.GetType().GetMethod("PlayerHandShow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke((object)Scenes.level, null);
            PlayerLoop.Frame();
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
