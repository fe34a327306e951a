// The host: does Unity's part for the game. Builds the first scene, then runs the commands read from standard
// input (see Commands) until the input ends.
using System;
using UnityEngine.StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "01_GameMenu";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
        }
        if (Array.IndexOf(Scenes.Names, scene) < 0)
        {
            Console.WriteLine("error: no scene " + scene + " (scenes: " + string.Join(", ", Scenes.Names) + ")");
            return 2;
        }
        string serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(serverUrl)) PlayerManager.SERVER_URL = serverUrl;

        Scenes.Register();
        Player.Start(scene);
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line, Console.Out);
        return 0;
    }
}
