/*
 * Covers the saved-game list, game setup and side choice that lead from the main menu into a new
 * game. SaveArchives writes settings, single-player archives, one pass-and-play archive with its
 * save file, and a next-game counter of 10, so each test starts from known data. The list keeps
 * only archives of the chosen kind whose save file exists. Setup passes its choices to the side
 * page as page data. Starting from the side page writes the new archive and its save file and
 * moves the counter on.
 */
using System.Collections.Generic;
using System.IO;
using GameData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NewGameTests : Player
{
    const string Main = "UIRoot/NormalRoot/UIMain(Clone)";
    const string NewGame = "UIRoot/NormalRoot/UINewGame(Clone)";
    const string List = NewGame + "/ArchiveList/Viewport/Content";
    const string Setup = "UIRoot/NormalRoot/UIGameSettings(Clone)";
    const string Options = Setup + "/ArchiveList/Viewport/Content";
    const string Camp = "UIRoot/NormalRoot/UIGameCamp(Clone)";
    const string Guide2 = "UIRoot/PopupRoot/UINoviceTeaching2(Clone)";

    void SaveArchives(bool tutorialDeleted, params Archive[] single)
    {
        // Delet marks the tutorial entry as deleted, which keeps it off the list.
        Save("Settings.json", new SettingsDate { NoviceTeaching = false, Delet = tutorialDeleted });
        // Player = 10 is the number the next new game gets. The Hot archive has its file but
        // belongs to the pass-and-play list.
        Save("GameData.json", new GameDate { Archive1 = new List<Archive>(single), Archive2 = { new Archive { GameName = "Hot", Player = 9 } }, Player = 10 });
        Save("HotSeat9.json", new Completefile());
    }

    [Fact]
    public void ListShowsThatKindsArchivesAndDropsThoseWithoutFile()
    {
        SaveArchives(false, new Archive { GameName = "Kept", Player = 0, Camp = 3, NumberOfCamps = 2, GameMode = GameMode.Dominate, GameDifficulty = 4 },
            new Archive { GameName = "Lost", Player = 1 });
        // Only Kept has a save file (Single0.json), so Lost is dropped from both the list and
        // GameData.Archive1.
        Save("Single0.json", new Completefile());
        Start();
        Do("click " + Main + "/NewGame");
        string list = Show(List);
        Assert.Contains("Camp <PlayerCamp3>", list);
        // Stored indexes show as text: NumberOfCamps 2 as Players 4, and GameDifficulty 4 as Very
        // Hard.
        Assert.Contains("Name \"Kept\"\n        Mode \"Dominate\"\n        Players \"Players 4\"\n        Difficulty \"Very Hard\"", list);
        Assert.Contains("Name \"Tutorial\"", list);
        Assert.DoesNotContain("Lost", list);
        Assert.DoesNotContain("Hot", list);
        Assert.Single(GameManager.Instance.GameData.Archive1);
    }

    [Fact]
    public void DeletingAGameAsksFirstAndStaysDeleted()
    {
        SaveArchives(true, new Archive { GameName = "Old", Player = 0 });
        Save("Single0.json", new Completefile());
        Start();
        Do("click " + Main + "/NewGame");
        // With the tutorial deleted, entry 1 is the saved game. Delete asks first, and Cancel
        // keeps the entry.
        Do("click " + List + "/1/Info/Delete");
        Assert.Contains("Delete this game?", Show(NewGame + "/DeletPage"));
        Do("click " + NewGame + "/DeletPage/Image/Cancel");
        Assert.Equal("", Show(NewGame + "/DeletPage"));
        Assert.Contains("Old", Show(List));

        Do("click " + List + "/1/Info/Delete");
        // Determine removes the entry and Single0.json, and the entry stays gone after a restart.
        Do("click " + NewGame + "/DeletPage/Image/Determine");
        Assert.DoesNotContain("Old", Show(List));
        Assert.False(File.Exists(Path.Combine(SaveFolder, "Single0.json")));
        Start();
        Do("click " + Main + "/NewGame");
        Assert.DoesNotContain("Old", Show(List));
    }

    [Fact]
    public void DeletingTheTutorialEntryIsRemembered()
    {
        SaveArchives(false);
        Start();
        Do("click " + Main + "/NewGame");
        // With no archives, entry 1 is the tutorial, which has its own confirmation prompt.
        Do("click " + List + "/1/Info/Delete");
        Assert.Contains("Delete the tutorial?", Show(NewGame + "/NoviceDeletPage"));
        Do("click " + NewGame + "/NoviceDeletPage/Image/Determine");
        Assert.DoesNotContain("Tutorial", Show(List));
        Start();
        Do("click " + Main + "/NewGame");
        Assert.DoesNotContain("Tutorial", Show(List));
    }

    [Fact]
    public void SetupHighlightsEachChoiceAndPassesThemOn()
    {
        SaveArchives(true);
        Start();
        Do("click " + Main + "/NewGame");
        Do("click " + NewGame + "/NewGame");
        // The default name uses counter 10, and Three is highlighted in white as the default
        // player count.
        Assert.Contains("ArchiveInput [Game #10]", Show(Options + "/Input"));
        Color white = new Color(1, 1, 1, 1), clear = new Color(0, 0, 0, 0);
        Assert.Equal(white, ConsolePlayer.Find(Options + "/Player/ArchiveList/Viewport/Content/Three").GetComponent<Image>().color);

        Do("click " + Options + "/Player/ArchiveList/Viewport/Content/Four");
        Do("click " + Options + "/GameMode/ArchiveList/Viewport/Content/Dominate");
        Do("click " + Options + "/Defficulty/ArchiveList/Viewport/Content/Difficulty5");
        Assert.Equal(white, ConsolePlayer.Find(Options + "/Player/ArchiveList/Viewport/Content/Four").GetComponent<Image>().color);
        Assert.Equal(clear, ConsolePlayer.Find(Options + "/Player/ArchiveList/Viewport/Content/Three").GetComponent<Image>().color);
        // The picked entry turns white and the previous one turns clear. Four is child 2 of the
        // centering scroll list.
        Assert.Equal(2, ConsolePlayer.Find(Options + "/Player/ArchiveList").GetComponent<ScrollRectCenter>()._curCenterChildIndex);
        // The mode's info button opens a description, which its own button closes.
        Do("click " + Options + "/GameMode/Button");
        Assert.Contains("Score the most victory points", Show(Setup + "/Image"));
        Do("click " + Setup + "/Image/Button");
        Assert.Equal("", Show(Setup + "/Image"));

        Do("type " + Options + "/Input/ArchiveInput Big War");
        Do("click " + Setup + "/StartGame");
        // Setup hands its choices to UIGameCampPage as UIGameSettings data. Four is stored as 2
        // and Difficulty5 as 4.
        var settings = (UIGameSettings)TinyTeam.UI.TTUIPage.allPages["UIGameCampPage"].data;
        Assert.Equal(("Big War", 2, GameMode.Dominate, 4), (settings.ArchiveName, settings.NumberOfCamps, settings.GameMode, settings.GameDifficulty));
        Assert.Contains("Player4 \"Player 4 (Computer): \"", Show(Camp));
        Do("click " + Camp + "/Back");
        Assert.Contains("UIName \"Game Setup\"", Show(Setup));
    }

    [Fact]
    public void CampChoiceStartsTheGame()
    {
        SaveArchives(true);
        Start();
        Do("click " + Main + "/NewGame");
        Do("click " + NewGame + "/NewGame");
        Do("click " + Setup + "/StartGame");
        Do("click " + Camp + "/Camps/Camp2");
        Do("click " + Camp + "/Camps/Camp4");
        // With three players, Start refuses two picks and keeps the page open asking for Player 3.
        // Camp2 is hidden because it is already taken.
        Do("click " + Camp + "/StartGame");
        Assert.Contains("Player3 \"Player 3 (Computer): \"", Show(Camp));
        Assert.Equal("", Show(Camp + "/Camps/Camp2"));
        Do("click " + Camp + "/Camps/Camp0");
        Do("click " + Camp + "/StartGame");

        Assert.NotNull(ConsolePlayer.Find("Loading"));
        Assert.Equal(UItybe.Loading, GameManager.Instance.UItybe);
        Completefile game = GameManager.Instance.Completefile;
        // Camps keep the order they were picked in. The first seat is the person and the rest are
        // computers.
        Assert.Equal(new[] { 2, 4, 0 }, game.GameSettings.Camps);
        Assert.Equal(new[] { false, true, true }, game.Playeinfo.ConvertAll(p => p.AI));
        // Each player gets a Skil_3 tree of 7 nodes.
        Assert.Equal(7, game.Playeinfo[0].SkillTree.Skil_3.Length);
        // The archive takes number 10 with Single10.json, and the counter moves to 11.
        Assert.Equal(10, GameManager.Instance.GameData.Archive1[0].Player);
        Assert.Equal(11, GameManager.Instance.GameData.Player);
        Assert.True(File.Exists(Path.Combine(SaveFolder, "Single10.json")));
    }

    [Fact]
    public void PassAndPlayPlayersAreAllPeople()
    {
        SaveArchives(true);
        Start();
        Do("click " + Main + "/MultiplayerGames");
        Do("click " + NewGame + "/NewGame");
        Do("click " + Setup + "/StartGame");
        Do("click " + Camp + "/Camps/Camp1");
        Do("click " + Camp + "/Camps/Camp3");
        Do("click " + Camp + "/Camps/Camp4");
        Do("click " + Camp + "/StartGame");
        // In pass-and-play every seat is a person, and the new archive joins the Hot entry in
        // Archive2.
        Assert.Equal(new[] { false, false, false }, GameManager.Instance.Completefile.Playeinfo.ConvertAll(p => p.AI));
        Assert.Equal(2, GameManager.Instance.GameData.Archive2.Count);
    }

    [Fact]
    public void GuidePromptClosesWhenSkippedOrWhenTheTutorialStarts()
    {
        // No data is saved first here, so the tutorial prompt opens over the list. Skip closes it
        // and leaves NoviceTeaching false.
        Start();
        Do("click " + Main + "/NewGame");
        Assert.Contains("Tap the tutorial", Show(Guide2));
        Do("click " + Guide2 + "/Skip");
        Assert.Equal("", Show(Guide2));
        Assert.False(GameManager.Instance.SettingsDate.NoviceTeaching);

        // Starting the tutorial entry shows Loading, removes UIRoot and sets NoviceTeaching to
        // true.
        Do("click " + List + "/1/Info/Start");
        Assert.NotNull(ConsolePlayer.Find("Loading"));
        Assert.Null(ConsolePlayer.Find("UIRoot"));
        Assert.True(GameManager.Instance.SettingsDate.NoviceTeaching);
    }
}
