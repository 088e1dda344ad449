/*
 * Seeds GameData.json, opens the ranking page from the main menu and reads its rows. The
 * conquer/single list appears first, and the two toggles switch to the dominate/hot-seat list.
 * Rows run best score first and stop at ten, and a save with no scores gives no rows.
 */
using System.Linq;
using GameData;
using Xunit;

public class RankingTests : Player
{
    const string Ranking = "UIRoot/NormalRoot/UIRanking(Clone)";

    [Fact]
    public void ShowsTheChosenListBestFirstCappedAtTen()
    {
        // Score = i * 7 % 12 gives each of 0 to 11 once, since 7 and 12 share no factor. i = 5
        // scores 11 with 25 rounds and leads, and the tenth-best score, 2, comes from i = 2.
        var scores = Enumerable.Range(0, 12).Select(i => new Rankings { Name = "P" + i, Defficulty = "Hard", TheNumberOf = 1, Rounds = 20 + i, Score = i * 7 % 12 }).ToList();
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Save("GameData.json", new GameDate { DominateAndHotSeat = scores, ConquerAndSingle = { new Rankings { Name = "Solo", Score = 3 } } });
        Start();
        Do("click UIRoot/NormalRoot/UIMain(Clone)/Ranking");
        string single = Show(Ranking + "/RankingList");
        Assert.Contains("Name \"Solo\"", single);
        Assert.DoesNotContain("P1", single);

        Do("click " + Ranking + "/ConquerOrDominate");
        Do("click " + Ranking + "/SingleOrHotSeat");
        Assert.Contains("Text \"Dominate\"", Show(Ranking + "/ConquerOrDominate"));
        string list = Show(Ranking + "/RankingList");
        // Splitting on the row name gives one more piece than there are rows.
        Assert.Equal(10, list.Split("item(Clone)").Length - 1);
        Assert.Contains("Ranking \"1\"\n        Defficulty \"Hard\"\n        Name \"P5\"\n        TheNumberOf \"3\"\n        Rounds \"25\"\n        Score \"11\"", list);
        Assert.Contains("Ranking \"10\"\n        Defficulty \"Hard\"\n        Name \"P2\"", list);
        Assert.Contains("Score \"Score\"", Show(Ranking + "/item"));
    }

    [Fact]
    public void AnEmptyListShowsNoRows()
    {
        Save("Settings.json", new SettingsDate { NoviceTeaching = false });
        Start();
        Do("click UIRoot/NormalRoot/UIMain(Clone)/Ranking");
        Assert.DoesNotContain("item(Clone)", Show(Ranking + "/RankingList"));
    }
}
