// The Unity player's part: it starts the game at the main menu, reads a command a line and shows
// the screen after each; the end of input quits as Application.Quit does.
using System;
using UnityEngine;

namespace Zenvitia.Cinquillo.Start
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            PlayerLoop.Start("MainMenu");
            PlayerLoop.RunUntilIdle();
            Console.Write(TextScreen.Show());
            string line;
            while (PlayerLoop.running && (line = Console.ReadLine()) != null)
            {
                TextScreen.Command(line);
                if (PlayerLoop.running)
                    Console.Write(TextScreen.Show());
            }
            if (PlayerLoop.running)
                Application.Quit();
        }
    }
}
