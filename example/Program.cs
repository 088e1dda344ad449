// 宿主：启动游戏（代替 Unity 播放器）。加载 MuenUI 场景，把标准输入的命令交给控制台播放器。
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Scenes are registered before Start, because Start loads the MuenUI scene by the name
        // registered here.
        Scenes.Register();
        ConsolePlayer.Start("MuenUI");
        ConsolePlayer.Run(Console.In, Console.Out);
    }
}
