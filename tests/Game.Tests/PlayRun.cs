using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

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
            using (var process = Process.Start(Info(new string[0])))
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

        /// <summary>Starts play with the game's own arguments; it takes its actions as they are given.</summary>
        public Running Start(params string[] gameArguments)
        {
            return new Running(Process.Start(Info(gameArguments)));
        }

        private ProcessStartInfo Info(string[] gameArguments)
        {
            var info = new ProcessStartInfo("dotnet")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    WorkingDirectory = folder
                };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "play.dll"));
            foreach (var argument in gameArguments)
            {
                info.ArgumentList.Add(argument);
            }
            foreach (var pair in Settings)
            {
                info.Environment[pair.Key] = pair.Value;
            }
            return info;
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

        /// <summary>A play process that runs beside others: actions are given as the test goes, output read as it comes.</summary>
        public sealed class Running : IDisposable
        {
            private readonly Process process;

            private readonly StringBuilder output = new StringBuilder();

            public Running(Process process)
            {
                this.process = process;
                process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { Add(e.Data); };
                process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { Add(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            public string Output
            {
                get
                {
                    lock (output)
                    {
                        return output.ToString();
                    }
                }
            }

            public void Do(params string[] actions)
            {
                foreach (var action in actions)
                {
                    process.StandardInput.WriteLine(action);
                }
            }

            /// <summary>Carries out the actions, then returns what the screen shows after them.</summary>
            public string Screen(params string[] actions)
            {
                int shown = Count("--- end");
                Do(actions);
                Do("screen");
                WaitFor(delegate { return Count("--- end") > shown; }, "a screen");
                return LastScreen(Output);
            }

            /// <summary>Holds the process still (stopped, then continued) until the other run has shown a screen after those actions.</summary>
            public string Freeze(Running other, params string[] actions)
            {
                Process.Start("kill", "-STOP " + process.Id).WaitForExit();
                try
                {
                    return other.Screen(actions);
                }
                finally
                {
                    Process.Start("kill", "-CONT " + process.Id).WaitForExit();
                }
            }

            /// <summary>Ends the run (the end of input quits it) and returns all it printed.</summary>
            public string Finish()
            {
                process.StandardInput.Close();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }
                process.WaitForExit();
                return Output;
            }

            public void Dispose()
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit();
                }
                process.Dispose();
            }

            private void Add(string line)
            {
                if (line != null)
                {
                    lock (output)
                    {
                        output.AppendLine(line);
                    }
                }
            }

            private int Count(string text)
            {
                return Output.Split(new[] {text}, StringSplitOptions.None).Length - 1;
            }

            private void WaitFor(Func<bool> done, string what)
            {
                var until = DateTime.UtcNow.AddSeconds(120);
                while (!done())
                {
                    if (process.HasExited || DateTime.UtcNow > until)
                    {
                        throw new TimeoutException("play did not show " + what + ": " + Output);
                    }
                    Thread.Sleep(50);
                }
            }
        }
    }
}
