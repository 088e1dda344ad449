/*
 * One row of the ranking list. Init must run first to cache the six Text children found by name;
 * Show then writes a GameData.Rankings entry and its rank into them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜中的一行
/// </summary>
public class RankingItem : MonoBehaviour
{
    private Text RankingText;
    private Text DefficultyText;
    private Text NameText;
    private Text TheNumberOfText;
    private Text RoundsText;
    private Text ScoreText;

    public void Init()
    {
        RankingText = transform.Find("Ranking").GetComponent<Text>();
        DefficultyText = transform.Find("Defficulty").GetComponent<Text>();
        NameText = transform.Find("Name").GetComponent<Text>();
        TheNumberOfText = transform.Find("TheNumberOf").GetComponent<Text>();
        RoundsText = transform.Find("Rounds").GetComponent<Text>();
        ScoreText = transform.Find("Score").GetComponent<Text>();
    }

    public void Show(GameData.Rankings Rankings, int rank)
    {
        // The rank comes from the caller's argument, not from the entry.
        RankingText.text = rank.ToString();
        DefficultyText.text = Rankings.Defficulty;
        NameText.text = Rankings.Name;
        //记录的是 NumberOfCamps，玩家人数为它加 2
        TheNumberOfText.text = (Rankings.TheNumberOf + 2).ToString();
        RoundsText.text = Rankings.Rounds.ToString();
        ScoreText.text = Rankings.Score.ToString();
    }
}
