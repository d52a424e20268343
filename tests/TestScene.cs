using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty scene and the game's statics as a fresh start has them.
/// </summary>
public static class TestScene
{
    public static void Reset()
    {
        Host.Reset();
        Array.Clear(NPCManager.SceneNpc);
        UIManager.level = new int[50];
        UIManager.levelStarNum = new int[50];
        UIManager.levelStarNum02 = new int[50];
        UIManager.oneLevelStarNum = new int[50];
        UIManager.gameModeVal = 0;
        UIManager.gameState = UIManager.GameState.Shop;
        UIManager.selectPlayerTarget = null;
        PlayerManager.playerTarget = null;
        PlayerManager.playerHP = 100;
        UserData.Instance = new UserData();
    }

    /// <summary>
    /// The example's scene with its small level, running.
    /// </summary>
    public static NPCManager Level()
    {
        Reset();
        GameLevel.current_sub_level_info = LevelScene.SmallLevel();
        NPCManager manager = LevelScene.Build();
        UIManager.gameState = UIManager.GameState.run;
        return manager;
    }

    /// <summary>
    /// What the action prints.
    /// </summary>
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
}
