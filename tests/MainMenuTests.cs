using Xunit;

public class MainMenuTests : Player
{
    const string Main = "UIRoot/NormalRoot/UIMain(Clone)";

    [Fact]
    public void FirstStartShowsLocalizedMenuAndGuidePrompt()
    {
        Start();
        string menu = Show(Main);
        Assert.Contains("NewGame\n    Text \"Single Player\"", menu);
        Assert.Contains("Text \"Pass & Play\"", menu);
        Assert.Contains("Text \"High Scores\"", menu);
        Assert.Contains("Text \"Settings\"", menu);
        Assert.Contains("Text \"About\"", menu);
        Assert.Contains("Text \"Exit & Save\"", menu);
        Assert.Contains("Version \"alpha1.0.0\"", menu);
        Assert.Contains("Text \"New here? Start a new game and play the tutorial first.\"", Show("UIRoot/NormalRoot/UINoviceTeaching(Clone)"));
    }
}
