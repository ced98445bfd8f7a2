using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as the host joins it, on a temporary data folder, driven by the host's commands.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly string DataPath;
        public readonly List<string> Output = new List<string>();
        HostSession _host;

        public Session(int seed = 1, string dataPath = null, bool offline = false)
        {
            DataPath = dataPath ?? Directory.CreateTempSubdirectory("batak-test-").FullName;
            Start(seed, offline);
        }

        public void Start(int seed = 1, bool offline = false)
        {
            Output.Clear();
            _host = new HostSession(Output.Add);
            _host.Start(new HostOptions { DataPath = DataPath, Seed = seed, Offline = offline });
        }

        /// <summary>Runs commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int from = Output.Count;
            foreach (var command in commands) _host.Run(command);
            Assert.Empty(Engine.Errors);
            return string.Join("\n", Output.Skip(from));
        }

        public string Look()
        {
            return Run("look");
        }

        public bool Ended { get { return _host.Ended; } }

        /// <summary>Closes the game with quit and starts it again on the same data.</summary>
        public void Restart(int seed = 1)
        {
            Run("quit");
            Engine.Reset();
            Start(seed);
        }

        /// <summary>From the splash to the menu, then into a match, to the user's first bid.</summary>
        public string StartMatch()
        {
            Run("wait 2", "click BtnStartGame");
            return WaitFor("SelectBidPopup");
        }

        /// <summary>Lets time pass until the popup shows; returns the screen.</summary>
        public string WaitFor(string popup)
        {
            for (int i = 0; i < 100 && !Popups().Contains(popup); i++) Run("wait 0.1");
            Assert.Contains(popup, Popups());
            return Look();
        }

        public string Popups()
        {
            return Look().Split('\n').FirstOrDefault(l => l.StartsWith("popups: ")) ?? "";
        }

        public static string Line(string screen, string start)
        {
            return screen.Split('\n').FirstOrDefault(l => l.StartsWith(start));
        }

        /// <summary>
        /// Plays as a user: bids with the given button, picks spades as trump, plays the first
        /// playable card, and waits, until a popup in stopAt shows.
        /// </summary>
        public string PlayUntil(string bid, params string[] stopAt)
        {
            for (int i = 0; i < 2000; i++)
            {
                string screen = Look();
                string popups = screen.Split('\n').FirstOrDefault(l => l.StartsWith("popups: ")) ?? "";
                if (stopAt.Any(p => popups.Contains(p))) return screen;
                if (popups.Contains("SelectBidPopup")) Run("click " + bid);
                else if (popups.Contains("SelectKozPopup")) Run("click BtnSpade");
                else
                {
                    string hand = screen.Split('\n').First(l => l.StartsWith("hand: ")).Substring(6);
                    string card = hand.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(c => !c.StartsWith("x"));
                    if (card != null) Run("click " + card);
                }
                Run("wait 0.5");
            }
            throw new Exception("no end: " + Look());
        }

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(DataPath, true);
        }
    }
}
