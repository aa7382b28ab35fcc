using System;
using System.Globalization;
using UnityEngine;
using SydaTia.Game;

namespace Example
{
    /// <summary>
    /// The host's part: builds the scene root that carries GameplayMgr, runs the stand-in's frames
    /// for the simulated seconds given as the argument (5 by default) and leaves the game's log on
    /// the console.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
            new GameObject("GameplayMgr").AddComponent<GameplayMgr>();
            FrameDriver.Run(seconds);
            Console.WriteLine("ran " + seconds + " simulated seconds");
            return 0;
        }
    }
}
