// Drives the example host as a user would, on the engine stand-in's frame loop.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Starts the program anew at the logo, with a new ranking store and a seeded Random.</summary>
    public static void Start(bool touch = false, string store = null)
    {
        Environment.SetEnvironmentVariable("NCMB_STORE", store ?? Path.Combine(Path.GetTempPath(), "ranking-" + Guid.NewGuid() + ".json"));
        UnityEngine.Random.InitState(7);
        FadeChange.isFadeIn = FadeChange.isFadeOut = false;
        Game_GetButton.stch = new Vector2(-1, -1);
        Host.Start(touch);
    }

    /// <summary>Opens a scene the way the screen before it would leave it.</summary>
    public static void Open(string scene, bool touch = false)
    {
        Start(touch);
        Engine.Open(scene);
    }

    /// <summary>A field as the title or field select starts it, by default run up to its first move.</summary>
    public static void Field(int stage, int mode = 0, bool touch = false, int frames = 241)
    {
        Game_FinishJudge.gamem = mode;
        Game_FinishJudge.loop = 0;
        Game_FinishJudge.stage = stage;
        Game_FinishJudge.score = 0;
        Game_FinishJudge.zanki = 4;
        Game_FinishJudge.extends = 1000;
        Open("game", touch);
        Do("run " + frames);
    }

    public static string Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
        return Host.Screen();
    }

    /// <summary>Runs n moves of play: characters act on every third frame.</summary>
    public static void Ticks(int n) => Do("run " + 3 * n);

    public static Game_PlayerCtrl[] Chars => GameObject.FindObjectsOfType<Game_PlayerCtrl>();
    public static Game_PlayerCtrl Player => Chars.First(c => c.GetNum() == 0);
    public static Game_PlayerCtrl[] Enemies => Chars.Where(c => c.GetNum() is >= 1 and <= 7).ToArray();

    /// <summary>Still enemies that don't shoot, out of the way on a floor chip.</summary>
    public static void Park()
    {
        foreach (Game_PlayerCtrl enemy in Enemies)
        {
            enemy.SetNum(3);
            enemy.SetSpd(0);
            enemy.SetPos(new Vector3(280, 232, 0));
        }
    }

    public static int Chip(int x, int y) => Game_StageInit.fld[y * Game_StageInit.fldw + x];
}
