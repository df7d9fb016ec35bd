using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as a player does, on the example's scenes: typed commands, their printed output.
/// </summary>
static class Play
{
    static readonly string s_PromoRoot = FindPromoRoot();

    static string FindPromoRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "promo")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "promo");
    }

    /// <summary>A new run at the splash, with nothing stored.</summary>
    public static void NewGame()
    {
        Environment.SetEnvironmentVariable("WWW_ROOT", s_PromoRoot);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GameGlobalVar.gameState = GAME_STATES.NONE;
        GameGlobalVar.resultScreenCount = 0;
        GameGlobalVar.s_GameMute = false;
        AudioListener.volume = 1;
        UnityEngine.Random.InitState(3);
        Program.Start();
    }

    public static string ToMenu()
    {
        NewGame();
        return Run("wait 6.1");
    }

    /// <summary>The map, with levels up to unlocked won and the tutorial seen.</summary>
    public static string ToMap(int unlocked)
    {
        ToMenu();
        PlayerPrefs.SetInt("unLockedLevel", unlocked);
        PlayerPrefsX.SetBool("ShowIntro", true);
        return Run("tap Play");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        return Output(() => Array.ForEach(lines, Program.Run));
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Panel { get { return Singleton<PanelManager>.Instance.m_PanelStack.Peek(); } }
    public static GameManager Game { get { return (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager)); } }
    public static JigsawPiece[] Loose { get { return Game.jigsawPieces.Where(p => !p.Placed).OrderBy(p => p.gameObject.name).ToArray(); } }

    /// <summary>Drags every loose piece to its spot.</summary>
    public static string Solve()
    {
        return Run(Loose.Select(p => "drag " + p.gameObject.name).ToArray());
    }
}
