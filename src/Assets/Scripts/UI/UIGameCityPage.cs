/*
 * City screen built from a CityInfo passed as page data. Every city shows its owner and grade;
 * only a city of the current camp also shows its buildings, the units its grade unlocks and the
 * buildings it can still build. The Training and PutUp lists reuse their children, and the code
 * assumes child 0 is the hidden template Item. Item returns or clones the entry for an index, and
 * HideRest switches off entries left over from a longer earlier list. Clicking an entry opens
 * UIUnitPage or UIBuildingPage with the data stored on that entry.
 */
using System.Collections.Generic;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 城市界面（数据为 CityInfo）：名字、等级、建筑；自己的城市还列出可训练的单位和可建造的建筑
/// </summary>
public class UIGameCityPage : TTUIPage
{
    CityInfo City;
    Transform Training;
    Transform PutUp;

    public UIGameCityPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "Game/UIGameCity";
    }

    public override void Awake(GameObject go)
    {
        Training = transform.Find("Training");
        PutUp = transform.Find("PutUp");
        // The templates stay hidden; only their clones are displayed.
        Training.Find("Item").gameObject.SetActive(false);
        PutUp.Find("Item").gameObject.SetActive(false);
        transform.Find("Back/Text").GetComponent<Text>().text = LocalizationManager.Get("back");
        transform.Find("Back").GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayNewSound("cancel", false, false, null, GameData.AudioTybe.Sound);
            CameraController.Instance.Deselect();
        });
    }

    public override void Refresh()
    {
        City = (CityInfo)data;
        // A negative camp means the city has no owner and shows "free_city"; camp 1 shows
        // "camp_1".
        transform.Find("Name").GetComponent<Text>().text = LocalizationManager.Get(City.info.Camp >= 0 ? "camp_" + City.info.Camp : "free_city");
        transform.Find("Grade").GetComponent<Text>().text = LocalizationManager.Get("grade") + " " + City.info.Grade;
        //只有当前玩家自己的城市可以行动，其他城市只显示名字和等级
        bool own = City.info.Camp == GameManager.Instance.CurrentCamp();
        List<string> names = new List<string>();
        foreach (int id in City.info.Buildings)
        {
            names.Add(LocalizationManager.Get("building_" + id));
        }
        transform.Find("Buildings").GetComponent<Text>().text = LocalizationManager.Get("buildings") + ": " + string.Join(", ", names);
        // The building names are built for every city but shown only for the city's own camp.
        transform.Find("Buildings").gameObject.SetActive(own);
        //单位按城市等级解锁
        int count = 0;
        if (own)
        {
            int number = 0;
            // Each unlock level j at or below the city grade adds one entry. number counts the
            // entries added so far and is passed with j to Price: with Unlocklevel [1, 2, 4] and
            // grade 2, j = 0 and j = 1 pass, with number 0 and 1.
            for (int j = 0; j < City.info.Unlocklevel.Count; j++)
            {
                if (City.info.Grade >= City.info.Unlocklevel[j])
                {
                    GameData.InitUnit unit = GameHelper.Instance.Price(false, number, j, City);
                    number += 1;
                    // count++ passes the current index and then advances, so after the loop count
                    // equals the number of entries shown.
                    Transform item = Item(Training, count++, "Unit_" + unit.ID);
                    item.GetComponent<UIUnitInfo>().InitUnit = unit;
                    item.Find("Name").GetComponent<Text>().text = LocalizationManager.Get("unit_" + (City.info.Camp * 4 + unit.ID));
                    item.Find("Price").GetComponent<Text>().text = UIUnitPage.Price(unit);
                }
            }
        }
        // Also runs for other camps' cities, where count is 0, hiding every clone.
        HideRest(Training, count);
        //建筑：城市等级以内的建筑表中还没有建的
        count = 0;
        if (own)
        {
            // Rows are taken up to the city grade, so grade 2 reads rows 0 and 1. The second bound
            // keeps j inside the list when the grade exceeds its length.
            for (int j = 0; j < City.info.Grade && j < City.info.Buildinglist.Count; j++)
            {
                foreach (int id in City.info.Buildinglist[j].Building)
                {
                    if (!City.info.Buildings.Contains(id))
                    {
                        InitBuilding building = GameHelper.Instance.Price(id, City);
                        Transform item = Item(PutUp, count++, "Building_" + id);
                        item.GetComponent<BuildingInfo>().InitBuilding = building;
                        item.Find("Name").GetComponent<Text>().text = LocalizationManager.Get("building_" + id);
                        item.Find("Price").GetComponent<Text>().text = LocalizationManager.Get("gold") + " " + building.Gold;
                    }
                }
            }
        }
        HideRest(PutUp, count);
    }

    //列表的第 index 项（模板 Item 之后的第 index 个子对象），不够时复制模板
    Transform Item(Transform list, int index, string name)
    {
        Transform item;
        // Entry index 0 is child 1 because child 0 is the template. Index 2 reuses child 3 if it
        // exists; otherwise a new clone is made.
        if (index + 1 < list.childCount)
        {
            item = list.GetChild(index + 1);
        }
        else
        {
            // Instantiate with the list as parent appends the clone as the last child. Because
            // indices arrive in order, that is the requested index.
            item = Object.Instantiate(list.Find("Item").gameObject, list).transform;
            Button button = item.GetComponent<Button>();
            // Listeners are added only when a clone is created, so a reused entry keeps its single
            // listener. The listener reads InitUnit or InitBuilding from the button at click time,
            // and Refresh overwrites those values on reuse.
            if (list == Training)
            {
                button.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                    ShowPage<UIUnitPage>(button.GetComponent<UIUnitInfo>().InitUnit);
                });
            }
            else
            {
                button.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlayNewSound("checked", false, false, null, GameData.AudioTybe.Sound);
                    ShowPage<UIBuildingPage>(button.GetComponent<BuildingInfo>().InitBuilding);
                });
            }
        }
        item.name = name;
        item.gameObject.SetActive(true);
        return item;
    }

    //隐藏用不到的项
    void HideRest(Transform list, int count)
    {
        // Starts after the last used entry, counting the template at child 0: with count 3,
        // children 4 and up are hidden.
        for (int i = count + 1; i < list.childCount; i++)
        {
            list.GetChild(i).gameObject.SetActive(false);
        }
    }
}
