/*
 * Starts a seeded game against the computer, or a pass-and-play game, and ends turns to check what
 * the end of a round does. The computer's turn runs, gold and moves are renewed and upkeep is
 * charged. A held AI keeps the round from advancing, players are prompted, and dominate mode ends
 * past its round limit.
 */
using System.Linq;
using GameData;
using UnityEngine;
using Xunit;

public class TurnTests : Player
{
    const string Menu = "UIRoot/NormalRoot/UIGameMenu(Clone)";
    const string Info = "UIRoot/NormalRoot/UIGameMenuInfo(Clone)";

    Completefile Begin(bool hotSeat, params string[] options)
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Random.InitState(3);
        StartNewGame(hotSeat, options, 0, 1);
        return GameManager.Instance.Completefile;
    }

    void EndTurn()
    {
        // Next hands the turn on; the wait of 3 gives the computer's turn time to play before the
        // test reads state.
        Do("click " + Menu + "/Next");
        Do("wait 3");
    }

    [Fact]
    public void EndingTheTurnPlaysTheComputerAndOpensTheNextRound()
    {
        Completefile game = Begin(false, "Player/Two");
        UnitInfo unit = Game.Instance.List[0].Unit[0].UnitInfo;
        // With zero moves left, the later check shows the new round set MovingForc back to the
        // unit's Mobile value.
        unit.Unit.MovingForc = 0;
        int computerGold = game.Playeinfo[1].Gold;
        EndTurn();
        Assert.Equal((0, 2), (game.Player, game.GameSettings.Round));
        Assert.Equal(5 + 2, game.Playeinfo[0].Gold);
        Assert.NotEqual(computerGold, game.Playeinfo[1].Gold);
        Assert.Equal(unit.Unit.Mobile, unit.Unit.MovingForc);
        Assert.False(Game.Instance.PerformAi);
        Assert.Contains("Gold \"Gold 7\"", Show(Info));
        Assert.Contains("Round \"Turn 2/15\"", Show(Info));
        Assert.Contains("Next\n    Text \"End Turn\"", Show(Menu));
    }

    [Fact]
    public void ComputerTrainsBuildsAndTakesCities()
    {
        Completefile game = Begin(false, "Player/Two");
        Tile start = Game.Instance.List[1].Unit[0];
        Vector3 position = start.Position;
        // Extra gold and crystal give the computer the means to train and build within the six
        // turns.
        game.Playeinfo[1].Gold = 40;
        game.Playeinfo[1].Crystal = 5;
        for (int i = 0; i < 6; i++)
        {
            EndTurn();
        }
        Assert.True(Game.Instance.List[1].Unit.Count > 1);
        Assert.True(Game.Instance.List[1].City.Count > 1);
        Assert.True(Game.Instance.List[1].City[0].CityInfo.info.Buildings.Count > 1);
        Assert.NotEqual(position, start.Position);
        // The computer's city list must agree with the cities the map marks as camp 1.
        Assert.Equal(Game.Instance.List[1].City.Count, MapGenerator.Instance.GridMap.City.FindAll(city => city.CityInfo.info.Camp == 1).Count);
    }

    [Fact]
    public void ComputerWaitsWhileAPopupHoldsIt()
    {
        Completefile game = Begin(false, "Player/Two");
        // With up false the AI turn stays pending: the round does not advance and PerformAi stays
        // true until up is set back and time passes.
        GameAI.Instance.up = false;
        EndTurn();
        Assert.Equal(1, game.GameSettings.Round);
        Assert.True(Game.Instance.PerformAi);
        GameAI.Instance.up = true;
        Do("wait 3");
        Assert.Equal((0, 2), (game.Player, game.GameSettings.Round));
    }

    [Fact]
    public void UpkeepIsPaidPerSurplusAndUnpaidUpkeepScrapsTheLargestUnits()
    {
        Completefile game = Begin(false, "Player/Two");
        game.Playeinfo[0].Gold = 20;
        game.Playeinfo[0].ActualPopulation = game.Playeinfo[0].Population + 1;
        EndTurn();
        // One person of surplus population costs 3 and the round's income adds 2, so 20 - 3 + 2 =
        // 19.
        Assert.Equal(20 - 3 + 2, game.Playeinfo[0].Gold);

        // 战士之后再有一个占 2 人口的单位：先裁掉它，再裁战士
        game.Playeinfo[0].Gold = 0;
        // One person to pay for, with no gold and no population to cover it, so the upkeep goes
        // unpaid.
        game.Playeinfo[0].ActualPopulation = 1;
        game.Playeinfo[0].Population = 0;
        GridMap map = MapGenerator.Instance.GridMap;
        Tile free = map.Map.First(tile => !tile.MapInfo.Water && map.UnitZ[map.Get(tile.Position)] == null && map.CityZ[map.Get(tile.Position)] == null);
        MapGenerator.Instance.InitUnit(0, 3, free.Position);
        EndTurn();
        Assert.Empty(Game.Instance.List[0].Unit);
        // Both the 2-population unit and the warrior are scrapped, so two lost units are counted.
        Assert.Equal(2, game.Playeinfo[0].lossUnit);
    }

    [Fact]
    public void PassAndPlayHandsTheTurnOnAndPromptsFromRoundTwo()
    {
        Completefile game = Begin(true, "Player/Two");
        EndTurn();
        Assert.Equal((1, 1), (game.Player, game.GameSettings.Round));
        // After player 0 ends round 1, player 1 plays in the same round with no prompt; only the
        // hand-back that opens round 2 shows the popup.
        Assert.DoesNotContain("your turn", Show());
        EndTurn();
        Assert.Equal((0, 2), (game.Player, game.GameSettings.Round));
        Assert.Contains("Text \"Player 1 (Kingdom): it is your turn.\"", Show("UIRoot/PopupRoot/UIDominatePrompt(Clone)"));
        Do("click UIRoot/PopupRoot/UIDominatePrompt(Clone)/Begin");
        Assert.Equal("", Show("UIRoot/PopupRoot/UIDominatePrompt(Clone)"));
    }

    [Fact]
    public void DominateGameEndsWhenTheRoundLimitPasses()
    {
        Completefile game = Begin(false, "Player/Two", "GameMode/Dominate");
        // Setting the round to the limit makes the next end of turn push it one past, which opens
        // the end page with its victory-points result.
        game.GameSettings.Round = Game.Instance.Roundlimit;
        EndTurn();
        Assert.Equal(Game.Instance.Roundlimit + 1, game.GameSettings.Round);
        Assert.Contains("Header \"Victory Points\"", Show("UIRoot/PopupRoot/UIGameEnd(Clone)/Result"));
    }
}
