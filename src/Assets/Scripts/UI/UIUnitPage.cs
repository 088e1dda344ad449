/*
 * Popup for one trainable unit, given as GameData.InitUnit page data. Refresh shows life, attack
 * and mobility from GameHelper.Instance.Units and the price carried by the InitUnit, and Train
 * passes that same InitUnit to GameUI.Instance.OnUiInitUnit. The static Price is also used by the
 * city page, so both screens format prices alike.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 训练单位（数据为 GameData.InitUnit）：单位的属性和价格，确认后由城市训练
/// </summary>
public class UIUnitPage : TTUIPage
{
    public UIUnitPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIUnit";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Train/Text").GetComponent<Text>().text = LocalizationManager.Get("train");
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("Train").GetComponent<Button>().onClick.AddListener(() => GameUI.Instance.OnUiInitUnit((GameData.InitUnit)data));
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }

    public override void Refresh()
    {
        GameData.InitUnit unit = (GameData.InitUnit)data;
        // Stats use the same number as the name key: camp 1 with ID 3 gives table entry 7 and
        // "unit_7". The camp is read from the InitUnit's CityInfo.
        int id = unit.CityInfo.info.Camp * 4 + unit.ID;
        UnitDate date = GameHelper.Instance.Units[id];
        transform.Find("Name").GetComponent<Text>().text = LocalizationManager.Get("unit_" + id);
        transform.Find("Facts").GetComponent<Text>().text = LocalizationManager.Get("life") + " " + date.life + "  " + LocalizationManager.Get("attack") + " " + date.Attack + "  " + LocalizationManager.Get("mobile") + " " + date.Mobile;
        transform.Find("Price").GetComponent<Text>().text = Price(unit);
    }

    //价格：金币、水晶、人口
    public static string Price(GameData.InitUnit unit)
    {
        // Lists gold, crystal and population in that order, each as a localized label followed by
        // the value from the InitUnit.
        return LocalizationManager.Get("gold") + " " + unit.Gold + "  " + LocalizationManager.Get("crystal") + " " + unit.Crystal + "  " + LocalizationManager.Get("population") + " " + unit.Population;
    }
}
