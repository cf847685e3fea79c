// Starts one scene and runs frames until the program quits or the --seconds limit passes.
//   dotnet run --project host -- <scene> [--seconds N] [--unpaced]
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : "manage";
            double seconds = 10;
            int at = Array.IndexOf(args, "--seconds");
            if (at >= 0 && at + 1 < args.Length) seconds = double.Parse(args[at + 1], CultureInfo.InvariantCulture);
            SceneManager.sceneLoaded += (s, mode) => Console.WriteLine($"[host] scene loaded: {s.name}");
            if (!Start(scene)) return 1;
            // The player of the card games, for the scenes that reach them (CardGamePlayer.cs).
            if (scene == "main" || scene == "manage")
                UnityEngine.Object.DontDestroyOnLoad(new GameObject("CardGamePlayer").AddComponent<CardGamePlayer>());
            // --unpaced runs the frames as fast as they come, not at real time (the frame time still advances 1/60 s a frame).
            Engine.Run(seconds, paced: Array.IndexOf(args, "--unpaced") < 0);
            // The player's process ends with its frames, with whatever threads the game still runs (the card games'
            // heartbeat loops for good).
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Registers the scenes, boots the engine and asks for the first scene; it loads at the end of the next frame.</summary>
        public static bool Start(string scene)
        {
            Scenes.Register();
            Engine.Boot(typeof(SceneSplash).Assembly);
            if (!Engine.Scenes.ContainsKey(scene))
            {
                Console.Error.WriteLine($"unknown scene '{scene}'; known: {string.Join(", ", Engine.Scenes.Keys)}");
                return false;
            }
            SceneManager.LoadScene(scene);
            return true;
        }
    }
}
