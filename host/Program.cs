// Plays the engine's part, and no more: puts each start class named on the command line on a
// GameObject of its own, as the engine does from a scene, then steps the stand-in engine's frames
// until Application.Quit or the frame count given.
//   dotnet run --project host -- [frames] [start class ...]
// With no class named it starts the online client, RENSAREN.Client.GameClientUnityLauncher.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace RENSAREN.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 600;
            var startClasses = new List<string>();
            foreach (string arg in args)
            {
                int count;
                if (int.TryParse(arg, out count))
                {
                    frames = count;
                }
                else
                {
                    startClasses.Add(arg);
                }
            }
            if (startClasses.Count == 0)
            {
                startClasses.Add("RENSAREN.Client.GameClientUnityLauncher");
            }

            Assembly client = Assembly.Load("RENSAREN.Client");
            foreach (string name in startClasses)
            {
                Type startClass = client.GetType(name);
                if (startClass == null)
                {
                    Console.Error.WriteLine("host: no start class " + name + " in RENSAREN.Client");
                    return 2;
                }
                new GameObject(startClass.Name).AddComponent(startClass);
            }

            int stepped = PlayerLoop.Run(frames);
            Console.WriteLine("host: stopped after " + stepped + " frames" + (PlayerLoop.QuitRequested ? " (Application.Quit)" : ""));
            return 0;
        }
    }
}
