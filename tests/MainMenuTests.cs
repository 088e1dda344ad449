/*
 * Checks the main menu from a fresh start: its text, the language setting, the About, Quit and
 * guide prompt pages, and the pages its buttons open. Each test calls Start, clicks through Do and
 * reads pages with Show. A second Start checks what a restart keeps, such as the language or a
 * skipped guide.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Player
{
    const string Main = "UIRoot/NormalRoot/UIMain(Clone)";
    const string Guide = "UIRoot/NormalRoot/UINoviceTeaching(Clone)";

    [Fact]
    public void FirstStartShowsLocalizedMenuAndGuidePrompt()
    {
        // On a first start the guide prompt is shown over the menu.
        Start();
        string menu = Show(Main);
        Assert.Contains("NewGame\n    Text \"Single Player\"", menu);
        Assert.Contains("Text \"Pass & Play\"", menu);
        Assert.Contains("Text \"High Scores\"", menu);
        Assert.Contains("Text \"Settings\"", menu);
        Assert.Contains("Text \"About\"", menu);
        Assert.Contains("Text \"Exit & Save\"", menu);
        Assert.Contains("Version \"alpha1.0.0\"", menu);
        Assert.Contains("Text \"New here? Start a new game and play the tutorial first.\"", Show(Guide));
    }

    [Fact]
    public void ChosenLanguageIsUsedByTheMenuAndKeptAfterRestart()
    {
        Start();
        Do("click " + Main + "/Settings");
        // Language entry 0 switches the texts to Chinese at once, and the menu text keeps
        // FontStyle.Normal.
        Do("click UIRoot/NormalRoot/UISettings(Clone)/Language/0");
        Assert.Contains("UIName \"设置\"", Show("UIRoot/NormalRoot/UISettings(Clone)"));
        Do("click UIRoot/NormalRoot/UISettings(Clone)/Back");
        Assert.Contains("Text \"单人游戏\"", Show(Main));
        Assert.Equal(FontStyle.Normal, ConsolePlayer.Find(Main + "/NewGame/Text").GetComponent<UnityEngine.UI.Text>().fontStyle);

        // The second Start still shows Chinese, so the choice was stored.
        Start();
        Assert.Contains("Text \"保存并退出\"", Show(Main));
    }

    [Fact]
    public void AboutShowsTheGameTextAndGoesBack()
    {
        Start();
        Do("click " + Main + "/About");
        string about = Show("UIRoot/NormalRoot/UIAbout(Clone)");
        Assert.Contains("UIName \"About\"", about);
        Assert.Contains("A turn-based strategy game", about);
        Do("click UIRoot/NormalRoot/UIAbout(Clone)/Back");
        Assert.Equal("", Show("UIRoot/NormalRoot/UIAbout(Clone)"));
        Assert.Contains("Version", Show(Main));
    }

    [Fact]
    public void QuitAsksThenSavesAndQuits()
    {
        Start();
        Do("click " + Main + "/Quit");
        Assert.Contains("Text \"Exit & Save\"", Show("UIRoot/PopupRoot/UIQuit(Clone)"));
        // Cancel closes the prompt without quitting. Determine sets Quitting and writes
        // Settings.json and GameData.json.
        Do("click UIRoot/PopupRoot/UIQuit(Clone)/Image/Cancel");
        Assert.Equal("", Show("UIRoot/PopupRoot/UIQuit(Clone)"));
        Assert.False(ConsolePlayer.Quitting);

        Do("click " + Main + "/Quit");
        Do("click UIRoot/PopupRoot/UIQuit(Clone)/Image/Determine");
        Assert.True(ConsolePlayer.Quitting);
        Assert.True(File.Exists(Path.Combine(SaveFolder, "Settings.json")));
        Assert.True(File.Exists(Path.Combine(SaveFolder, "GameData.json")));
    }

    [Fact]
    public void SkippingTheGuidePromptIsRemembered()
    {
        Start();
        Do("click " + Guide + "/Skip");
        Assert.Equal("", Show(Guide));
        Start();
        // After a skip and a restart the prompt is never created, so Show reports it as not found
        // instead of returning an empty string.
        Assert.Equal("not found: " + Guide + "\n", Show(Guide));
    }

    [Fact]
    public void NewGameClosesTheGuidePrompt()
    {
        Start();
        // NewGame closes the guide prompt and opens the Single Player page.
        Do("click " + Main + "/NewGame");
        Assert.Equal("", Show(Guide));
        Assert.Contains("UIName \"Single Player\"", Show("UIRoot/NormalRoot/UINewGame(Clone)"));
    }

    [Theory]
    [InlineData("MultiplayerGames", "UINewGame", "UIName \"Pass & Play\"")]
    [InlineData("Ranking", "UIRanking", "UIName \"High Scores\"")]
    public void MenuButtonsOpenTheirPagesAndBackReturns(string button, string page, string title)
    {
        Start();
        Do("click " + Main + "/" + button);
        Assert.Contains(title, Show("UIRoot/NormalRoot/" + page + "(Clone)"));
        Assert.Equal("", Show(Main));
        Do("click UIRoot/NormalRoot/" + page + "(Clone)/Back");
        Assert.Equal("", Show("UIRoot/NormalRoot/" + page + "(Clone)"));
        Assert.Contains("Version", Show(Main));
    }
}
