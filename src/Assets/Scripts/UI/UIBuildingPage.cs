/*
 * Popup that shows the name and gold price of the InitBuilding passed as page data, and on confirm
 * passes that same object to GameUI.Instance.OnUiInitBuilding. Awake wires the buttons once, but
 * the lambdas read data when clicked, so they act on whichever building is current at that moment.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 建造建筑（数据为 InitBuilding）：建筑和价格，确认后由城市建造
/// </summary>
public class UIBuildingPage : TTUIPage
{
    public UIBuildingPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "Game/UIBuilding";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("PutUp/Text").GetComponent<Text>().text = LocalizationManager.Get("put_up");
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("PutUp").GetComponent<Button>().onClick.AddListener(() => GameUI.Instance.OnUiInitBuilding((InitBuilding)data));
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            Hide();
        });
    }

    public override void Refresh()
    {
        InitBuilding building = (InitBuilding)data;
        // The name key uses the building ID: ID 7 gives "building_7".
        transform.Find("Name").GetComponent<Text>().text = LocalizationManager.Get("building_" + building.ID);
        transform.Find("Price").GetComponent<Text>().text = LocalizationManager.Get("gold") + " " + building.Gold;
    }
}
