/*
 * Shows the terrain, resource point and owner of the Tile passed as page data as localized lines.
 * Back plays a sound and clears the camera selection.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地块信息：地形、资源点与占有者；数据为地图上的地块 Tile
/// </summary>
public class UIGameMapinfoPage : TTUIPage
{
    public UIGameMapinfoPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameMapinfo";
    }

    public override void Awake(GameObject go)
    {
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
            CameraController.Instance.Deselect();
        });
    }

    public override void Refresh()
    {
        MapInfo info = ((Tile)data).MapInfo;
        transform.Find("Terrain").GetComponent<Text>().text = LocalizationManager.Get("terrain") + " "
            + LocalizationManager.Get(info.Water ? "terrain_water" : info.City ? "terrain_city" : "terrain_" + info.Terrain);
        // The resource key uses the enum's integer value.
        transform.Find("Resource").GetComponent<Text>().text = LocalizationManager.Get("resource") + " " + LocalizationManager.Get("resource_" + (int)info.ResourcePoint);
        // Camp -1 means no owner and shows "none".
        transform.Find("Owner").GetComponent<Text>().text = LocalizationManager.Get("owner") + " " + LocalizationManager.Get(info.Camp >= 0 ? "camp_" + info.Camp : "none");
    }
}
