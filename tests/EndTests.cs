using System.IO;
using GameData;
using UnityEngine;
using Xunit;

public class EndTests : Player
{
    const string End = "UIRoot/PopupRoot/UIGameEnd(Clone)";

    Completefile Begin(bool hotSeat, params string[] options)
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(3);
        StartNewGame(hotSeat, options, 0, 1);
        return GameManager.Instance.Completefile;
    }

    void EndTurn()
    {
        Do("click UIRoot/NormalRoot/UIGameMenu(Clone)/Next");
        Do("wait 3");
    }

    [Fact]
    public void RoundLimitWinScoresAndTheMenuButtonKeepsTheScore()
    {
        Completefile game = Begin(false, "Player/Two", "GameMode/Dominate");
        game.Playeinfo[0].VictoryPoints = 9;
        game.GameSettings.Round = Game.Instance.Roundlimit;
        EndTurn();
        string panel = Show(End + "/Result");
        Assert.Contains("Title \"Victory!\"", panel);
        Assert.Contains("Player1 \"Player 1-----------9\"", panel);
        Assert.Contains("Total \"Total score: ", panel);
        Assert.Single(GameManager.Instance.GameData.DominateAndSingle);

        Do("click " + End + "/Result/Button");
        Assert.NotNull(ConsolePlayer.Find("UIRoot/NormalRoot/UIMain(Clone)"));
        Assert.Null(GameObject.Find("<Pooling>"));
        Start();
        Assert.Single(GameManager.Instance.GameData.DominateAndSingle);
        Assert.Empty(GameManager.Instance.GameData.Archive1);
        Assert.Equal(1, GameManager.Instance.SettingsDate.Wins);
    }

    [Fact]
    public void RoundLimitWithMorePointsForTheComputerIsADefeat()
    {
        Completefile game = Begin(false, "Player/Two", "GameMode/Dominate");
        game.Playeinfo[1].VictoryPoints = 9;
        game.GameSettings.Round = Game.Instance.Roundlimit;
        EndTurn();
        Assert.Contains("Title \"Defeat\"", Show(End + "/Result"));
        Assert.Empty(GameManager.Instance.GameData.DominateAndSingle);
    }
}
