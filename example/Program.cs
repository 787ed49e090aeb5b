using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for one race through the game's own scripts, and prints what
/// they computed. With a score server URL as its argument it then opens the leaderboard.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset();
        new GameObject("Loading").AddComponent<LoadingFirstTime>();
        Console.WriteLine("New profile: {0} coins, {1} turbos", Profile.GetCoins(), Profile.TurboCount);

        var level = RaceLevel.Build();
        RaceLevel.Run(0.5f);
        int coinsBefore = Profile.GetCoins(), turbosBefore = Profile.TurboCount;

        level.Camera.GetComponent<CarChange>().StartGame();
        Host.Axes["Vertical"] = 1;
        RaceLevel.Run(3);
        level.Coins.transform.GetChild(0).SendMessage("OnTriggerEnter", level.CarCollider);
        level.Game.GetComponent<MyGame>().Turbo();
        RaceLevel.Run(6);
        Console.WriteLine("Speed: " + level.SpeedLabel.GetComponent<Text>().text);
        Console.WriteLine("Race time: " + level.TimeLabel.GetComponent<Text>().text);

        level.Finish.SendMessage("OnTriggerEnter", level.CarCollider);
        level.Finish.SendMessage("OnTriggerExit", level.CarCollider);
        Console.WriteLine("Best lap: " + (float.Parse(PlayerPrefs.GetString("UKITjqQ3494D8Zd")) + float.Parse(PlayerPrefs.GetString("w23g546rpxL0nDI"))));
        Console.WriteLine("High score: " + Profile.HightScore);
        Console.WriteLine("Coins: {0} -> {1}, turbos: {2} -> {3}", coinsBefore, Profile.GetCoins(), turbosBefore, Profile.TurboCount);

        Application.LoadLevel("Main menu");
        Console.WriteLine("Total distance: " + Profile.TotalDistance);

        if (args.Length > 0)
        {
            var profile = new GameObject("Profile").AddComponent<Profile>();
            profile.URL = args[0];
            profile.SendProfileDatas = true;
            var board = new GameObject("ScoreBoard").AddComponent<leaderboard>();
            board.highScoreURL = args[0];
            Host.Frames(3);
            Console.WriteLine("Rank: " + Profile.PlayerRank);
            Console.WriteLine("Top players:");
            foreach (var row in board.TopPlayersStr.Split('\n'))
                if (row != string.Empty) Console.WriteLine(row);
        }
    }
}
