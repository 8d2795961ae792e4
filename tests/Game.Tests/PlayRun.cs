using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Game.Tests
{
    /// <summary>
    /// Runs the start program (play) as a user would: a fresh process with its settings in the
    /// environment, the actions on standard input, and what it printed read back.
    /// </summary>
    public sealed class PlayRun : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));

        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

        public PlayRun()
        {
            Directory.CreateDirectory(folder);
            Settings["PACED"] = "0";
            Settings["PLAYER_PREFS"] = Path.Combine(folder, "prefs.txt");
        }

        public string PrefsFile
        {
            get { return Settings["PLAYER_PREFS"]; }
        }

        /// <summary>Starts play with these actions (one a line) and returns what it printed.</summary>
        public string Run(params string[] actions)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "play.dll"))
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    WorkingDirectory = folder
                };
            foreach (var pair in Settings)
            {
                info.Environment[pair.Key] = pair.Value;
            }
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                foreach (var action in actions)
                {
                    process.StandardInput.WriteLine(action);
                }
                process.StandardInput.Close();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException("play did not end: " + output.Result);
                }
                return output.Result + error.Result;
            }
        }

        /// <summary>The text of what the last `screen` in the output showed.</summary>
        public static string LastScreen(string output)
        {
            int start = output.LastIndexOf("--- screen", StringComparison.Ordinal);
            int end = output.IndexOf("--- end", start, StringComparison.Ordinal);
            return output.Substring(start, end - start);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
