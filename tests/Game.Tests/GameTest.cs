using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test gets a fresh engine world and its own saved-data folder, and drives the game with the player's commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly Terminal player;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
            Host.Reset();
            UnityEngine.Random.InitState(1);
            player = new Terminal(output);
        }

        /// <summary>Runs the player's commands and gives what they answered.</summary>
        protected string Run(params string[] lines)
        {
            output.GetStringBuilder().Clear();
            foreach (var line in lines) player.Run(line);
            return output.ToString();
        }

        protected static GameObject Find(string name) => GameObject.Find(name);
        protected static int Pref(string key) => PlayerPrefs.GetInt(key);

        public void Dispose()
        {
            Host.Reset();
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }
    }
}
