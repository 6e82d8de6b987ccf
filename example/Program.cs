// The start: plays the engine's part and no more. It builds the scene, runs frames until the start
// has settled, then reads `tap NAME` and `wait SECONDS` lines from standard input and prints what
// the screen shows after each; the end of the input closes the application. With the argument
// `adtest` it builds the ad test scene instead.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        GameScene scene = args.Contains("adtest") ? GameScene.BuildAdTest() : GameScene.Build();
        scene.Start();
        Console.Write(scene.Screen());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', 2);
            if (words[0] == "tap" && words.Length == 2)
            {
                if (!scene.Tap(words[1].Trim()))
                {
                    Console.WriteLine("No active object named " + words[1].Trim());
                }
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Host.Run(seconds);
            }
            else
            {
                Console.WriteLine("Commands: tap NAME, wait SECONDS");
                continue;
            }
            Console.Write(scene.Screen());
        }
        Host.Quit();
        return 0;
    }
}
