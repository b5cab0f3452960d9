using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Start
{
    /// <summary>
    /// Plays Unity's part: registers the scenes, loads the menu, runs the frame loop and hands each
    /// line of standard input on as a player's input. `--prefs FILE` keeps the settings in a file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int prefs = Array.IndexOf(args, "--prefs");
            Boot(prefs >= 0 ? args[prefs + 1] : null);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Commands.Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"Error: {line}: {(e.InnerException ?? e).Message}");
                }
            }
            return EngineLoop.Exceptions.Count == 0 ? 0 : 1;
        }

        public static void Boot(string prefsFile)
        {
            PlayerPrefs.FilePath = prefsFile;
            Scenes.Register();
            Players.Listen();
            SceneManager.LoadScene(0);
            EngineLoop.RunFrame(0.02f);
            EngineLoop.RunFrame(0.02f);
        }
    }
}
