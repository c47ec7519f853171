// Each test starts the engine afresh with cleared PlayerPrefs, builds the scenes with example/'s
// builders and drives them with the start's own commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    protected readonly StringWriter Out = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Game()
    {
        Console.SetOut(Out);
        Host.Reset();
        Instantiate_Environment.IsInstantiated = false;
        Show_Ad.LvlsPlayed = 0;
        Ad.interstitial = null;
        Ad.bannerView = null;
        Advertisement.Outcome = ShowResult.Finished;
        UnityPurchasing.ApprovePurchases = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Host.Errors);
    }

    protected void Run(string command) { Program.Run(command.Split(' ')); }
    protected void Wait(float seconds) { Program.Wait(seconds); }
    protected static GameObject Find(string name) { return Host.FindAny(name); }
    protected static T Get<T>(string name) { return Host.FindAny(name).GetComponent<T>(); }
    protected static T Cam<T>() { return Camera.main.GetComponent<T>(); }
    protected static bool Active(string name) { return Host.FindAny(name).activeInHierarchy; }
    protected int Count(string text) { return Out.ToString().Split(text).Length - 1; }

    /// <summary>Starts the game at the splash scene and waits for the menu.</summary>
    protected void Menu()
    {
        Application.LoadLevel(0);
        Wait(0.6f);
    }

    /// <summary>Loads the game scene for a level, as the menu does.</summary>
    protected void Mission(int level)
    {
        PlayerPrefs.SetInt("Total_Levels", level - 1);
        Menu();
        Run("tap Main_Menu On_Level_Clicked " + level);
        Wait(0.4f);
    }

    /// <summary>Loads a level, closes its brief and waits for the vehicle to start.</summary>
    protected void Drive(int level)
    {
        Mission(level);
        Run("tap MB Close_Me");
        Wait(0.6f);
    }
}
