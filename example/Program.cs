using System;
using System.Globalization;
using System.Linq;
using Enemies;
using Players;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host: starts scene 0, turns each command of standard input into input and frames, and
    /// prints the game time, the ship's x, the active enemies and every label after each command.
    /// </summary>
    public static class Program
    {
        private const string Commands = "commands: left S, right S (hold for S seconds), fire, wait S, restart, quit";

        private static int _frames;
        private static bool _quit;

        public static void Main()
        {
            Application.quitting += () => _quit = true;
            Scenes.Start();

            string line;
            while (!_quit && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string command = words.Length > 0 ? words[0] : "";
                float seconds = 0f;
                bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;

                if (timed && (command == "left" || command == "right"))
                {
                    Host.SetAxis("Horizontal", command == "left" ? -1f : 1f);
                    Run(seconds);
                    Host.SetAxis("Horizontal", 0f);
                }
                else if (timed && command == "wait")
                {
                    Run(seconds);
                }
                else if (words.Length == 1 && command == "fire")
                {
                    Host.PressButton("Fire");
                    Run(Time.fixedDeltaTime);
                }
                else if (words.Length == 1 && (command == "restart" || command == "quit"))
                {
                    // The screen shows a frame before it can be clicked.
                    Run(Time.fixedDeltaTime);
                    Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name.ToLower() == command)?.onClick.Invoke();
                    Run(Time.fixedDeltaTime);
                }
                else
                {
                    Console.WriteLine(Commands);
                    continue;
                }

                Player ship = Object.FindObjectOfType<Player>();
                string shipX = ship == null ? "-" : ship.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture);
                string labels = string.Join(" | ", Object.FindObjectsOfType<TextMeshProUGUI>().Select(l => l.text));
                Console.WriteLine($"t={(_frames * Time.fixedDeltaTime).ToString("0.00", CultureInfo.InvariantCulture)} ship x={shipX} enemies={Object.FindObjectsOfType<Enemy>().Length} | {labels}");
            }
        }

        private static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !_quit; i--)
            {
                Host.RunFrame();
                _frames++;
            }
        }
    }
}
