/*
 * Starts the game without putting a Settings.json in the folder, then loads slot 1, which the test
 * expects to be the tutorial on a 10-wide map with a 15-round limit. It then clicks through each
 * tutorial page in order and checks what every Click step opens or does. It ends by taking the
 * computer's city and checks the first-run flags and ranking that the win leaves behind.
 */
using GameData;
using UnityEngine;
using Xunit;

public class TutorialTests : Player
{
    const string Popup = "UIRoot/PopupRoot/";

    [Fact]
    public void TheTutorialIsPlayedThroughAndEndsTheFirstRunPrompt()
    {
        Start();
        Do("click UIRoot/NormalRoot/UIMain(Clone)/NewGame");
        Do("click UIRoot/NormalRoot/UINewGame(Clone)/ArchiveList/Viewport/Content/1/Info/Start");
        Do("wait 1");
        Completefile game = GameManager.Instance.Completefile;
        Assert.Equal((10, 15), (MapGenerator.Instance.width, Game.Instance.Roundlimit));
        Assert.Contains("Welcome to the tutorial", Show(Popup + "NovicePage(Clone)"));
        Do("click " + Popup + "NovicePage(Clone)/Button");

        string intro = Popup + "IntroducePage(Clone)/";
        Do("click " + intro + "Text/Button");
        Do("click " + intro + "Click");
        Assert.Contains("Unit_0", Show("UIRoot/NormalRoot/UIGameCity(Clone)/Training"));
        Do("click " + intro + "Click");
        Assert.Contains("Name \"Warrior\"", Show(Popup + "UIUnit(Clone)"));
        Do("click " + intro + "Click");
        // The tutorial's own move puts the warrior at (5, 6), the tile tapped later as Unit_5_6.
        Assert.Equal(new Vector3(5, 6, 0), Game.Instance.List[0].Unit[0].Position);
        Do("click " + intro + "Click");
        Assert.Contains("Tip:", Show(Popup + "UIGameTips(Clone)"));
        Do("click " + intro + "Click");
        // Ending the tutorial's first turn lets the computer play and brings round 2.
        Do("wait 3");
        Assert.Equal((0, 2), (game.Player, game.GameSettings.Round));

        string policy = Popup + "NovicePolicyPage(Clone)/";
        Do("click " + policy + "Click");
        Do("click " + policy + "Click");
        Do("click " + policy + "Click");
        // The policy steps must have set Skil_1[0] for the human player.
        Assert.True(game.Playeinfo[0].SkillTree.Skil_1[0]);
        Do("click " + policy + "Text/Button");

        string putup = Popup + "NoviceputupPage(Clone)/";
        Do("click " + putup + "Click");
        Assert.Contains("Name \"Warrior Level 1\"", Show("UIRoot/NormalRoot/UIGameUnit(Clone)"));
        Do("click " + putup + "Click");
        Do("click " + putup + "Click");
        Assert.Contains("Name \"House\"", Show(Popup + "UIBuilding(Clone)"));
        Do("click " + putup + "Click");
        Assert.Contains(0, Game.Instance.List[0].City[0].CityInfo.info.Buildings);
        Do("click " + putup + "Text/Button");
        Assert.False(CameraController.Instance.Wait1);

        // 打下电脑唯一的城市，教程对局结束
        Tile city = MapGenerator.Instance.GridMap.CityZ[MapGenerator.Instance.GridMap.Get(new Vector3(2, 2, 0))];
        // The loop walks a copy, so it does not depend on the computer's unit list while Recycling
        // runs on each unit.
        foreach (Tile unit in Game.Instance.List[1].Unit.ToArray())
        {
            Game.Instance.Recycling(unit.UnitInfo);
        }
        // The city at (2, 2) lies 3 across and 4 down from (5, 6), so the warrior is given 4
        // moves.
        Game.Instance.List[0].Unit[0].UnitInfo.Unit.MovingForc = 4;
        Do("tap Map/Unit_5_6");
        Do("tap Map/City_2_2");
        Do("tap Map/Bubble_2_2");
        // Sure confirms the capture prompt, and the end page's Fallen button then leads to the
        // result.
        Do("click " + Popup + "UIIsRiot(Clone)/Sure");
        Do("click " + Popup + "UIGameEnd(Clone)/Fallen/Button");
        Assert.Contains("Title \"Victory!\"", Show(Popup + "UIGameEnd(Clone)/Result"));
        Do("click " + Popup + "UIGameEnd(Clone)/Result/Button");
        Assert.False(GameManager.Instance.SettingsDate.NoviceTeaching);
        Assert.True(GameManager.Instance.SettingsDate.CompleteNewbieGuide);
        // The tutorial win must add no entry to the single-player ranking list.
        Assert.Empty(GameManager.Instance.GameData.ConquerAndSingle);
        Start();
        Assert.DoesNotContain("UINoviceTeaching", Show());
    }
}
