// The host: does Unity's part for the game. Builds the first scene, then runs the commands read from standard
// input (see Commands) until the input ends.
using System;
using UnityEngine.StandIn;

public static class Program
{
    // Without GAME_SERVER_URL the game talks to no server, never to the address written in its code:
    // nothing can listen on port 0, so each request fails at once and the game runs on its local save.
    public const string NoServerUrl = "http://127.0.0.1:0/";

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
        PlayerManager.SERVER_URL = string.IsNullOrEmpty(serverUrl) ? NoServerUrl : serverUrl;

        Scenes.Register();
        Player.Start(scene);
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line, Console.Out);
        return 0;
    }
}
