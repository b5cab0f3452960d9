using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests
{
    /// <summary>
    /// Runs the start in a process of its own with a script on standard input, as a player would,
    /// and returns what it printed. Each run has its own settings file and data folder.
    /// </summary>
    public sealed class Play
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "dg-" + Guid.NewGuid().ToString("N"));
        public string Output { get; private set; } = "";
        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        public Play() => Directory.CreateDirectory(Folder);

        public string Prefs => Path.Combine(Folder, "prefs.txt");

        /// <summary>The lines a host with three other players sends to reach a full lobby.</summary>
        public const string HostWithThree = "click SteamLobbyHandler.RequestPublicMatch true English\nwait 1\n" +
            "join 76561198000000002 Bob\njoin 76561198000000003 Carol\njoin 76561198000000004 Dave\nwait 0.5\n";

        public string Run(params string[] lines)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Start.dll")}\" --prefs \"{Prefs}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Folder;
            foreach (KeyValuePair<string, string> pair in Environment)
            {
                info.Environment[pair.Key] = pair.Value;
            }
            using Process process = Process.Start(info);
            var stderr = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
            process.StandardInput.Close();
            Output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120_000))
            {
                process.Kill();
            }
            Output += stderr.Result;
            return Output;
        }

        /// <summary>Lines printed after the last line that contains marker.</summary>
        public string After(string marker) => Output.Substring(Math.Max(0, Output.LastIndexOf(marker, StringComparison.Ordinal)));

        /// <summary>The errors printed: exceptions in the game and commands that failed.</summary>
        public IEnumerable<string> Errors => Output.Split('\n').Where(l => l.StartsWith("Error: "));
    }
}
