using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh, on its own saved progress, and drives it by its commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        PlayerPrefs.path = Path.GetTempFileName();
        UnityEngine.Random.InitState(7);
        PhoneSide.paid = false;
        // a fresh program has played no game yet
        typeof(SDKInteractive).GetField("playGameNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected static void Run(params string[] lines)
    {
        Game.Start();
        More(lines);
    }

    protected static void More(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static Transform Player => Engine.Objects.First(o => o.name == "player").transform;
    protected static GameControlState State => GameManager._intance.gameState;

    /// <summary>Start screen, then the game scene until the drop-in has ended.</summary>
    protected static void StartRun() => Run("wait 3", "click btn_start", "wait 1");

    /// <summary>Keeps the ball on tiles of its own colour by holding a finger on the lane's side, until z.</summary>
    protected static void Drive(float untilZ)
    {
        while (State == GameControlState.PLAYING && Player.position.z < untilZ)
        {
            float pz = Player.position.z;
            var tiles = Engine.Objects.Where(o => (o.tag == "colorA" || o.tag == "colorB") && o.transform.parent != null && o.activeInHierarchy
                && o.transform.position.y > -0.3f && o.transform.position.y < 1.8f && Math.Abs(o.transform.position.z - (pz + 0.5f)) < 3.2f).ToList();
            float lane = new[] { Player.position.x, 0, 2, -2 }.FirstOrDefault(x => tiles.All(t => t.tag == "colorA" || Math.Abs(t.transform.position.x - x) > 0.5f));
            if (lane != Player.position.x) Game.Run(lane > 1 ? "hold 600 300" : lane < -1 ? "hold 100 300" : "release");
            else Engine.Frame();
        }
        Input.Release();
    }

    /// <summary>A run that ends on a tile of the other colour, then the end screen.</summary>
    protected static void EndRun(float driveTo = 0)
    {
        StartRun();
        Drive(driveTo);
        UntilEnd();
    }

    /// <summary>Runs until the ball has met the other colour and the end screen is up.</summary>
    protected static void UntilEnd()
    {
        for (int i = 0; i < 120 && State != GameControlState.END; i++) Game.Wait(1);
        Game.Wait(2);
    }
}
