/*
 * Fills five labels for the current player from the save: gold, crystal, population, victory
 * points and round, each after its localized label. It must be refreshed again to show changes, as
 * UIPolicyPage does after a purchase.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 当前玩家的金币、水晶、人口、胜利点数与回合
/// </summary>
public class UIGameMenuInfoPage : TTUIPage
{
    public UIGameMenuInfoPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMenuInfo";
    }

    public override void Refresh()
    {
        GameData.Playeinfo player = GameManager.Instance.Completefile.Playeinfo[GameManager.Instance.CurrentPlayer()];
        transform.Find("Gold").GetComponent<Text>().text = LocalizationManager.Get("gold") + " " + player.Gold;
        transform.Find("Crystal").GetComponent<Text>().text = LocalizationManager.Get("crystal") + " " + player.Crystal;
        // ActualPopulation comes before Population; for example, values 3 and 5 show the label
        // followed by 3/5.
        transform.Find("Population").GetComponent<Text>().text = LocalizationManager.Get("population") + " " + player.ActualPopulation + "/" + player.Population;
        transform.Find("VictoryPoints").GetComponent<Text>().text = LocalizationManager.Get("victory_points") + " " + player.VictoryPoints;
        transform.Find("Round").GetComponent<Text>().text = LocalizationManager.Get("round") + " " + GameManager.Instance.Completefile.GameSettings.Round + "/" + Game.Instance.Roundlimit;
    }
}
