/*
 * Base class for the test classes: each instance points PERSISTENT_DATA_PATH at a new temporary
 * folder, and tests put JSON files there with Save. They then boot the game with Start or
 * StartNewGame and drive it through ConsolePlayer commands with Do and Show. Dispose resets the
 * console and deletes the folder. The environment variable and the static game state are shared by
 * the whole process, so the assembly attribute runs tests one at a time.
 */
using System;
using System.IO;
using TinyTeam.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 测试与 example 一样启动游戏：注册场景、加载 MuenUI，再用玩家的命令操作。
public abstract class Player : IDisposable
{
    /// <summary>
    /// The GUID in "N" form (32 hex digits, no dashes) gives every test instance a folder of its
    /// own.
    /// </summary>
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));

    protected Player()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Directory.CreateDirectory(SaveFolder);
    }

    // 与 example 相同的启动；重启时保留存档目录
    protected void Start()
    {
        // Resetting the console and clearing the static page list first lets a test call Start a
        // second time as a restart, with no pages left over from the previous run.
        ConsolePlayer.Reset();
        TTUIPage.allPages.Clear();
        Scenes.Register();
        ConsolePlayer.Start("MuenUI");
    }

    // 写入存档目录，如同上一次运行留下的文件
    protected void Save(string file, object value)
    {
        File.WriteAllText(Path.Combine(SaveFolder, file), Newtonsoft.Json.JsonConvert.SerializeObject(value));
    }

    // 从主菜单开一局新游戏：options 为设置页要点的选项（如 Player/Two、GameMode/Dominate），camps 为各玩家依次选的阵营；运行到游戏场景
    protected void StartNewGame(bool hotSeat, string[] options, params int[] camps)
    {
        Start();
        Do("click UIRoot/NormalRoot/UIMain(Clone)/" + (hotSeat ? "MultiplayerGames" : "NewGame"));
        Do("click UIRoot/NormalRoot/UINewGame(Clone)/NewGame");
        // Each slash in an option becomes a nested list path, so "Player/Two" clicks
        // ".../Content/Player/ArchiveList/Viewport/Content/Two".
        foreach (string option in options) Do("click UIRoot/NormalRoot/UIGameSettings(Clone)/ArchiveList/Viewport/Content/" + option.Replace("/", "/ArchiveList/Viewport/Content/"));
        Do("click UIRoot/NormalRoot/UIGameSettings(Clone)/StartGame");
        foreach (int camp in camps) Do("click UIRoot/NormalRoot/UIGameCamp(Clone)/Camps/Camp" + camp);
        Do("click UIRoot/NormalRoot/UIGameCamp(Clone)/StartGame");
        Do("wait 1");
    }

    protected string Do(string command)
    {
        var output = new StringWriter();
        ConsolePlayer.Execute(command, output);
        return output.ToString();
    }

    protected string Show(string path = "UIRoot")
    {
        return Do("show " + path);
    }

    public void Dispose()
    {
        ConsolePlayer.Reset();
        Directory.Delete(SaveFolder, true);
    }
}
